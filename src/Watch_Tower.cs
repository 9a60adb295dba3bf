/*
 * Runs a watch tower that sweeps back and forth and blinks its map marker. On StopMovement it
 * stops both, tracks the player with its eye and archer, and fires arrows every 1.5 s while Alert
 * is set. StartMovement clears Alert and resumes patrolling.
 */
using UnityEngine;
using System.Collections;

public class Watch_Tower : MonoBehaviour {

	private bool RL;
	public Sprite[] C_Icon;
	private int N;

	public bool Alert;
	public AudioClip Tower_AlertSound;

	private AudioSource AS;
	private GameObject Player;

	public GameObject AlertEye,Arrow,Ar_Pos,Archer_Aim;

	void Start () {
		// Expects an object named Player to exist when the tower starts.
		Player = GameObject.Find("Player");

		RL = true;
		StartCoroutine(Rotate_CAM());
		StartCoroutine(RedBlue_Icon());
		N = 0;
		AS = gameObject.GetComponent<AudioSource>();
	}

	void Update () {
		if(Alert)
		{
			Vector3 direction = (Player.transform.position - AlertEye.transform.position).normalized;
			Quaternion lookRotation = Quaternion.LookRotation(direction);
			AlertEye.transform.rotation = Quaternion.Lerp(AlertEye.transform.rotation,lookRotation,1.5f*Time.deltaTime);

			Archer_Aim.transform.LookAt(Player.transform.position);
		}
	}

	/// <summary>
	/// Each pass rotates a small step and flips direction when the local rotation's z quaternion
	/// component passes -0.99 or 0.99. It then starts a new copy of itself after 0.01 s.
	/// </summary>
	IEnumerator Rotate_CAM()
	{
		if(gameObject.transform.localRotation.z > -0.99f)
		{
			if(RL)
			{
				gameObject.transform.Rotate(Vector3.forward*Time.deltaTime*5f,Space.Self);
			}
		}
		else
		{
			if(RL)
			{
				RL = false;
			}
		}

		if(gameObject.transform.localRotation.z < 0.99f)
		{
			if(!RL)
			{
				gameObject.transform.Rotate(Vector3.forward*Time.deltaTime*-5f,Space.Self);
			}
		}
		else
		{
			if(!RL)
			{
				RL = true;
			}
		}

		yield return new WaitForSeconds(0.01f);
		StartCoroutine(Rotate_CAM());
	}

	public void StopMovement()
	{
		StopCoroutine(Rotate_CAM());

		// StopAllCoroutines ends the self-restarting sweep and blink chains.
		StopAllCoroutines();

		StartCoroutine("Generate_Arrow");

		if(Constants.isSoundOn())
		{
			AS.PlayOneShot(Tower_AlertSound);
		}
	}

	public void StartMovement()
	{
		Alert = false;

		StartCoroutine(Rotate_CAM());
		StartCoroutine(RedBlue_Icon());

		StopCoroutine("Generate_Arrow");
	}

	IEnumerator Generate_Arrow()
	{
		yield return new WaitForSeconds(1.5f);

		GameObject Ar = Instantiate(Arrow,Archer_Aim.transform.position,Archer_Aim.transform.rotation) as GameObject;
		Ar.transform.LookAt(Player.transform.position);

		// Firing repeats every 1.5 s only while Alert stays true.
		if(Alert)
		{
			StartCoroutine("Generate_Arrow");
		}
	}

	IEnumerator RedBlue_Icon()
	{
		gameObject.GetComponent<MapMarker>().markerSprite = C_Icon[N];
		yield return new WaitForSeconds(0.25f);
		// N alternates between 0 and 1, so C_Icon needs at least two sprites.
		N = 1 - N;
		StartCoroutine(RedBlue_Icon());
	}
}
