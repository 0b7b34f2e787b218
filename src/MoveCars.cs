/*
 * Drives up to four looping cars, each picked by its GameObject name CAR1 to CAR4, through the
 * same cycle: move along the local right axis, halt once for ten seconds at a stop line, then
 * teleport back to a start Transform after passing an end line. Each car has its own go flag,
 * stop-pending flag and speed, and a coroutine restores speed 30 and the go flag after the pause.
 * Only the branch whose name matches runs, so each car object needs its own copy of this script.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MoveCars : MonoBehaviour
{
    public Transform tpLocCar1;
    public Transform tpLocCar2;
    public Transform tpLocCar3;
    public Transform tpLocCar4;
    /// <summary>
    /// carGo gates movement, and carStopped stays true while this lap's single pause is still
    /// pending, so a car past the stop line stops only once until it is teleported back.
    /// </summary>
    bool carGo1 = true;
    bool carStopped1 = true;
    public int carSpeed1 = 30;

    bool carGo2 = true;
    bool carStopped2 = true;
    public int carSpeed2 = 30;

    bool carGo3 = true;
    bool carStopped3 = true;
    public int carSpeed3 = 30;

    bool carGo4 = true;
    bool carStopped4 = true;
    public int carSpeed4 = 30;

	void Start()
	{
	}

	// Update is called once per frame
	void Update()
    {
	   if (this.gameObject.name == "CAR1")
	   {
           if (carGo1)
           {
			transform.Translate(Vector3.right * carSpeed1 * Time.deltaTime);

		   }

		   // Example: z goes from 588.9 to 589.2, so speed becomes 0 and a 10 second wait starts;
		   // carStopped1 is now false, so later frames past 589 do not stop the car again.
		   if (gameObject.transform.position.z > 589 && carStopped1 == true)
		   {
			   carStopped1 = false;
			   carSpeed1 = 0; 
			   carGo1 = false;
			   
			   

               StartCoroutine(ExecuteAfterTime(10));
		   }

		   if (gameObject.transform.position.z > 1000)
		   {
			   gameObject.transform.position = tpLocCar1.transform.position;
			   // SyncTransforms pushes the teleport into the physics scene at once, so colliders
			   // and triggers see the new position this frame.
			   Physics.SyncTransforms();
			   carStopped1 = true;

		   }
	   }

	   
		if (this.gameObject.name == "CAR2")
		{
            if (carGo2)
            {
			transform.Translate(Vector3.right * carSpeed2 * Time.deltaTime);
            }

			if (gameObject.transform.position.z > 589 && carStopped2 == true)
			{
				carStopped2 = false;
				carSpeed2 = 0;
				carGo2 = false;
				StartCoroutine(ExecuteAfterTime1(10));


			}

			if (gameObject.transform.position.z > 1000)
			{
				

				gameObject.transform.position = tpLocCar2.transform.position;
				Physics.SyncTransforms();
				carStopped2 = true;

			}
		}


		if (this.gameObject.name == "CAR3")
		{
            if (carGo3)
            {
			transform.Translate(Vector3.right * carSpeed3 * Time.deltaTime);
            }

			// CAR3 must travel toward smaller x, so both its stop test and its end test use
			// less-than.
			if (gameObject.transform.position.x < 735 && carStopped3 == true)
			{
				carStopped3 = false;
				carSpeed3 = 0;
				carGo3 = false;
				StartCoroutine(ExecuteAfterTime2(10));


			}

			if (gameObject.transform.position.x < 400)
			{
				gameObject.transform.position = tpLocCar3.transform.position;
				Physics.SyncTransforms();
				carStopped3 = true;
			}
		}


		if (this.gameObject.name == "CAR4")
		{
            if (carGo4)
            {
			transform.Translate(Vector3.right * carSpeed4 * Time.deltaTime);
            }

			if (gameObject.transform.position.x > 677 && carStopped4 == true)
			{
				carStopped4 = false;
				carSpeed4 = 0;
				carGo4 = false;
                // CAR4 uses the same coroutine as CAR3, which resets the speed and go flags of
                // both cars.
                StartCoroutine(ExecuteAfterTime2(10));


			}

			if (gameObject.transform.position.x > 900)
            {
				gameObject.transform.position = tpLocCar4.transform.position;
				Physics.SyncTransforms();
				carStopped4 = true;

			}
		}
    }

	IEnumerator ExecuteAfterTime(float time)
	{
		yield return new WaitForSeconds(10);

		carSpeed1 = 30;
		carGo1 = true;

        transform.Translate(Vector3.right * carSpeed1 * Time.deltaTime);
	}

	IEnumerator ExecuteAfterTime1(float time)
	{
		yield return new WaitForSeconds(10);

		carSpeed2 = 30;
		carGo2 = true;

        transform.Translate(Vector3.right * carSpeed2 * Time.deltaTime);

	}

	IEnumerator ExecuteAfterTime2(float time)
	{
		yield return new WaitForSeconds(10);

		carSpeed3 = 30;
		carGo3 = true;

        transform.Translate(Vector3.right * carSpeed3 * Time.deltaTime);

        carSpeed4 = 30;
        carGo4 = true;

        transform.Translate(Vector3.right * carSpeed4 * Time.deltaTime);

    }

    


}
