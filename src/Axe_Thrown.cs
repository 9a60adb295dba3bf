using UnityEngine;

public class Axe_Thrown : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.gameObject.transform.Rotate(0.0f, 0.0f, 0.0f);

	}
	
	// Update is called once per frame
	void Update () {

		// Spins 850 degrees per second about local Y, about 2.4 turns per second.
		this.gameObject.transform.Rotate(0.0f, -850.0f * Time.deltaTime, 0.0f);

	}

	/// <summary>
	/// Targets lacking Hit or Alert receivers are skipped without error.
	/// </summary>
	void OnCollisionEnter(Collision Col_Obj) {
		Col_Obj.gameObject.SendMessage("Hit", SendMessageOptions.DontRequireReceiver);
		Col_Obj.gameObject.SendMessage("Alert", SendMessageOptions.DontRequireReceiver);
		Destroy(this.gameObject);
		
	}
}
