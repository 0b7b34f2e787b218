/*
 * Moves the target to a random point inside the shared bounds when hit.
 */
using UnityEngine;

public class ATTarget : MonoBehaviour
{
    public void Hit() {
        transform.position = ATTargetBounds.Instance.GetRandomPosition();
    }
}
