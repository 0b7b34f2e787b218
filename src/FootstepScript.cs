using UnityEngine;

public class FootstepScript : MonoBehaviour
{
    public GameObject footstep;

    // Start is called before the first frame update
    void Start()
    {
        footstep.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey("w") || Input.GetKey("a") || Input.GetKey("s") || Input.GetKey("d"))
        { 
            footsteps(); 
        }
        else 
        {
            StopFootsteps();
        }
    }

    void footsteps()
        {
            footstep.SetActive(true);
        }

    void StopFootsteps()
        {
            footstep.SetActive(false);
        }
}
