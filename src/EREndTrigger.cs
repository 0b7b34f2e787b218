/*
 * Shows the level-complete screen when any collider enters this trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class EREndTrigger : MonoBehaviour
{
    public ERGameManager gameManager;

    void OnTriggerEnter(Collider other){
        gameManager.CompleteLeve();
    }
}
