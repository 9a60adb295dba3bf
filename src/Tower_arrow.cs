/*
 * Destroys its object 0.625 s after spawning and silences its audio when sound is off.
 */
using UnityEngine;

public class Tower_arrow : MonoBehaviour {

	void Start () {
		Destroy(gameObject,0.625f);

		if(!Constants.isSoundOn())
		{
			gameObject.GetComponent<AudioSource>().Stop();
		}
	}

	void Update () {
	
	}
}
