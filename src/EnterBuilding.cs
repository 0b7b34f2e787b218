/*
 * Teleports the player to tpLoc when E is pressed inside this trigger. This object's name chooses
 * the prompt text and the player's isOutside value. Entry triggers set isOutside true and exit
 * triggers set it false as soon as something stands in them, before any key press. An object with
 * any other name never sets triggerEntered, so E does nothing there.
 */
using UnityEngine;
using TMPro;

public class EnterBuilding : MonoBehaviour
{
    public GameObject player; //FPS Player
    public TextMeshProUGUI pressTxt;
    private bool triggerEntered;
    public Transform tpLoc;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && triggerEntered == true) {
            // PlayerMovement is switched off during the move and back on afterwards.
            // SyncTransforms applies the new position to the physics scene immediately instead of
            // at the next simulation step.
            player.GetComponent<PlayerMovement>().enabled = false;
            player.transform.position = tpLoc.transform.position;
            Physics.SyncTransforms();
            player.GetComponent<PlayerMovement>().enabled = true;
        }
    }

    /// <summary>
    /// Runs on each physics step for any overlapping collider, not only the player, re-setting the
    /// prompt and isOutside each time.
    /// </summary>
    void OnTriggerStay(Collider other) 
    {
        if (gameObject.name == "EnterDorm") {
            pressTxt.text = "Press \"E\" to enter dorm";
            pressTxt.enabled = true;
            triggerEntered = true;
            player.GetComponent<PlayerStat>().isOutside = true;
        }

        if (gameObject.name == "EnterFacc" || gameObject.name == "EnterFacc2") {
            pressTxt.text = "Press \"E\" to enter faculty";
            pressTxt.enabled = true;
            triggerEntered = true; 
            player.GetComponent<PlayerStat>().isOutside = true;
        }

        if (gameObject.name == "EnterCanteen" || gameObject.name == "EnterCanteen2") {
            pressTxt.text = "Press \"E\" to enter canteen";
            pressTxt.enabled = true;
            triggerEntered = true; 
            player.GetComponent<PlayerStat>().isOutside = true;
        }

        if (gameObject.name == "ExitDorm") {
            pressTxt.text = "Press \"E\" to exit dorm";
            pressTxt.enabled = true;
            triggerEntered = true;
            player.GetComponent<PlayerStat>().isOutside = false;
        }

        if (gameObject.name == "ExitFacc" || gameObject.name == "ExitFacc2") {
            pressTxt.text = "Press \"E\" to exit faculty";
            pressTxt.enabled = true;
            triggerEntered = true; 
            player.GetComponent<PlayerStat>().isOutside = false;
        }

        if (gameObject.name == "ExitCanteen" || gameObject.name == "ExitCanteen2") {
            pressTxt.text = "Press \"E\" to exit canteen";
            pressTxt.enabled = true;
            triggerEntered = true;
            player.GetComponent<PlayerStat>().isOutside = false;
        }
    }

    /// <summary>
    /// Clearing triggerEntered makes E inert after leaving; isOutside keeps its last value.
    /// </summary>
    void OnTriggerExit(Collider other) 
    {
        pressTxt.enabled = false;
        triggerEntered = false;
    }
}
