using UnityEngine;

public class Test : MonoBehaviour {
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
      // Throws if no active object named Player exists; searched every frame.
      this.gameObject.transform.LookAt(GameObject.Find("Player").transform.position);
	}
}
