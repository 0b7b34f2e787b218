/*
 * Drives a scaled in-game clock and everything keyed to it. Each frame it advances currentTime by
 * the frame time multiplied by timeMultiplier, rotates the sun light from the time of day, blends
 * sun, moon and ambient light, and then rolls the weekday over at midnight. The weekday is kept
 * both as dayCounter (0 before the first midnight, then 1 to 5) and as the dayText label, and the
 * later checks in Update compare the label. Other scripts use its public fields: Sleeping changes
 * timeMultiplier and checkForPlaying, and it reads currentTime and dayCounter.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class TimeController : MonoBehaviour
{
    /// <summary>
    /// Game seconds per real second; at 150, a 60 fps frame of about 0.0167 s advances the clock
    /// 2.5 game seconds.
    /// </summary>
    [SerializeField] public float timeMultiplier;
    [SerializeField] private float startHour;
    [SerializeField] private TextMeshProUGUI timeText;

    [SerializeField] private TextMeshProUGUI dayText;
    public int dayCounter;

    [SerializeField] private Light sunLight;
    [SerializeField] private float sunriseHour;
    [SerializeField] private float sunsetHour;
    [SerializeField] private Color dayAmbientLight;
    [SerializeField] private Color nightAmbientLight;
    [SerializeField] private AnimationCurve lightChangeCurve;
    [SerializeField] private float maxSunLightIntensity;

    [SerializeField] private Light moonLight;
    [SerializeField] private float maxMoonLightIntensity;

    public GameObject ClassRoom;
    public GameObject rain;
    public GameObject player;
    public GameObject healthManager;
    public GameObject npc_Controller;
    public GameObject envSFX_Controller;

    public GameObject intro;
    
    public DateTime currentTime;
    private TimeSpan sunriseTime;
    private TimeSpan sunsetTime;
    
    /// <summary>
    /// Latch so the midnight rollover runs once per night: it is cleared when the rollover fires in
    /// hour 00 and set again in hour 01.
    /// </summary>
    private bool dayValue = true;
    public bool checkForPlaying = true;
    /// <summary>
    /// Reset at each rollover and cleared after the noon damage, so the damage happens at most once
    /// per day.
    /// </summary>
    private bool takeHealth = true;
    private bool once = true;
    /// <summary>
    /// One-shot flags that turn the NPC controller on at the start of each Monday, Wednesday and
    /// Friday; all three are re-armed when the week wraps.
    /// </summary>
    private bool monday = true;
    private bool wednseday = true;
    private bool friday = true;

    void Start()
    {
        // Today's date is only a base, so TimeOfDay starts at startHour.
        currentTime = DateTime.Now.Date + TimeSpan.FromHours(startHour);
        sunriseTime = TimeSpan.FromHours(sunriseHour);
        sunsetTime = TimeSpan.FromHours(sunsetHour);
        dayText.text = "TestDay";
        dayCounter = 0;
        rain.SetActive(false);
        npc_Controller.SetActive(false);
    }

    void Awake()
    {
        ClassRoom = GameObject.Find("Classroom");
        player = GameObject.Find("FPS Player");
        healthManager = GameObject.Find("HealthManager");
    }

    void Update()
    {
        // Order matters: the clock advances before the sun and light read it, and DayOfTheWeek
        // updates dayText before the day checks below compare it.
        UpdateTimeOfDay();
        RotateSun();
        UpdateLightSettings();

        DayOfTheWeek();

        if(dayText.text == "Monday" && monday == true)
        {
            npc_Controller.SetActive(true);
            monday = false;
        }

        if(dayText.text == "Wednesday" && wednseday == true)
        {
            npc_Controller.SetActive(true);
            wednseday = false;
        }

        if(dayText.text == "Friday" && friday == true)
        {
            npc_Controller.SetActive(true);
            friday = false;
        }

        if(Input.GetKeyDown(KeyCode.K))
        {
            envSFX_Controller.SetActive(false);
            npc_Controller.SetActive(false);
        }

        if(Input.GetKeyDown(KeyCode.L))
        {
            envSFX_Controller.SetActive(true);
            npc_Controller.SetActive(true);
        }

        // Fires on the first Monday only, hiding the intro.
        if(dayText.text == "Monday" && once == true)
        {
            intro.SetActive(false);
            npc_Controller.SetActive(true);
            once = false;
        }

        // The HH:mm match needs a frame that falls inside the 12:00 minute; at 150x a game minute
        // lasts about 24 frames at 60 fps, and takeHealth stops the damage from repeating within
        // that minute. Day 0 is exempt.
        if(dayCounter != 0 && currentTime.ToString("HH:mm") == "12:00" && takeHealth == true)
        {
            player.GetComponent<PlayerStat>().health = player.GetComponent<PlayerStat>().health - 35;
            player.GetComponent<PlayerStat>().healthTxt.text = player.GetComponent<PlayerStat>().health.ToString();
            healthManager.GetComponent<HealthManager>().TakeDmg(35);
            takeHealth = false;
        }

        if(Input.GetKeyDown(KeyCode.O))
        {
            ClassRoom.GetComponent<Classroom>().canBePlayed = true;
        }
        if(player.GetComponent<PlayerStat>().isOutside == true)
        {
            // Rain
            if(dayText.text == ("Tuesday") || dayText.text == ("Thursday"))
            {
                rain.SetActive(true);
                npc_Controller.SetActive(false);
                RenderSettings.fog = true;
                RenderSettings.fogDensity = 0.013f;
            }
        }
        // After the first day, being indoors clears rain and fog whatever the weekday is.
        if(player.GetComponent<PlayerStat>().isOutside == false && dayCounter != 0)
        {
            rain.SetActive(false);
            RenderSettings.fog = false;
            RenderSettings.fogDensity = 0.01f;
        }
    }

        void DayOfTheWeek()
        {
            if(currentTime.ToString("HH") == "00" && dayValue == true)
            {
                dayCounter++;
                takeHealth = true;
                print(dayCounter);
                dayValue = false;
                // A counter of 6 wraps to 1, which gives a five-day Monday to Friday cycle, and
                // the weekly NPC flags are re-armed.
                if(dayCounter == 6)
                {
                    dayCounter = 1;
                    monday = true;
                    wednseday = true;
                    friday = true;
                }
                if(dayCounter == 1)
                {
                    dayText.text = "Monday";

                    // checkForPlaying starts true and Sleeping sets it again, so the classroom
                    // becomes playable on the first Monday and on each rollover that follows
                    // sleeping.
                    if(checkForPlaying == true)
                    {
                        ClassRoom.GetComponent<Classroom>().canBePlayed = true;
                        checkForPlaying = false;
                    }
                }
                if(dayCounter == 2)
                {
                    dayText.text = "Tuesday";

                    if(checkForPlaying == true)
                    {
                        ClassRoom.GetComponent<Classroom>().canBePlayed = true;
                        checkForPlaying = false;
                    }
                }
                if(dayCounter == 3)
                {
                    dayText.text = "Wednesday";

                    if(checkForPlaying == true)
                    {
                        ClassRoom.GetComponent<Classroom>().canBePlayed = true;
                        checkForPlaying = false;
                    }
                }
                if(dayCounter == 4)
                {
                    dayText.text = "Thursday";

                    if(checkForPlaying == true)
                    {
                        ClassRoom.GetComponent<Classroom>().canBePlayed = true;
                        checkForPlaying = false;
                    }
                }
                if(dayCounter == 5)
                {
                    dayText.text = "Friday";

                    if(checkForPlaying == true)
                    {
                        ClassRoom.GetComponent<Classroom>().canBePlayed = true;
                        checkForPlaying = false;
                    }
                }
            }
            if(currentTime.ToString("HH") == "01")
            {
                dayValue = true;
            }
        }

    void UpdateTimeOfDay()
    {
        currentTime = currentTime.AddSeconds(Time.deltaTime * timeMultiplier);
        if(timeText != null)
        {
            timeText.text = currentTime.ToString("HH:mm");
        }
    }

    void RotateSun()
    {
        float sunLightRotation;
        // Example with sunrise 6 and sunset 18: at 12:00, 6 of the 12 daylight hours have passed,
        // and 0.5 maps to 90 degrees, which points the light straight down.
        if(currentTime.TimeOfDay > sunriseTime && currentTime.TimeOfDay < sunsetTime)
        {
            TimeSpan sunriseToSunsetDuration = CalculateTimeDifference(sunriseTime, sunsetTime);
            TimeSpan timeSinceSunrise = CalculateTimeDifference(sunriseTime, currentTime.TimeOfDay);

            double percentage = timeSinceSunrise.TotalMinutes / sunriseToSunsetDuration.TotalMinutes;

            sunLightRotation = Mathf.Lerp(0, 180, (float)percentage);
        }
        else
        {
            // The night span crosses midnight, so both differences rely on the 24-hour wrap; at
            // 00:00, 6 of the 12 night hours give 270 degrees.
            TimeSpan sunsetToSunriseDuration = CalculateTimeDifference(sunsetTime, sunriseTime);
            TimeSpan timeSinceSunrise = CalculateTimeDifference(sunsetTime, currentTime.TimeOfDay);

            double percentage = timeSinceSunrise.TotalMinutes / sunsetToSunriseDuration.TotalMinutes;
            
            sunLightRotation = Mathf.Lerp(180, 360, (float)percentage);

        }
        sunLight.transform.rotation = Quaternion.AngleAxis(sunLightRotation, Vector3.right);
    }

    void UpdateLightSettings()
    {
        // The dot product is 1 when the sun points straight down and -1 when it points straight
        // up. lightChangeCurve turns it into a weight that Lerp clamps to the range 0 to 1, so the
        // moon fades in as the sun fades out.
        float dotProduct = Vector3.Dot(sunLight.transform.forward, Vector3.down);
        sunLight.intensity = Mathf.Lerp(0, maxSunLightIntensity, lightChangeCurve.Evaluate(dotProduct));
        moonLight.intensity = Mathf.Lerp(maxMoonLightIntensity, 0, lightChangeCurve.Evaluate(dotProduct));

        RenderSettings.ambientLight = Color.Lerp(nightAmbientLight, dayAmbientLight, lightChangeCurve.Evaluate(dotProduct));
    }

    /// <summary>
    /// Returns the forward span from fromTime to toTime on a 24-hour clock; for example, 6:00 minus
    /// 18:00 is -12 h, and adding 24 gives 12 h.
    /// </summary>
    private TimeSpan CalculateTimeDifference (TimeSpan fromTime, TimeSpan toTime)
    {
        TimeSpan difference = toTime - fromTime;

        if (difference.TotalSeconds < 0)
        {
            difference += TimeSpan.FromHours(24);
        }

        return difference;
    }
}
