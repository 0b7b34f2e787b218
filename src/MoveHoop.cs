/*
 * Slides the hoop side to side along x, up to delta units from its start position. With speed 2,
 * one full sweep takes about 3.1 seconds.
 */
using UnityEngine;
using TMPro;

public class MoveHoop : MonoBehaviour
{
    public float delta = 1.5f;  // Amount to move left and right from the start point
    public float speed = 2.0f;  // Speed of the movement
    private Vector3 startPos;

    void Start()
    {
        startPos = transform.position;
    }

    void Update()
    {
        Vector3 v = startPos;
        v.x += delta * Mathf.Sin(Time.time * speed);
        transform.position = v;
    }
}
