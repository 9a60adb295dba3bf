using UnityEngine;
using System.Collections;

public class Axe_Move : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StartCoroutine(Destroy_Me());

		if(Constants.isSoundOn() == false)
		{
			this.gameObject.GetComponent<AudioSource>().Stop();
		}
	}
	
	// Update is called once per frame
	void Update () {
		this.gameObject.transform.Translate(Vector3.forward * 9.5f * Time.deltaTime, Space.Self);
	}

	/// <summary>
	/// Removes the axe one second after Start, whether or not it hit anything.
	/// </summary>
	IEnumerator Destroy_Me() {
		yield return new WaitForSeconds(1.0f);
		Destroy(this.gameObject);
		yield break;
	}
}
