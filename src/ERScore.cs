/*
 * Turns the runner's z position into the shown distance score every frame. On Backspace it
 * restores the main player, UI, physics step and fog, clears this round's flags on the PC
 * component and removes the round.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ERScore : MonoBehaviour
{
    public Transform player;
    public Text scoreTxt;
    public int real_pos;

    public GameObject playerReal;
    public GameObject mainUI;
    public GameObject ERminigame;
    public GameObject pc;
    public GameObject TimeControl;

    private void Start(){
        TimeControl.GetComponent<TimeController>().timeMultiplier = 100;
    }

    private void Awake(){
        playerReal = GameObject.Find("FPS Player");
        mainUI = GameObject.Find("UI");
        pc = GameObject.Find("PC");
        TimeControl = GameObject.Find("Time Controller");
    }

    // Update is called once per frame
    void Update()
    {
        // The score is 30000 plus the rounded z, so a z of -28766.4 shows 1234.
        real_pos = 30000 + Mathf.RoundToInt(player.position.z);
        scoreTxt.text = real_pos.ToString();

        if(Input.GetKeyDown(KeyCode.Backspace)){
                TimeControl.GetComponent<TimeController>().timeMultiplier = 150;
                playerReal.SetActive(true);
                ERminigame.SetActive(false);
                mainUI.SetActive(true);

                Time.fixedDeltaTime = 0.02f;

                RenderSettings.fogColor = Color.gray;
                RenderSettings.fogDensity = 0.02f;
                RenderSettings.fog = false;

                pc.GetComponent<PC>().ER_space = false;
                pc.GetComponent<PC>().isStarted_ER = false;
                pc.GetComponent<PC>().triggerEntered = false;
                // Destroy takes effect at the end of the frame, so the time-scale reset below
                // still runs.
                Destroy(this.gameObject);

                if(Time.timeScale != 1f){
                    Time.timeScale = 1f;
                }
        }
    }
}
