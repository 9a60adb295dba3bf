/*
 * Ends the tutorial. After the first run it shows gameplay and, once only, the controller's tip;
 * on the first run it shows the tip panel instead. Either way the panel closes and Tutorial_Shown
 * is saved.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {

	public GameObject Tutorial_Panel,Tip,Gameplay;
	public Game_Controller gameController;

	void Start () {
	
	}

	void Update () {
	
	}

	public IEnumerator Call_Game_Starter()
	{
		yield return new WaitForSeconds(2.5f);
		Start_TheGame();
	}

	public void Start_TheGame()
	{
		if(PlayerPrefs.GetInt("Tutorial_Shown") == 1)
		{
			Gameplay.SetActive(true);

			if(!PlayerPrefs.HasKey("ShownTip"))
			{
				gameController.EnableTip();
				PlayerPrefs.SetInt("ShownTip",0);
			}
		}
		else
		{
			Tip.SetActive(true);
		}
		
		Tutorial_Panel.SetActive(false);
		
		PlayerPrefs.SetInt("Tutorial_Shown",1);
	}

}
