/*
 * Sets the course's sky box and thin magenta fog at start, then snaps this object to the player's
 * position every frame.
 */
using UnityEngine;

public class POMoveCamera : MonoBehaviour
{
    public Transform player;
    public Material skyBox;

    // Update is called once per frame
    void Update()
    {
        transform.position = player.transform.position;
    }

    void Start(){
        RenderSettings.skybox = skyBox;
        RenderSettings.fogColor = Color.magenta;
        RenderSettings.fogDensity = 0.01f;
        RenderSettings.fog = true;
    }
}
