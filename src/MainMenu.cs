/*
 * Runs the main menu as a static singleton. It restores a Toggle's state from the "Toggle"
 * preference and opens the exit dialog on Escape. When Play is pressed with the toggle on, it
 * shows the loading panel, waits four seconds, then swaps the menu objects for the level-selection
 * objects.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    Camera mainCamera;
    public GameObject exitDialog;
    public AudioClip click;
    public GameObject Loading;
    public GameObject mainMenuPanel;
    public GameObject mainMenuScript;
    public GameObject levelSelectionScript;
    public GameObject levelSelectionPanel;
    public LevelInfo[] levels;
    public static LevelInfo lev;

    public static MainMenu Instance
    {
        get { return _instance; }
    }
    private static MainMenu _instance;
    void Awake()
    {
        print("开始");
        UIData._Instance.ShowAd();
        // Instance returns whichever menu ran Awake most recently.
        _instance = this;
        lev = new LevelInfo();

        mainCamera = Camera.main;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Any stored value other than 1, including the default 0 when the key is unset, leaves the
        // toggle off.
        if (PlayerPrefs.GetInt("Toggle", 0) != 1)
        {
            GameObject.Find("Toggle").GetComponent<Toggle>().isOn = false;
        }
        else
        {
            GameObject.Find("Toggle").GetComponent<Toggle>().isOn = true;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held, so the dialog is re-activated repeatedly,
        // which has no further effect.
        if (Input.GetKey(KeyCode.Escape))
        {

           exitDialog.SetActive(true);

        }
    }

    void playClickSound()
    {
        
        GetComponent<AudioSource>().PlayOneShot(click);
    }

    public void Exit()
    {
        exitDialog.SetActive(true);
    }

    public void ExitDialogYesButton()
    {
        playClickSound();
        Application.Quit();
    }

    public void ExitDialogNoButton()
    {
        playClickSound();
        exitDialog.SetActive(false);
    }

    public void PlayButton()
    {
        // Play does nothing while the toggle is off. Saving 1 makes the toggle start on at the
        // next launch.
        if (GameObject.Find("Toggle").GetComponent<Toggle>().isOn == true)
        {
            UIData._Instance.ShowAd();
            playClickSound();
            Loading.SetActive(true);
            StartCoroutine(wait());
            
            PlayerPrefs.SetInt("Toggle", 1);
        }
    }
    IEnumerator wait()
    
    {
        // WaitForSeconds uses scaled time, so this delay would stall if timeScale were 0.
        yield return new WaitForSeconds(4f);
        levelSelectionScript.SetActive(true);
        levelSelectionPanel.SetActive(true);
        mainMenuScript.SetActive(false);
        mainMenuPanel.SetActive(false);
        Loading.SetActive(false);
        StopCoroutine("wait");
    }
}
