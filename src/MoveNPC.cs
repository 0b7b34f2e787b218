/*
 * Moves pedestrian NPCs chosen by GameObject name. NPC1 to NPC3 and NPC5 to NPC10 walk forward at
 * 3 units per second and turn whenever their x or z coordinate crosses a fixed lower or upper
 * bound, which keeps each one pacing inside a strip of the map. NPC4 instead walks at 5 units per
 * second while a coroutine turns it 90 degrees every 8 seconds, tracing a square. goInCircle
 * ensures that only one such coroutine runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveNPC : MonoBehaviour
{
	bool goInCircle = true;
	// Start is called before the first frame update
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if (this.gameObject.name == "NPC1")
		{
			transform.Translate(Vector3.forward * 3 * Time.deltaTime);
			// The turn repeats on every frame the position stays past the bound, not once per
			// crossing, so the heading keeps changing until a step brings the NPC back inside;
			// NPC1 turns right below x 596 and left above x 680.
			if (gameObject.transform.position.x < 596) 
			{
				gameObject.transform.Rotate(0, 90, 0);
			}

			if (gameObject.transform.position.x > 680) 
			{
				gameObject.transform.Rotate(0, -90, 0);
                    
			}
		}

		if (this.gameObject.name == "NPC2")
		{
			transform.Translate(Vector3.forward * 3 * Time.deltaTime);
			if (gameObject.transform.position.x < 406)
			{
				gameObject.transform.Rotate(0, 90, 0);
			}

			if (gameObject.transform.position.x > 560)
			{
				gameObject.transform.Rotate(0, -90, 0);
			}
		}

		if (this.gameObject.name == "NPC3")
		{
			transform.Translate(Vector3.forward * 3 * Time.deltaTime);
			// Below the lower bound NPC3 turns left 90 degrees, and above the upper bound it turns
			// around by 180; NPC5 to NPC10 follow the same pattern with their own bounds.
			if (gameObject.transform.position.z < 4)
			{
				gameObject.transform.Rotate(0, -90, 0);
			}

			if (gameObject.transform.position.z > 94)
			{
				gameObject.transform.Rotate(0, 180, 0);
			}
		}

        if (this.gameObject.name == "NPC5")
        {
            transform.Translate(Vector3.forward * 3 * Time.deltaTime);
            if (gameObject.transform.position.z < 407)
            {
                gameObject.transform.Rotate(0, -90, 0);
            }

            if (gameObject.transform.position.z > 459)
            {
                gameObject.transform.Rotate(0, 180, 0);
            }
        }

        if (this.gameObject.name == "NPC6")
        {
            transform.Translate(Vector3.forward * 3 * Time.deltaTime);
            if (gameObject.transform.position.z < 425)
            {
                gameObject.transform.Rotate(0, -90, 0);
            }

            if (gameObject.transform.position.z > 515)
            {
                gameObject.transform.Rotate(0, 180, 0);
            }
        }

        if (this.gameObject.name == "NPC7")
        {
            transform.Translate(Vector3.forward * 3 * Time.deltaTime);
            if (gameObject.transform.position.z < 420)
            {
                gameObject.transform.Rotate(0, -90, 0);
            }

            if (gameObject.transform.position.z > 521)
            {
                gameObject.transform.Rotate(0, 180, 0);
            }
        }

        if (this.gameObject.name == "NPC8")
        {
            transform.Translate(Vector3.forward * 3 * Time.deltaTime);
            if (gameObject.transform.position.z < 510)
            {
                gameObject.transform.Rotate(0, -90, 0);
            }

            if (gameObject.transform.position.z > 595)
            {
                gameObject.transform.Rotate(0, 180, 0);
            }
        }

        if (this.gameObject.name == "NPC9")
        {
            transform.Translate(Vector3.forward * 3 * Time.deltaTime);
            if (gameObject.transform.position.x < 610)
            {
                gameObject.transform.Rotate(0, -90, 0);
            }

            if (gameObject.transform.position.x > 677)
            {
                gameObject.transform.Rotate(0, 180, 0);
            }
        }

        if (this.gameObject.name == "NPC10")
        {
            transform.Translate(Vector3.forward * 3 * Time.deltaTime);
            if (gameObject.transform.position.z < 703)
            {
                gameObject.transform.Rotate(0, -90, 0);
            }

            if (gameObject.transform.position.z > 903)
            {
                gameObject.transform.Rotate(0, 180, 0);
            }
        }

        if (this.gameObject.name == "NPC4")
		{
			// goInCircle is cleared right after the coroutine starts; because GoCircle yields
			// before doing anything, it cannot set the flag back to true before this line runs.
			if (goInCircle == true)
			{
				StartCoroutine(GoCircle());
				goInCircle = false;
			}

			transform.Translate(Vector3.forward * 5 * Time.deltaTime);
		}
	}

    /// <summary>
    /// Four 90 degree turns, 8 seconds apart, return NPC4 to its starting heading, and at 5 units
    /// per second each side is about 40 units long. Setting goInCircle at the end lets the next
    /// Update start another lap.
    /// </summary>
    IEnumerator GoCircle()
    {
        yield return new WaitForSeconds(8);
        gameObject.transform.Rotate(0, 90, 0);
        yield return new WaitForSeconds(8);
        gameObject.transform.Rotate(0, 90, 0);
        yield return new WaitForSeconds(8);
        gameObject.transform.Rotate(0, 90, 0);
        yield return new WaitForSeconds(8);
        gameObject.transform.Rotate(0, 90, 0);
        goInCircle = true;
    }

    
}
