/*
 * Starts gameplay from a tip panel, showing the controller's tip only on the first run, then
 * hiding the panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Tips : MonoBehaviour {
    public GameObject Gameplay;
    public Game_Controller gameController;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void StartGamePlay()
    {
        Gameplay.SetActive(true);
        // Only the key's presence matters; its stored value is never read.
        if (!PlayerPrefs.HasKey("ShownTip"))
        {
            gameController.EnableTip();
            PlayerPrefs.SetInt("ShownTip", 0);
        }
        this.gameObject.transform.parent.gameObject.SetActive(false);
    }
}
