/*
 * Runs the gameplay HUD for the level index stored in the "Level" preference. That index selects
 * parallel entries in Levels (player start position), leveltask (objective text) and levelTime
 * (time limit). Each frame, gameCalculation counts the time down unless paused. At zero it stores
 * "TimeUp" for the Game Over scene and loads it. Pausing sets the time scale to 0. Resume, restart
 * and menu set it back to 1.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HudCameraScript : MonoBehaviour
{


    public GameObject pauseMenu;
    [HideInInspector]
    public bool isPause;
    [HideInInspector]
    public bool gameOver;
    [HideInInspector]
    public float mytime;
    public GameObject playerObject;
    public Text timeRemaning;
    public AudioClip click;
    public GameObject Loading;
    public int levelPref;
    public GameObject levelObjective;
    public Transform carSpawnPoint;
    public GameObject[] car;
    public List<GameObject> Levels = new List<GameObject>();
    public List<string> leveltask = new List<string>();
    public List<float> levelTime = new List<float>();

    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
        UIData._Instance.ShowAd();
        levelPref = PlayerPrefs.GetInt("Level");
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Initialization();

    }

    void Initialization()
    {

        // levelPref must be a valid index into Levels, leveltask and levelTime. Level 0 uses the
        // first entry of each.
        mytime = levelTime[levelPref];
        int random = Random.Range(0, car.Length);

        // The cast truncates, so 12.7 seconds displays as " 12 Sec".
        timeRemaning.text = " " + (int)mytime + " Sec";
        playerObject.transform.position = Levels[levelPref].transform.position;
        levelObjective.transform.GetChild(0).GetComponent<Text>().text = leveltask[levelPref];
    }

    void Update()
    {
        gameCalculation();
        timeRemaning.text = " " + (int)mytime + " Sec";
    }
    public void PauseButton()
    {
        UIData._Instance.ShowAd();
        playClickSound();
        pauseFunction();
    }
   
    void playClickSound() {
        GetComponent<AudioSource>().PlayOneShot(click);
        
    }

    public void gameCalculation()
    {
        if (!isPause)
        {
            // While paused, timeScale is 0, so deltaTime would also be 0. The isPause check skips
            // the countdown explicitly anyway.
            mytime -= Time.deltaTime;
            if (mytime <= 0)
            {
				PlayerPrefs.SetString("GameOver","TimeUp");
                Application.LoadLevel("Game Over");

            }

        }
    }

    public void restart()
    {
        UIData._Instance.ShowAd();
        playClickSound();
        // timeScale is global and survives scene loads, so it is reset here in case restart is
        // pressed from the pause menu.
        Time.timeScale = 1;
        Loading.SetActive(true);
        Application.LoadLevel("GamePlay");

    }

    public void pauseFunction()
    {
        UIData._Instance.ShowAd();
        isPause = true;
        Time.timeScale = 0;
        pauseMenu.SetActive(true);
    }
    public void Menu()
    {
        UIData._Instance.ShowAd();
        playClickSound();
        // Reset for the same reason as restart, so the main menu does not open frozen.
        Time.timeScale = 1;
        Application.LoadLevel("Main Menu");

    }

    public void resumeFunction()
    {
        UIData._Instance.ShowAd();
        isPause = false;
        pauseMenu.SetActive(false);
        Time.timeScale = 1;
    }

}
