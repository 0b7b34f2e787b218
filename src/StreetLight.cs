using UnityEngine;
using TMPro;

public class StreetLight : MonoBehaviour
{
    public GameObject TimeControl;
    public GameObject lamp;

    void Awake()
    {
        TimeControl = GameObject.Find("Time Controller");
    }

    // Start is called before the first frame update
    void Start()
    {
        lamp.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(TimeControl.GetComponent<TimeController>().currentTime.ToString("HH") == "20")
        {
            lamp.SetActive(true);
        }
        if(TimeControl.GetComponent<TimeController>().currentTime.ToString("HH") == "07")
        {
            lamp.SetActive(false);
        }
    }
}
