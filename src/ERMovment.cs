/*
 * Drives the runner's Rigidbody with a forward push every physics step and sideways velocity
 * changes on A and D. It calls EndGame once the body drops below y = -1.
 */
using UnityEngine;

public class ERMovment : MonoBehaviour
{
    public Rigidbody rb;
    public float forwardForce = 2000f;
    public float sideForce = 500f;
    public GameObject musicFx;

    // Start is called before the first frame update
    void Start()
    {
        // This sets the physics step to 0.01 s, and ERScore restores 0.02 on exit. In FixedUpdate,
        // Time.deltaTime returns this step, so the forward push is 2000 × 0.01 = 20.
        Time.fixedDeltaTime = 0.01f;

        RenderSettings.fogColor = Color.gray;
        RenderSettings.fogDensity = 0.02f;
        RenderSettings.fog = true;

        musicFx.SetActive(true);
    }

    void FixedUpdate()
    {
        rb.AddForce(0, 0, forwardForce * Time.deltaTime);

        if(Input.GetKey("d")){
            rb.AddForce((sideForce * Time.deltaTime), 0, 0, ForceMode.VelocityChange);
        }

        if(Input.GetKey("a")){
            rb.AddForce( -(sideForce * Time.deltaTime), 0, 0, ForceMode.VelocityChange);
        }

        if(rb.position.y < -1.0f){
            FindObjectOfType<ERGameManager>().EndGame();
        }
    }
}
