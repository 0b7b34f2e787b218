/*
 * Holds the runner's end states: completing shows a panel, and ending schedules Restart after
 * restartDelay seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class ERGameManager : MonoBehaviour
{
    bool gameHasEnded = false;
    public float restartDelay = 1f;
    public GameObject completeLvlUI;

    public void CompleteLeve(){
        completeLvlUI.SetActive(true);
    }

    public void EndGame()
    {
        // Only the first call schedules Restart, and later calls do nothing.
        if(gameHasEnded == false){
            gameHasEnded = true;
            Invoke("Restart", restartDelay);
        }
    }

    void Restart(){
    }
}
