/*
 * Hides the continue button, shows the progress panel and loads the named scene asynchronously,
 * copying load progress into the image's fill amount until loading is done.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class LoadingBar : MonoBehaviour
{
	private float value;

	public Image loadingSlider;
	public GameObject ContinueBtn,ProgressBarPanel;
	public string SceneName;

	public void ContinueBtnPressed()
	{
		ContinueBtn.SetActive(false);
		ProgressBarPanel.SetActive(true);
		StartCoroutine(loadAsync(SceneName));
	}

	IEnumerator loadAsync(string levelName)
	{
		yield return new WaitForSeconds(0.1f);
		AsyncOperation operation = SceneManager.LoadSceneAsync(levelName);
		while (!operation.isDone)
		{

			loadingSlider.fillAmount = operation.progress;

			// Yielding a plain value suspends for one frame, so the fill is refreshed once per
			// frame.
			yield return operation.isDone;
		}
	}

}
