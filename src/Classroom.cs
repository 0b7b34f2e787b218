/*
 * Starts quiz exams when something stands in this trigger and E is pressed. The five subjects run
 * in a fixed order, numbered 1 to 5, and each done flag unlocks the next. For the first subject
 * not yet done, its attempt number (1 to 3) picks which of three quiz objects to activate. The
 * main UI and player are then hidden, the cursor is unlocked, and canBePlayed is cleared.
 * currentSubject records which subject was chosen. Leaving the trigger hides the prompt and
 * fakeCam.
 */
using UnityEngine;
using TMPro;

public class Classroom : MonoBehaviour
{   
    public GameObject player; //FPS Player
    public GameObject mainUI; //UI
    public TextMeshProUGUI pressTxt;
    /// <summary>
    /// This gates every quiz start. PlayQuiz clears it, and nothing in this class sets it back to
    /// true.
    /// </summary>
    public bool canBePlayed = true;

    // Progaramiranje
    public GameObject Prog1;
    public GameObject Prog2;
    public GameObject Prog3;
    /// <summary>
    /// Values outside 1 to 3 open no Prog quiz, yet currentSubject still becomes 1 and canBePlayed
    /// stays true.
    /// </summary>
    public int ProgNum = 1;
    
    // Baze Podataka
    public GameObject BP1;
    public GameObject BP2;
    public GameObject BP3;
    public int BPNum = 1;

    // Engleski
    public GameObject ENG1;
    public GameObject ENG2;
    public GameObject ENG3;
    public int ENGNum = 1;

    // Praktikum iz Informatike
    public GameObject PI1;
    public GameObject PI2;
    public GameObject PI3;
    public int PINum = 1;

    // Racunalne mreze
    public GameObject CN1;
    public GameObject CN2;
    public GameObject CN3;
    public int CNNum = 1;

    // Ostalo
    public GameObject fakeCam;
    /// <summary>
    /// OnTriggerStay sets this on each physics step while any collider overlaps, not only the
    /// player, and OnTriggerExit clears it.
    /// </summary>
    private bool triggerEntered;
    public bool isProgDone;
    public bool isBPDone;
    public bool isENGDone;
    public bool isPIDone;
    public bool isCNDone;
    /// <summary>
    /// Holds 1 for Prog, 2 for BP, 3 for ENG, 4 for PI and 5 for CN. It is set when a block's
    /// checks pass, even if no quiz object opens.
    /// </summary>
    public int currentSubject;

    // Start is called before the first frame update
    void Start()
    {
        fakeCam.SetActive(false);
        pressTxt.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        
       // fakeCam turns on with every E press inside the trigger, even when PlayQuiz opens nothing
       // because canBePlayed is already false.
       if (Input.GetKeyDown(KeyCode.E) && triggerEntered == true) {
            fakeCam.SetActive(true);
            PlayQuiz();

            if (isProgDone == true) {
                print("Ide drugi kolegij");
            }

            if (isProgDone == false) {
                print("Ide prog");
            }
       } 
    }

    /// <summary>
    /// Fires for any overlapping collider and re-sets the prompt on each physics step. This also
    /// restores triggerEntered after another collider's exit has cleared it.
    /// </summary>
    void OnTriggerStay(Collider other) 
    {
        pressTxt.text = "Press \"E\" to start exam";
        pressTxt.enabled = true;
        triggerEntered = true;    
    }

    void OnTriggerExit(Collider other) 
    {
        pressTxt.enabled = false;
        triggerEntered = false;
        // This resets fakeCam on any collider's exit, even while the player is still inside.
        fakeCam.SetActive(false);
    }

