/*
 * Acts as a guard's or camera's view trigger for an object named Player. Entering CloseCollision
 * or FarCollision makes a Cam-tagged camera show its alert eye and halt the Watch_Tower on its
 * grandparent. Any other guard sends Alert upward and destroys both eye triggers. On exit, both
 * triggers switch off, and SwitchOn restores them, clears the alert and restarts the tower after
 * 10 seconds.
 */
using UnityEngine;
using System.Collections;

public class Enemy_FrontView : MonoBehaviour {

	public GameObject Other_Eye;
	public GameObject AlertEye;
	public GameObject Parent;

	void Start () 
	{
		// Replaces any inspector value; the grandparent must carry Watch_Tower for the camera path
		// and SwitchOn.
		Parent = gameObject.transform.parent.parent.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.GetComponent<Collider>().gameObject.name == "Player")
		{
			switch (gameObject.name)
			{
			case "CloseCollision":
				
				if(gameObject.tag == "Cam")
				{
					Cam_Alert();
				}
				else
				{
					Kill_Colliders();
				}
				break;

			case "FarCollision":

				if(gameObject.tag == "Cam")
				{
					Cam_Alert();
				}
				else
				{
					Kill_Colliders();
				}
				break;
			}
		}
	}

	void OnTriggerExit (Collider other)
	{
		if(other.GetComponent<Collider>().gameObject.name == "Player")
		{
			StopAllCoroutines();
			StartCoroutine(SwitchOn());
			gameObject.GetComponent<BoxCollider>().enabled= false;
			Other_Eye.GetComponent<BoxCollider>().enabled = false;
		}
	}
		

	public void Kill_Colliders ()
	{
		// DontRequireReceiver avoids an error when no ancestor handles Alert; destroying both eyes
		// means this guard cannot be triggered again.
		gameObject.SendMessageUpwards ("Alert", SendMessageOptions.DontRequireReceiver);
		Destroy (gameObject);
		Destroy (Other_Eye);
	}

	public void Cam_Alert ()
	{
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		Other_Eye.GetComponent<SpriteRenderer>().enabled = false;

		AlertEye.SetActive(true);
		AlertEye.GetComponent<Animator>().Rebind();

		Parent.GetComponent<Watch_Tower>().StopMovement();
		Parent.GetComponent<Watch_Tower>().Alert = true;
	}


	IEnumerator SwitchOn ()
	{
		yield return new WaitForSeconds(10);

		Parent.GetComponent<Watch_Tower>().Alert = false;

		gameObject.GetComponent<SpriteRenderer>().enabled = true;
		Other_Eye.GetComponent<SpriteRenderer>().enabled = true;

		gameObject.GetComponent<BoxCollider>().enabled = true;
		Other_Eye.GetComponent<BoxCollider>().enabled = true;

		AlertEye.SetActive(false);

		Parent.GetComponent<Watch_Tower>().StartMovement();
	}
}
