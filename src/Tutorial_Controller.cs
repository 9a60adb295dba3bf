/*
 * Steps through a tutorial one camera at a time. Next hides this step's tip, activates the next
 * camera and deactivates this one; when the next object is Panel6, it starts the game after the
 * Tutorial delay. Start skips to the game if the tutorial was already shown.
 */
using UnityEngine;
using System.Collections;

public class Tutorial_Controller : MonoBehaviour {

	public GameObject ThisCam,NextCam,Fader,Tip,Message;

	public GameObject Canvas;

	void Start () {
		if(PlayerPrefs.GetInt("Tutorial_Shown") == 1)
		{
			Canvas.GetComponent<Tutorial>().Start_TheGame();
		}
	}
	
	void Update () {
	
	}

	public void FadeOut()
	{
		Fader.GetComponent<Animator>().SetTrigger("FadeOut");
	}

	public void FadeIn()
	{
		Fader.GetComponent<Animator>().SetTrigger("FadeIn");
	}

	public void ShowTip()
	{
		Tip.SetActive(true);

		StartCoroutine(ShowMessage());
	}

	public IEnumerator ShowMessage()
	{
		yield return new WaitForSeconds(1f);
		Message.SetActive(true);
	}

	public void Next()
	{
		if(Tip != null)
		{
			Tip.SetActive(false);

			if(NextCam.name == "Panel6")
			{
				Canvas.GetComponent<Tutorial>().StartCoroutine("Call_Game_Starter");
			}
		}

		NextCam.SetActive(true);
		ThisCam.SetActive(false);
	}

}
