using UnityEngine;

public class CheckShop : MonoBehaviour
{
    public GameObject player; // FPS Player
    public GameObject shop; // Shop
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
        if (gameObject.name == "CheckShop1") {
            shop.transform.position = new Vector3(36f, 9000f + 3.5f, 35f - 18.5f);
        }

        if (gameObject.name == "CheckShop2") {
            shop.transform.position = new Vector3(8.5f, 15000f + 4f, 45f - 25f);
        }
    }
}
