using UnityEngine;

public class environmentalSound : MonoBehaviour
{
    public GameObject TimeControl;
    // Zvukovi
    public GameObject birds; /// ptice pjevaju 6-13
    public GameObject cricket; // cvrcak spava 20-06
    
    // Start is called before the first frame update

    private void Awake()
    {
        TimeControl = GameObject.Find("Time Controller"); // Spojio TimeControl
    }
    void Start()
    {
        cricket.SetActive(false);
        birds.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (TimeControl.GetComponent<TimeController>().currentTime.ToString("HH") == "20") //Cvrcak
        {
            cricket.SetActive(true);
        }

        if (TimeControl.GetComponent<TimeController>().currentTime.ToString("HH") == "06") 
        {
            cricket.SetActive(false);
            birds.SetActive(true);
        }

        if (TimeControl.GetComponent<TimeController>().currentTime.ToString("HH") == "13") // Ptice
        {
            birds.SetActive(false);
        }
    }
}
