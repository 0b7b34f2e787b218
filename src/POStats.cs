/*
 * Runs the obstacle course from the player's body: it plays step, slide and jump sounds while
 * their keys are held and returns the player to the latest checkpoint after a fall. It times the
 * run between the "Start" and "End" triggers and shows a quiz panel inside each question zone.
 * Leaving "End" in a timed run stops the clock and pays by time, and Backspace brings back the
 * main world's player, UI, sky box and fog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class POStats : MonoBehaviour
{
    public Text TimerTxt;
    public GameObject QnA1;   
    public GameObject QnA2;

    float timer = 0;
    float minutes = 0;
    bool startTime = false;
    float seconds = 0;

    /// <summary>
    /// pos is the current checkpoint, from 1 to 3, and it chooses the respawn point. FirstQ sets it
    /// to 2 and SecondQ sets it to 3.
    /// </summary>
    int pos = 1;
    public Transform firstLoc;
    public Transform secondLoc;
    public Transform thirdLoc;

    public GameObject player;
    public GameObject mainUI;
    public GameObject POminigame;
    public GameObject pc;
    public Material defaultSkyBox;
    public GameObject quitBtn;

    public GameObject stepFx;
    public GameObject slideFx;
    public GameObject jumpFx;

    public GameObject TimeControl;

    // Start is called before the first frame update
    void Start()
    {
        TimerTxt.text = "Time: 00:00 ";
        QnA1.SetActive(false);
        QnA2.SetActive(false);
        stepFx.SetActive(false);
        slideFx.SetActive(false);
        TimeControl.GetComponent<TimeController>().timeMultiplier = 100;
    }

    void Awake(){
        player = GameObject.Find("FPS Player");
        mainUI = GameObject.Find("UI");
        pc = GameObject.Find("PC");
        TimeControl = GameObject.Find("Time Controller");
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey("w") || Input.GetKey("a") || Input.GetKey("s") || Input.GetKey("d")){
            stepFx.SetActive(true);
        }
        else{
            stepFx.SetActive(false);
        }

        if(Input.GetKey(KeyCode.LeftShift)){
            slideFx.SetActive(true);
        }
        else{
            slideFx.SetActive(false);
        }

        if(Input.GetKey(KeyCode.Space)){
            jumpFx.SetActive(true);
        }
        else{
            jumpFx.SetActive(false);
        }

        // A fall below y = -10 moves the player to the checkpoint for pos. Physics.SyncTransforms
        // passes the new position to physics at once, so the next step starts from the checkpoint
        // and not the old spot.
        if(this.gameObject.transform.position.y < -10.0f){
            if(pos == 1){
                this.gameObject.transform.position = firstLoc.transform.position;
                Physics.SyncTransforms();
            }

            if(pos == 2){
                this.gameObject.transform.position = secondLoc.transform.position;
                Physics.SyncTransforms();
            }

            if(pos == 3){
                this.gameObject.transform.position = thirdLoc.transform.position;
                Physics.SyncTransforms();
            }
        }

        if(startTime == true){
            // timer holds the seconds of the current minute. When seconds passes 59, a minute is
            // added and timer starts again from 0.
            timer = timer + 1 * Time.deltaTime;
            seconds = timer % 60;

            if(seconds > 59){
                minutes = minutes + 1;
                timer = 0;
            }

            TimerTxt.text = "Time: " + ((int)minutes) + ":" + ((int) seconds);
        }

        // While the clock is stopped, the last minutes and seconds stay on screen.
        if(startTime == false){
            TimerTxt.text = "Time: " + ((int)minutes) + ":" + ((int) seconds);
        }

         // Backspace sets the time multiplier back to 150, shows the main player and UI, hides the
         // course, clears this round's flags on the PC component, and puts its own clock and
         // checkpoint back to the start.
         if(Input.GetKeyDown(KeyCode.Backspace)){
                TimeControl.GetComponent<TimeController>().timeMultiplier = 150;
                player.SetActive(true);
                POminigame.SetActive(false);
                mainUI.SetActive(true);

                RenderSettings.skybox = defaultSkyBox;
                RenderSettings.fogColor = Color.grey;
                RenderSettings.fogDensity = 0.01f;
                RenderSettings.fog = false;

                pc.GetComponent<PC>().PO_space = false;
                pc.GetComponent<PC>().isStarted_PO = false;
                pc.GetComponent<PC>().triggerEntered = false;

                startTime = false;
                timer = 0;
                minutes = 0;
                seconds = 0;
                pos = 1;
                this.gameObject.transform.position = firstLoc.transform.position;
                Physics.SyncTransforms();
        }
    }

    /// <summary>
    /// Trigger names drive the round: "Start" begins timing, and each question zone shows its panel
    /// and moves the checkpoint on.
    /// </summary>
    void OnTriggerEnter(Collider other){
        if(other.gameObject.name == "Start"){
            startTime = true;
        }

        if(other.gameObject.name == "FirstQ"){
            QnA1.SetActive(true);
            pos = 2;
        }

        if(other.gameObject.name == "SecondQ"){
            QnA2.SetActive(true);
            pos = 3;
        }
    }

    void OnTriggerExit(Collider other){
        if(other.gameObject.name == "End" && startTime == true){
            startTime = false;
            quitBtn.SetActive(true);

            // Pay tiers by finishing time: under 0:55 pays 40, 0:55 to 1:09 pays 30, and the pay
            // drops by steps of 15 seconds down to 5 from 1:40. A finish at 1:18 has minutes 1 and
            // seconds 18, so it pays 20.
            if(minutes < 1.0f && seconds < 55.0f){
            player.GetComponent<PlayerStat>().currentMoney = player.GetComponent<PlayerStat>().currentMoney + 40;
            }

            if((minutes < 1.0f && seconds >= 55.0f) || (minutes == 1.0f && seconds < 10.0f)){
                player.GetComponent<PlayerStat>().currentMoney = player.GetComponent<PlayerStat>().currentMoney + 30;
            }

            if(minutes == 1.0f && seconds < 25.0f && seconds >= 10.0f){
                player.GetComponent<PlayerStat>().currentMoney = player.GetComponent<PlayerStat>().currentMoney + 20;
            }

            if(minutes == 1.0f && seconds < 40.0f && seconds >= 25.0f ){
                player.GetComponent<PlayerStat>().currentMoney = player.GetComponent<PlayerStat>().currentMoney + 10;
            }

            if(minutes >= 2.0f || (minutes == 1.0f && seconds >= 40.0f)){
                player.GetComponent<PlayerStat>().currentMoney = player.GetComponent<PlayerStat>().currentMoney + 5;
                print("evo 5");
            }
        }

        // Leaving a question zone hides its panel again, but the checkpoint stays moved on.
        if(other.gameObject.name == "FirstQ"){
            QnA1.SetActive(false);
        }

        if(other.gameObject.name == "SecondQ"){
            QnA2.SetActive(false);
        }
    }
}