    /// <summary>
    /// The blocks run top to bottom in one call, and each later block needs canBePlayed still true.
    /// Once one quiz opens and clears the flag, the rest are skipped. For example, with isProgDone
    /// true, isBPDone false and BPNum 2, only BP2 opens and currentSubject becomes 2.
    /// </summary>
    private void PlayQuiz() 
    {
        if (canBePlayed == true && isProgDone == false) {
            currentSubject = 1;
            
            if (ProgNum == 1) {
                // Every activation below repeats these steps: hide main UI and player, unlock the
                // cursor, clear canBePlayed. Nothing in this class reverses them.
                Prog1.SetActive(true);
                mainUI.SetActive(false);
                player.SetActive(false);
                Cursor.lockState = CursorLockMode.None;
                canBePlayed = false;
            }

            if (ProgNum == 2) {
                Prog2.SetActive(true);
                mainUI.SetActive(false);
                player.SetActive(false);
                Cursor.lockState = CursorLockMode.None;
                canBePlayed = false;
            }

            if (ProgNum == 3) {
                Debug.Log("PROG3 IN ACTION");
                Prog3.SetActive(true);
                mainUI.SetActive(false);
                player.SetActive(false);
                Cursor.lockState = CursorLockMode.None;
                canBePlayed = false;
            }
        }

        // When BP is already done, nothing opens here but currentSubject still becomes 2. A
        // matching block below then overwrites it in the same call. If every subject is done, the
        // value stays 2.
        if (isProgDone == true && canBePlayed == true) {
            currentSubject = 2;
            print("JEL DODE");
            
            if (isBPDone == false) {

                if (BPNum == 1) {
                    BP1.SetActive(true);
                    mainUI.SetActive(false);
                    player.SetActive(false);
                    Cursor.lockState = CursorLockMode.None;
                    canBePlayed = false;
                }

                if (BPNum == 2) {
                    BP2.SetActive(true);
                    mainUI.SetActive(false);
                    player.SetActive(false);
                    Cursor.lockState = CursorLockMode.None;
                    canBePlayed = false;
                }

                if (BPNum == 3) {
                    BP3.SetActive(true);
                    mainUI.SetActive(false);
                    player.SetActive(false);
                    Cursor.lockState = CursorLockMode.None;
                    canBePlayed = false;
                }
            }   
        }

        // Subjects 3 to 5 test every earlier done flag directly. For example, CN opens only when
        // Prog, BP, ENG and PI are all marked done.
        if (isProgDone == true && isBPDone == true && canBePlayed == true && isENGDone == false) {
            currentSubject = 3;

            if (ENGNum == 1) {
                ENG1.SetActive(true);
                mainUI.SetActive(false);
                player.SetActive(false);
                Cursor.lockState = CursorLockMode.None;
                canBePlayed = false;
            }

            if (ENGNum == 2) {
                ENG2.SetActive(true);
                mainUI.SetActive(false);
                player.SetActive(false);
                Cursor.lockState = CursorLockMode.None;
                canBePlayed = false;
            }

            if (ENGNum == 3) {
                ENG3.SetActive(true);
                mainUI.SetActive(false);
                player.SetActive(false);
                Cursor.lockState = CursorLockMode.None;
                canBePlayed = false;
            }
        }

        // PINum picks PI1 to PI3 in the same way. A value outside 1 to 3 sets currentSubject 4 and
        // leaves canBePlayed true.
        if (canBePlayed == true && isProgDone == true && isBPDone == true && isENGDone == true && isPIDone == false) {
            currentSubject = 4;

            if (PINum == 1) {
                PI1.SetActive(true);
                mainUI.SetActive(false);
                player.SetActive(false);
                Cursor.lockState = CursorLockMode.None;
                canBePlayed = false;
            }

            if (PINum == 2) {
                PI2.SetActive(true);
                mainUI.SetActive(false);
                player.SetActive(false);
                Cursor.lockState = CursorLockMode.None;
                canBePlayed = false;
            }

            if (PINum == 3) {
                PI3.SetActive(true);
                mainUI.SetActive(false);
                player.SetActive(false);
                Cursor.lockState = CursorLockMode.None;
                canBePlayed = false;
            }
        }

        if (canBePlayed == true && isProgDone == true && isBPDone == true && isENGDone == true && isPIDone == true && isCNDone == false) {
            currentSubject = 5; //Racunalne mreze

            if (CNNum == 1) {
                CN1.SetActive(true);
                mainUI.SetActive(false);
                player.SetActive(false);
                Cursor.lockState = CursorLockMode.None;
                canBePlayed = false;
            }

            if (CNNum == 2) {
                CN2.SetActive(true);
                mainUI.SetActive(false);
                player.SetActive(false);
                Cursor.lockState = CursorLockMode.None;
                canBePlayed = false;
            }

            if (CNNum == 3) {
                CN3.SetActive(true);
                mainUI.SetActive(false);
                player.SetActive(false);
                Cursor.lockState = CursorLockMode.None;
                canBePlayed = false;
            }
        }
    }

}
