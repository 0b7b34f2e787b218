/*
 * Lets the player sleep at a bed trigger. Once sleeping is allowed (at any time while dayCounter
 * is 0, otherwise from 18:00), standing in the zone and pressing E hides the player and the main
 * UI, shows a sleep screen and speeds the shared TimeController clock to 10000x. checkTime runs
 * first in every frame; when the clock reaches eight in the morning it restores the player and the
 * UI and sets the speed back to 150.
 */
using UnityEngine;
using TMPro;

public class Sleeping : MonoBehaviour
{
    public GameObject player;
    public GameObject mainUI;
    public TextMeshProUGUI pressTxt;
    public GameObject sleepScreen;
    public GameObject TimeControl;
    private bool triggerEntered = false; 
    private bool correctHour = false;
    private bool canSleep = false;


    void Awake()
    {
        TimeControl = GameObject.Find("Time Controller");
    }

    // Start is called before the first frame update
    void Start()
    {
        pressTxt.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        checkTime();

        if(Input.GetKeyDown(KeyCode.E) && triggerEntered == true && canSleep == true)
        {
            GoToSleep();
            correctHour = false;
            canSleep = false;
        }

        // While dayCounter stays 0, this re-arms sleeping every frame, so before the first
        // midnight there is no hour limit.
        if(TimeControl.GetComponent<TimeController>().dayCounter == 0)
        {
            correctHour = true;
            canSleep = true;
        }
        // Sleeping starts at 18:00
        if(TimeControl.GetComponent<TimeController>().currentTime.ToString("HH:mm") == "18:00")
        {
            correctHour = true;
            canSleep = true;
        }
    }

    void OnTriggerStay(Collider other)
    {
        // The prompt and the E flag are only set when the hour allows sleep; OnTriggerExit clears
        // them either way.
        if(correctHour == true)
        {
            pressTxt.text = "Press \"E\" to go to sleep";
            pressTxt.enabled = true;
            triggerEntered = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        pressTxt.enabled = false;
        triggerEntered = false;
    }

    void GoToSleep()
    {
        mainUI.SetActive(false);
        player.SetActive(false);
        sleepScreen.SetActive(true);
        // At 60 fps a frame of about 0.0167 s now advances the clock roughly 167 game seconds,
        // nearly three minutes.
        TimeControl.GetComponent<TimeController>().timeMultiplier = 10000;
        // Setting checkForPlaying lets TimeController mark the classroom as playable at the next
        // midnight rollover.
        TimeControl.GetComponent<TimeController>().checkForPlaying = true;
    }

    void checkTime()
    {
        // While asleep, any time in the eight o'clock hour wakes: a frame at 10000x can skip 08:00.
        if(TimeControl.GetComponent<TimeController>().currentTime.ToString("HH:mm") == "08:00" || (sleepScreen.activeSelf && TimeControl.GetComponent<TimeController>().currentTime.ToString("HH") == "08"))
        {
            TimeControl.GetComponent<TimeController>().timeMultiplier = 150;
            mainUI.SetActive(true);
            player.SetActive(true);
            sleepScreen.SetActive(false);
        }
    }
}
