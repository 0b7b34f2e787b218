/*
 * Picks random points inside a box collider's extent and exposes itself through a static Instance
 * set in Awake, so targets can respawn there.
 */
using UnityEngine;

public class ATTargetBounds : MonoBehaviour
{
    /// <summary>
    /// If two instances exist, whichever Awake runs last becomes Instance.
    /// </summary>
    public static ATTargetBounds Instance; //Za skripte da pristupe ATTargetBounds skripti

    [SerializeField] BoxCollider col;

    private void Awake() {
        Instance = this;
    }

    public Vector3 GetRandomPosition() {
        Vector3 colPos = col.center + transform.position;

        // Each axis spans half the size either side of the centre: size.x 4 around colPos.x 10
        // gives 8 to 12; rotation and scale of the transform are not applied.
        float minX = colPos.x - col.size.x / 2;
        float maxX = colPos.x + col.size.x / 2;
        float minY = colPos.y - col.size.y / 2;
        float maxY = colPos.y + col.size.y / 2;
        float minZ = colPos.z - col.size.z / 2;
        float maxZ = colPos.z + col.size.z / 2;

        float randX = Random.Range(minX, maxX);
        float randY = Random.Range(minY, maxY);
        float randZ = Random.Range(minZ, maxZ);

        return new Vector3(randX, randY, randZ);
    }
}
