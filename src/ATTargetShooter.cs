/*
 * Runs a timed aim round. Each left click casts a ray through the screen centre, and an ATTarget
 * that is hit is moved, scored and briefly shows a particle object. A countdown runs each frame;
 * at zero it freezes time, shows the quit button and pays the player money by score band.
 * Backspace ends the minigame at any time, restoring the player, the UI, the PC flags and the time
 * scale before destroying this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ATTargetShooter : MonoBehaviour 
{
    [SerializeField] Camera cam;
    public Text scoreTxt;
    private int score = 0;

    //Timer
    public Text timerTxt;
    public bool timerIsRunning = false;
    public float timeRemaining = 60;

    //Other
    public GameObject player; //FPS Player
    public GameObject mainUI; //UI
    public GameObject ATminigame;
    public GameObject quitBtn;
    public GameObject pc;
    public GameObject popFx;
    public GameObject TimeControl;

    private void Start() {
        timerIsRunning = true;
        popFx.SetActive(false);
        // The time controller's multiplier is 100 while the minigame runs; Backspace sets it to
        // 150.
        TimeControl.GetComponent<TimeController>().timeMultiplier = 100;
    }


    /// <summary>
    /// Replaces any inspector values for these four fields with scene objects found by name, and a
    /// missing name leaves the field null. Awake runs before Start, so TimeControl is set when
    /// Start uses it.
    /// </summary>
    private void Awake()
    {
        player = GameObject.Find("FPS Player");
        mainUI = GameObject.Find("UI");
        pc = GameObject.Find("PC");
        TimeControl = GameObject.Find("Time Controller"); // Spojio TimeControl
    }
    void Update() 
    {
        if (Input.GetMouseButtonDown(0)) //klikne lmb
        {
            // Viewport point (0.5, 0.5) is the screen centre, so the shot follows the middle of
            // the view.
            Ray ray = cam.ViewportPointToRay(new Vector3(.5f, .5f)); 
            // centar ekrana z bude 0 u 3D-u pa je x i y pola

            RaycastHit hit; //Shoot ray
            if (Physics.Raycast(ray, out hit)) //Collision sa Rayem
            {
                // Only the first collider hit counts, so an object without ATTarget in front of a
                // target absorbs the shot and scores nothing.
                ATTarget target = hit.collider.gameObject.GetComponent<ATTarget>();

                if (target != null) {
                    target.Hit();
                    score++;
                    scoreTxt.text = "Score: " + score;

                    //Na pogotku se probude cestice
                    popFx.SetActive(true);
                    // Each hit starts its own coroutine, so an earlier one can hide the effect
                    // less than 0.35 s after a later hit.
                    StartCoroutine(DeactivateSoundPop()); // Privremeno se gasi cestice zbog one sporosti na pogotku
                }
            }
        }

        //Timer
        if (timerIsRunning)
        {
            if (timeRemaining > 0)
            {
                // Time.deltaTime is scaled, so the countdown follows Time.timeScale and stops
                // while the game is paused.
                timeRemaining -= Time.deltaTime;
                timerTxt.text = "Time: " + timeRemaining.ToString("F2");
            }
            else 
            {
                Debug.Log("Endaj!");
                timeRemaining = 0;
                timerIsRunning = false;
                // With timeScale at 0, deltaTime-driven motion freezes; timerIsRunning false keeps
                // this payout from running again.
                Time.timeScale = 0f;
                quitBtn.SetActive(true); //Na zadnjoj scen se poajvi gumb

                //Cash modifier
                if (score >= 150) {
                    // The bands are disjoint, so only one pays. For example, 120 matches only the
                    // 110 to 129 check and adds 20, and a score under 30 pays nothing.
                    player.GetComponent<PlayerStat>().currentMoney += 40;
                }

                if (score >= 130 && score < 150) {
                    player.GetComponent<PlayerStat>().currentMoney += 30;
                }

                if (score >= 110 && score < 130) {
                    player.GetComponent<PlayerStat>().currentMoney += 20;
                }

                if (score >= 90 && score < 110) {
                    player.GetComponent<PlayerStat>().currentMoney += 10;
                }

                if (score >= 30 && score < 90) {
                    player.GetComponent<PlayerStat>().currentMoney += 5;
                }                
            }
        }

        //Exit AT minigame
        if (Input.GetKeyDown(KeyCode.Backspace)) {
            //Resetiranje timea
            TimeControl.GetComponent<TimeController>().timeMultiplier = 150f;

            //Ako se proba nisilom iza smaknt
            player.SetActive(true);
            // The PC flags are cleared here so its own state no longer treats the minigame as
            // running.
            ATminigame.SetActive(false);
            mainUI.SetActive(true);

            //Klasican exit za PC
            pc.GetComponent<PC>().AT_space = false;
            pc.GetComponent<PC>().isStarted_AT = false;
            pc.GetComponent<PC>().triggerEntered = false;
            // Destroy takes effect at the end of the frame, so the time scale reset below still
            // runs.
            Destroy(this.gameObject);

            // This matters when the round has already ended with timeScale 0; without it the game
            // would stay frozen after leaving.
            if (Time.timeScale != 1)
            {
                Time.timeScale = 1f;
            }
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so at timeScale 0 the effect stays on until time resumes.
    /// </summary>
    IEnumerator DeactivateSoundPop() {
        yield return new WaitForSeconds(.35f);
        popFx.SetActive(false);
    }
}
