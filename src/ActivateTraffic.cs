using UnityEngine;

public class ActivateTraffic : MonoBehaviour
{
    public GameObject traffic_Controller;

    // Start is called before the first frame update
    void Start()
    {
        traffic_Controller.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (gameObject.name == "Cube1" && other.name == "FPS Player") {
            traffic_Controller.SetActive(true);
        }

        if (gameObject.name == "Cube2" && other.name == "FPS Player") {
            traffic_Controller.SetActive(false);
        }
    }
}
