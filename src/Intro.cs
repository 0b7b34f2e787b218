/*
 * Plays the tutorial as timed subtitle sequences. The first sequence starts on the first Update.
 * Each later one starts when the player's PlayerStat introCounter equals 1 through 5.
 * StopAllCoroutines cuts off any sequence still running, so two never write the text at once. The
 * last sequence destroys this object, which ends the tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Intro : MonoBehaviour
{
    /// <summary>
    /// There is one flag per sequence. Each turns false when its sequence starts and is never
    /// reset, so each sequence plays at most once for this object.
    /// </summary>
    private bool isStarted = true;
    private bool isStarted2 = true;
    private bool isStarted3 = true;
    private bool isStarted4 = true;
    private bool isStarted5 = true;
    private bool isStarted6 = true;
    public TextMeshProUGUI mainTxt;  // Tekst za Intro
    public GameObject subs; // Subsription border
    public GameObject player; // Player

    // Start is called before the first frame update

    void Awake() 
    {
        // Found by name, replacing any inspector value. Update reads its PlayerStat every frame,
        // so the name must resolve.
        player = GameObject.Find("FPS Player");
    }
    void Start()
    {
        subs.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Starts on the very first frame regardless of introCounter.
        if (isStarted == true) { //Start prvog dijela Intro i postavlja ga na false
            StartCoroutine(ExampleCoroutine());
            isStarted = false;
        }

        // These are equality checks, so if introCounter jumps past a value, that sequence never
        // plays. For example, going from 1 straight to 3 skips the second part.
        if (player.GetComponent<PlayerStat>().introCounter == 1 && isStarted2 == true) {
            // Stopping mid-sequence can leave subs shown; each later sequence turns subs on itself
            // and hides it when done.
            StopAllCoroutines();
            StartCoroutine(ExampleCoroutineV2());
            isStarted2 = false;
        }

        if (player.GetComponent<PlayerStat>().introCounter == 2 && isStarted3 == true) {
            StopAllCoroutines();
            StartCoroutine(ExampleCoroutineV3());
            isStarted3 = false;
        }

        if (player.GetComponent<PlayerStat>().introCounter == 3 && isStarted4 == true) {
            StopAllCoroutines();
            StartCoroutine(ExampleCoroutineV4());
            isStarted4 = false;
        }

        if (player.GetComponent<PlayerStat>().introCounter == 4 && isStarted5 == true) {
            StopAllCoroutines();
            StartCoroutine(ExampleCoroutineV5());
            isStarted5 = false;
        }

        if (player.GetComponent<PlayerStat>().introCounter == 5 && isStarted6 == true) {
            StopAllCoroutines();
            StartCoroutine(ExampleCoroutineV6());
            isStarted6 = false;
        }
    }


    /// <summary>
    /// Seven lines lasting 36 s in total (six waits of 5 s and one of 6 s). The waits use scaled
    /// time, so a pause with timeScale 0 holds the current line.
    /// </summary>
    private IEnumerator ExampleCoroutine() {
        subs.SetActive(true);
        mainTxt.text = "Hello, welcome to the tutorial where you will learn basics of SELVANEX-SIM";
        yield return new WaitForSeconds(5);
        mainTxt.text = "In the top left corner you can see your how much money do you have and your health";
        yield return new WaitForSeconds(5);
        mainTxt.text = "In the top right corner you can see what time of the day it is and what day it is";
        yield return new WaitForSeconds(5);
        mainTxt.text = "In the bottom left corner is a mini map (currently inactive because you are in the building) ";
        yield return new WaitForSeconds(5);
        mainTxt.text = "You are in your room, you use bed for sleeping, and PC for playing games";
        yield return new WaitForSeconds(5);
        mainTxt.text = "By playing games you earn money, that you can spend on food and drinks, so you can restore your health. Now head outside of dorm";
        yield return new WaitForSeconds(6);
        mainTxt.text = "To skip tutorial go to bed and sleep";
        yield return new WaitForSeconds(5);
        subs.SetActive(false);
    }

     /// <summary>
     /// Three lines lasting 15 s in total. subs is shown here again because the interrupted first
     /// sequence may have left it hidden.
     /// </summary>
     private IEnumerator ExampleCoroutineV2() {
        mainTxt.text = "You will now visit canteen, where you can buy food/drink";
        subs.SetActive(true);
        yield return new WaitForSeconds(5);
        mainTxt.text = "Go left between red and black building, than enter into yellow or black one.";
        yield return new WaitForSeconds(5);
        mainTxt.text = "After you are finished visiting canteen, go down the road next do dorm";
        yield return new WaitForSeconds(5);
        subs.SetActive(false);
    }

    /// <summary>
    /// Five lines lasting 23 s in total (5 + 3 + 5 + 5 + 5 s), after which subs hides.
    /// </summary>
    private IEnumerator ExampleCoroutineV3() {
        mainTxt.text = "Take a left turn, big yellow building with trees next to it is faculty building that you can enter.";
        subs.SetActive(true);
        yield return new WaitForSeconds(5);
        mainTxt.text = "That faculty building is called Preradovic";
        yield return new WaitForSeconds(3);
        mainTxt.text = "You use faculty to take quiz exams, by passing an exam, you unlock new subject to pass";
        yield return new WaitForSeconds(5);
        mainTxt.text = "By passing all subjects you win the game. Failing same subject more than twice results in game over";
        yield return new WaitForSeconds(5);
        mainTxt.text = "Go down the street to explore another faculty building";
        yield return new WaitForSeconds(5);
        subs.SetActive(false);
    }

    /// <summary>
    /// A single line shown for 6 s.
    /// </summary>
    private IEnumerator ExampleCoroutineV4() {
        mainTxt.text = "Take a right turn and at the intersection take left";
        subs.SetActive(true);
        yield return new WaitForSeconds(6);
        subs.SetActive(false);
    }

    /// <summary>
    /// A single line shown for 6 s, like the previous sequence.
    /// </summary>
    private IEnumerator ExampleCoroutineV5() {
        mainTxt.text = "At the next 2 intersections just go straight";
        subs.SetActive(true);
        yield return new WaitForSeconds(6);
        subs.SetActive(false);
    }

    /// <summary>
    /// Destroy runs only if this sequence finishes its 11 s. Once it runs, Update stops, so later
    /// counter values have no effect.
    /// </summary>
    private IEnumerator ExampleCoroutineV6() {
        mainTxt.text = "At the next  intersections take right, and first buidling to the left is faculty called Rovinjska";
        subs.SetActive(true);
        yield return new WaitForSeconds(6);
        mainTxt.text = "That's it for the tutorial, go back to your room and sleep to begin with real day";
        yield return new WaitForSeconds(5);
        subs.SetActive(false);
        Destroy(this.gameObject);
    }
}
