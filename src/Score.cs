/*
 * Counts baskets: each time an object named "Ball" enters this trigger, the score rises by 2, the
 * text updates and the hit effect shows for half a second. BasketballController reads score to pay
 * out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class Score : MonoBehaviour
{
    public TextMeshProUGUI scoreTxt;
    public int score;

    public GameObject hitFx;

    // Start is called before the first frame update
    void Start()
    {
        score = 0;
        hitFx.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other){
        if(other.gameObject.name == "Ball"){
            score += 2;
            hitFx.SetActive(true);
            StartCoroutine(DeactivateSoundHit());
            Debug.Log(score);

            scoreTxt.text = "Score: " + score.ToString();
        }
    }

    IEnumerator DeactivateSoundHit(){
        yield return new WaitForSeconds(0.5f);
        hitFx.SetActive(false);
    }
}
