/*
 * Starts one minigame per day from a computer station. While the player is inside the trigger,
 * pressing E shows the intro text for the game that matches timeController.dayCounter (1
 * basketball, 2 aim trainer, 3 endless runner, 4 parkour, 5 speed typing), and pressing Space
 * launches that game one second later. A launch instantiates the game's prefab at a fixed world
 * position, or on day 4 activates an existing object, then hides the main UI, the player and the
 * intro panel. The isStarted_ and _space flags make each intro and each launch happen only once
 * for the life of this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class PC : MonoBehaviour
{
    public GameObject player;
    public GameObject mainUI;
    public GameObject BBminigame;
    public GameObject ERminigame;
    public GameObject ATminigame;
    public GameObject POminigame;
    public GameObject STminigame;
    public TextMeshProUGUI pressTxt;
    public GameObject intro;
    public TextMeshProUGUI introTxt;
    public TimeController timeController;
    /// <summary>
    /// Set by OnTriggerStay and cleared by OnTriggerExit; both key handlers in Update require it.
    /// </summary>
    public bool triggerEntered = false;
    public bool isStarted_ST = false;
    public bool isStarted_BB = false;
    public bool isStarted_AT = false;
    public bool isStarted_ER = false;
    public bool isStarted_PO = false;
    public bool BB_space = false;
    public bool AT_space = false;
    public bool ER_space = false;
    public bool PO_space = false;
    public bool ST_space = false;
    /// <summary>
    /// Spawn positions for the instantiated minigames; the parkour game has none because it is
    /// activated in place.
    /// </summary>
    Vector3 BBlocation = new Vector3(475, 0, -40);
	Vector3 ATlocation = new Vector3(-1260, -790, 0);
	Vector3 ERlocation = new Vector3(-900, -790, -30000);
	Vector3 POlocation = new Vector3(4040, -790, 0);
	Vector3 STlocation = new Vector3(-2960, -790, 0);
	// Start is called before the first frame update
	void Start()
    {
        // The prompt stays hidden until OnTriggerStay first enables it.
        pressTxt.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && triggerEntered == true)
        {
			// The day checks are separate ifs, but dayCounter holds one value per frame, so at
			// most one intro opens per press.
			if (timeController.dayCounter == 1 && isStarted_BB == false)
			{

                intro.SetActive(true);
				introTxt.text = "This minigame is called basketboll. Main goal is to throw as many balls as possible throught the hoop before time runs out. Good luck! \n\n You move with WASD and throw with SPACE \n\n Press SPACE to continue";
				isStarted_BB = true;

			}

            if (timeController.dayCounter == 2 && isStarted_AT == false)
            {
				intro.SetActive(true);
				introTxt.text = "This minigame is called AimTrainer. Your goal is to shoot as many tragets as possible before time runs out. Good luck! \n\n Use your mouse to move and LMB to shoot \n\n Press SPACE to continue";
				isStarted_AT = true;
			}

			if (timeController.dayCounter == 3 && isStarted_ER == false)
            {
				intro.SetActive(true);
				introTxt.text = "This minigame is called EndlessRunner. Your goal is to dodge the obstacles so you can get a better score. Good luck! \n\n You move with A and D \n\n Press SPACE to continue";
				isStarted_ER = true;
			}

			if (timeController.dayCounter == 4 && isStarted_PO == false)
			{
				intro.SetActive(true);
				introTxt.text = "This minigame is called PrakOUR. Your goal is to complete the freerunning course answering questions and finishing as quickly as possible. Good luck! \n\n Use WASD to move, SPACE to jump and CTRL to slide \n\n Press SPACE to continue";
				isStarted_PO = true;
			}

			if (timeController.dayCounter == 5 && isStarted_ST == false)
			{
				intro.SetActive(true);
				introTxt.text = "This minigame is called speedtyping. As the words fall down, you have to type them. More words you type, the greater the score. Good luck! \n\n Use keyboard to type the words \n\n Press SPACE to continue";
				isStarted_ST = true;
			}

		}

        if (triggerEntered == true)
        {
			// The launch is gated only by the trigger, the day and this game's _space flag; it
			// also sets isStarted_ so that a later E press cannot reopen the intro.
			if (Input.GetKeyDown(KeyCode.Space) && timeController.dayCounter == 5 && ST_space == false)
			{
				StartCoroutine(ExecuteAfterTime(1));
                ST_space = true;
                isStarted_ST = true;
			}

			if (Input.GetKeyDown(KeyCode.Space) && timeController.dayCounter == 1 && BB_space == false)
			{
				StartCoroutine(ExecuteAfterTime_BB(1));
                BB_space = true;
                isStarted_BB = true;
			}

			if (Input.GetKeyDown(KeyCode.Space) && timeController.dayCounter == 2 && AT_space == false)
			{
				StartCoroutine(ExecuteAfterTime_AT(1));
                AT_space = true;
                isStarted_AT = true;
			}

			if (Input.GetKeyDown(KeyCode.Space) && timeController.dayCounter == 3 && ER_space == false)
			{
				StartCoroutine(ExecuteAfterTime_ER(1));
                ER_space = true;
                isStarted_ER = true;
			}

			if (Input.GetKeyDown(KeyCode.Space) && timeController.dayCounter == 4 && PO_space == false)
			{
				StartCoroutine(ExecuteAfterTime_PO(1));
                PO_space = true;
                isStarted_PO = true;
			}
		}
    }


	/// <summary>
	/// Each launch coroutine waits the given seconds in scaled time, then creates or shows its
	/// minigame and hides the player, the main UI and the intro panel.
	/// </summary>
	IEnumerator ExecuteAfterTime(float time)
	{
		yield return new WaitForSeconds(time);
		Instantiate(STminigame, STlocation, transform.rotation);
		mainUI.SetActive(false);
		player.SetActive(false);
		intro.SetActive(false);
	}

	IEnumerator ExecuteAfterTime_BB(float time)
	{
		yield return new WaitForSeconds(time);
		Instantiate(BBminigame, BBlocation, transform.rotation);
        mainUI.SetActive(false);
        player.SetActive(false);
        intro.SetActive(false);
	}

	IEnumerator ExecuteAfterTime_AT(float time)
	{
		yield return new WaitForSeconds(time);
		Instantiate(ATminigame, ATlocation, transform.rotation);
		mainUI.SetActive(false);
		player.SetActive(false);
        intro.SetActive(false);
	}

	IEnumerator ExecuteAfterTime_ER(float time)
	{
		yield return new WaitForSeconds(time);
		Instantiate(ERminigame, ERlocation, transform.rotation);
		mainUI.SetActive(false);
		player.SetActive(false);
        intro.SetActive(false);
	}

	IEnumerator ExecuteAfterTime_PO(float time)
	{
		yield return new WaitForSeconds(time);
		POminigame.SetActive(true);
		mainUI.SetActive(false);
		player.SetActive(false);
        intro.SetActive(false);
	}

    /// <summary>
    /// Runs every physics step for any collider overlapping this trigger, so the prompt text and
    /// the flag are refreshed continuously while something stays inside.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        pressTxt.text = "Press \"E\" to play the game";
        pressTxt.enabled = true;
        triggerEntered = true;
    }

    private void OnTriggerExit(Collider other)
    {
        pressTxt.enabled = false;
        triggerEntered = false;
    }
}
