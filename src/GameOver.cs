/*
 * Picks the end screen from the "GameOver" preference that gameplay writes. Any value other than
 * the two handled ones activates no panel. The level-complete path also updates progress and may
 * show the rating dialog. The button methods load scenes.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	public GameObject timeUp;
	public GameObject levelComplete;
	public GameObject loading;
	public GameObject dialog;
	public AudioClip levelCompleteClip;
	public AudioClip CrashClip;

	void Start () {
		if (PlayerPrefs.GetString ("GameOver") == "TimeUp") {
			UIData._Instance.ShowAd ();
			playCrashSound();
			timeUp.SetActive(true);
		}
		if(PlayerPrefs.GetString("GameOver") == "LevelComplete"){
			UIData._Instance.ShowAd ();

			playCompleteSound();
			// Unlocks the next level only when the highest unlocked level was the one just played.
			// Finishing level 4 with 4 unlocked raises it to 5, while replaying level 2 changes
			// nothing.
			if(PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level"))
				PlayerPrefs.SetInt("UnlockedLevel",PlayerPrefs.GetInt("UnlockedLevel")+1);
			// Levels 3, 6, 9 and so on qualify. RateUs is set to 1 here, so the dialog appears
			// once, even if the player chooses "later".
			if(PlayerPrefs.GetInt("Level")%3==0 && PlayerPrefs.GetInt("RateUs")==0)
			{
				dialog.SetActive (true);
				PlayerPrefs.SetInt("RateUs",1);
			}
			levelComplete.SetActive(true);
		}
	}

	void playCompleteSound(){
		GetComponent<AudioSource> ().PlayOneShot (levelCompleteClip);
	}
	void playCrashSound(){
		GetComponent<AudioSource> ().PlayOneShot (CrashClip);
	}


	public void Restart(){
		UIData._Instance.ShowAd ();

		loading.SetActive (true);
		Application.LoadLevel("GamePlay");
	
	}

	public void mainMenu(){
		UIData._Instance.ShowAd ();

		loading.SetActive (true);
		Application.LoadLevel("Main Menu");
}
	public void Next(){
		UIData._Instance.ShowAd ();
		// Advances only below level 10. At 10 or above, pressing Next shows the ad and does
		// nothing else.
		if (PlayerPrefs.GetInt ("Level") < 10){
			loading.SetActive (true);
			
	 PlayerPrefs.SetInt ("Level", (PlayerPrefs.GetInt ("Level") + 1));
			Application.LoadLevel ("GamePlay");
				}
		}

	public  void rateuslater(){
		
		dialog.SetActive (false);
	}

	public void rateusnow(){
		Application.OpenURL("https://store.example/app/rate");
		PlayerPrefs.SetInt ("RateUs", 1);
		dialog.SetActive (false);

	}

}
