using UnityEngine;

public class CheckFacculty : MonoBehaviour
{
    public GameObject player; // FPS Player
    public GameObject quiz; // Quiz System
    
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (gameObject.name == "CheckFacc1") {
            quiz.transform.position = new Vector3(17.5f, 6000f + 16f, -36f - 14f);
            print("Novi fax");
        }

        if (gameObject.name == "CheckFacc2") {
            quiz.transform.position = new Vector3(-5.500002f, 12000f + 38f, -72f - 14f);
            print("Stara fax");
        }
    }
 
}
