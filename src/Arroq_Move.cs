/*
 * Flies a projectile along its local down axis, removes it after one second or on its first
 * collision, and sends Hit and Alert to whatever it strikes.
 */
using UnityEngine;
using System.Collections;

public class Arroq_Move : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StartCoroutine(Destroy_Me());
		StartCoroutine(Enable_Collider());

		if(Constants.isSoundOn() == false)
		{
			this.gameObject.GetComponent<AudioSource>().Stop();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// At 15 units per second over the one-second lifetime, it travels at most about 15 units.
		this.gameObject.transform.Translate(Vector3.down * 15.0f * Time.deltaTime, Space.Self);
	}

	IEnumerator Enable_Collider() {
		yield return new WaitForSeconds(0.025f);
		this.gameObject.GetComponent<BoxCollider>().enabled = true;
	}

	IEnumerator Destroy_Me() {
		yield return new WaitForSeconds(1.0f);
		Destroy(this.gameObject);
	}

	void OnCollisionEnter(Collision Col_Obj) {
		// DontRequireReceiver lets targets without Hit or Alert methods be struck without raising
		// an error.
		Col_Obj.gameObject.SendMessage("Hit", SendMessageOptions.DontRequireReceiver);
		Col_Obj.gameObject.SendMessage("Alert", SendMessageOptions.DontRequireReceiver);
		Destroy(this.gameObject);

	}
}
