/*
 * Ends the runner round when this body hits an object tagged "Obstacle". Movement stops, the game
 * manager is told, the quit button appears, and money is paid by the distance score that ERScore
 * keeps on the object named "Score".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ERCollision : MonoBehaviour
{
    public ERMovment movement;
    public GameObject quitBtn;
    public GameObject score;
    public GameObject player;

    private void Awake(){
        player = GameObject.Find("FPS Player");
        score = GameObject.Find("Score");
    }

    void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.tag == "Obstacle"){
            movement.enabled = false;
            FindObjectOfType<ERGameManager>().EndGame();
            quitBtn.SetActive(true);

            // Tiers on real_pos: 1800 or more pays 40, 1500 to 1799 pays 30, 1100 to 1499 pays 20,
            // 800 to 1099 pays 10, and 200 to 799 pays 5. Below 200 pays nothing, and 1234 pays
            // 20.
            if(score.GetComponent<ERScore>().real_pos >= 1800){
            player.GetComponent<PlayerStat>().currentMoney = player.GetComponent<PlayerStat>().currentMoney + 40;
            }

            if(score.GetComponent<ERScore>().real_pos >= 1500 && score.GetComponent<ERScore>().real_pos < 1800 ){
                player.GetComponent<PlayerStat>().currentMoney = player.GetComponent<PlayerStat>().currentMoney + 30;
            }

            if(score.GetComponent<ERScore>().real_pos >= 1100 && score.GetComponent<ERScore>().real_pos < 1500){
                player.GetComponent<PlayerStat>().currentMoney = player.GetComponent<PlayerStat>().currentMoney + 20;
            }

            if(score.GetComponent<ERScore>().real_pos >= 800 && score.GetComponent<ERScore>().real_pos < 1100 ){
                player.GetComponent<PlayerStat>().currentMoney = player.GetComponent<PlayerStat>().currentMoney + 10;
            }

             if(score.GetComponent<ERScore>().real_pos >= 200 && score.GetComponent<ERScore>().real_pos < 800 ){
                player.GetComponent<PlayerStat>().currentMoney = player.GetComponent<PlayerStat>().currentMoney + 5;
            }
        }   
    }

}
