/*
 * Sweeps the object to and fro about its local Y axis at 100 degrees per second, reversing when
 * the rotation quaternion's y passes ±0.75, about ±97 degrees.
 */
using UnityEngine;

public class Enemy_Eyes : MonoBehaviour {

	bool Left_Chk;
	bool Right_Chk;

	// Use this for initialization
	void Start () {
		Left_Chk = true;
	}
	
	void FixedUpdate () {

		if(Left_Chk)
		{
			transform.Rotate(0,100 * Time.deltaTime,0);

			if(gameObject.transform.localRotation.y > 0.75f)
			{
				Left_Chk = false;
				Right_Chk = true;
			}
				
		}

		if(Right_Chk)
		{

			transform.Rotate(0,-100 * Time.deltaTime,0);

			if(gameObject.transform.localRotation.y < -0.75f)
			{
				Left_Chk = true;
				Right_Chk = false;
			}
		}
		
	}
}
