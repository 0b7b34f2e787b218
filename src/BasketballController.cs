/*
 * Runs the hoop-shooting round: the player moves on the input axes, holds Space to raise the ball
 * and releases it to throw, while a 60-second countdown runs. The script moves the ball itself
 * until a throw ends, then leaves it to its Rigidbody; baskets are counted by the Score component
 * on the object found as "Hoop". At zero the game freezes and pays money by that score, and
 * Backspace returns to the main world and removes the round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class BasketballController : MonoBehaviour
{
    public float MoveSpeed = 10f;

    public Transform Ball;
    public Transform PosDribble;
    public Transform PosOverHead;
    public Transform Arms;
    public Transform Target;
    /// <summary>
    /// These two flags give three states: held, in scripted flight, or loose under physics. Only
    /// the loose state lets OnTriggerEnter put the ball back in the hands.
    /// </summary>
    private bool IsBallInHands = true;
    private bool IsBallFlying = false;
    private float T = 0f;

    public GameObject player;
    public GameObject mainUI;
    public GameObject BBminigame;


    public TextMeshProUGUI timerTxt;
    public float timeRemaining = 60;
    public bool timerIsRunning = false;

    public GameObject pc;
    public GameObject result;
    public GameObject quitBtn;
    public GameObject throwFx;
    public GameObject TimeControl;

    // Start is called before the first frame update
    void Start()
    {
        timerIsRunning = true;
        TimeControl.GetComponent<TimeController>().timeMultiplier = 100;
    }

    

    /// <summary>
    /// GameObject.Find only sees active objects with these exact names. Awake runs before Start, so
    /// TimeControl is already set when Start uses it.
    /// </summary>
    private void Awake(){
        player = GameObject.Find("FPS Player");
        mainUI = GameObject.Find("UI");
        pc = GameObject.Find("PC");
        result = GameObject.Find("Hoop");
        TimeControl = GameObject.Find("Time Controller");
        throwFx.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 v = new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical"));
        transform.position = transform.position + v * MoveSpeed * Time.deltaTime;
        transform.LookAt(transform.position + v);

        if(IsBallInHands){
            if (Input.GetKey(KeyCode.Space))
                {
                    Ball.position = PosOverHead.position;
                    Arms.localEulerAngles = Vector3.right * 180;
                    transform.LookAt(Target.parent.position);
                    
                }
                else
                {
                    // The ball bobs from the dribble point up to one unit above it, because the
                    // absolute sine stays between 0 and 1.
                    Ball.position = PosDribble.position + Vector3.up * Mathf.Abs(Mathf.Sin(Time.time * 5));
                    Arms.localEulerAngles = Vector3.right * 0;
                }

                if(Input.GetKeyUp(KeyCode.Space)){
                    IsBallInHands = false;
                    IsBallFlying = true;
                    T = 0;
                    throwFx.SetActive(true);
                    StartCoroutine(DeactivateSoundThrow());
                }
        }

        if(IsBallFlying){
            T += Time.deltaTime;

            // Each throw lasts 0.66 s, and t01 runs from 0 to 1 over that time.
            float duration = 0.66f;

            float t01 = T / duration;

            Vector3 vo = PosOverHead.position;
            Vector3 vt = Target.position;
            Vector3 v3 = Vector3.Lerp(vo, vt, t01);
            // The sine bump curves the straight path: at T = 0.33, t01 is 0.5 and the ball is
            // about 5 units above the line's midpoint. The bump falls back to 0 at both ends.
            Vector3 arc = Vector3.up * 5 * Mathf.Sin(t01 * 3.14f);

            Ball.position = v3 + arc;


            // At the end of the path the Rigidbody turns non-kinematic, so gravity and collisions
            // take over from the target point.
            if(t01 >= 1){
                IsBallFlying = false;
                Ball.GetComponent<Rigidbody>().isKinematic = false;
            }
        }

        // Backspace leaves the round. Destroy takes effect at the end of the frame, so the lines
        // after it still run and undo the zero time scale set when the clock ran out.
        if(Input.GetKeyDown(KeyCode.Backspace)){
                TimeControl.GetComponent<TimeController>().timeMultiplier = 150;
                player.SetActive(true);
                BBminigame.SetActive(false);
                mainUI.SetActive(true);

                pc.GetComponent<PC>().BB_space = false;
                pc.GetComponent<PC>().isStarted_BB = false;
                pc.GetComponent<PC>().triggerEntered = false;
                Destroy(this.gameObject);

                if(Time.timeScale != 1f){
                    Time.timeScale = 1f;
                }
        }

        if (timerIsRunning)
            {
                if (timeRemaining > 0)
                {
                    timeRemaining -= Time.deltaTime;
                    timerTxt.text = "Time: " + timeRemaining.ToString("F2");
                }
                else
                {
                    // Clearing timerIsRunning makes this branch and its payout run once. A zero
                    // time scale freezes all deltaTime-driven motion until Backspace.
                    Debug.Log("Endaj!");
                    timeRemaining = 0;
                    timerIsRunning = false;
                    Time.timeScale = 0f;
                    quitBtn.SetActive(true);

                    // Tiers: 15 or more pays 30, 10 to 14 pays 20, 5 to 9 pays 10, and 0 to 4 pays
                    // 5. Six baskets score 12 and pay 20.
                    if(result.GetComponent<Score>().score >= 15){
                        player.GetComponent<PlayerStat>().currentMoney = player.GetComponent<PlayerStat>().currentMoney + 30;
                    }

                    if(result.GetComponent<Score>().score >= 10 && result.GetComponent<Score>().score < 15){
                        player.GetComponent<PlayerStat>().currentMoney = player.GetComponent<PlayerStat>().currentMoney + 20;
                    }

                    if(result.GetComponent<Score>().score >= 5 && result.GetComponent<Score>().score < 10){
                        player.GetComponent<PlayerStat>().currentMoney = player.GetComponent<PlayerStat>().currentMoney + 10;
                    }

                    if(result.GetComponent<Score>().score >= 0 && result.GetComponent<Score>().score < 5){
                        player.GetComponent<PlayerStat>().currentMoney = player.GetComponent<PlayerStat>().currentMoney + 5;
                    }
                }
            }
    }

    /// <summary>
    /// Any collider entering this trigger while the ball is loose puts the ball back in hand and
    /// makes it kinematic, so Update moves it again.
    /// </summary>
    void OnTriggerEnter(Collider other){
        if(!IsBallInHands && !IsBallFlying){
            IsBallInHands = true;
            Ball.GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    IEnumerator DeactivateSoundThrow(){
        yield return new WaitForSeconds(0.5f);
        throwFx.SetActive(false);
    }
}
