/*
 * Shows an ad, keeps the screen awake, and loads Main Menu after 3.5 seconds.
 */
using UnityEngine;

public class SplashController : MonoBehaviour
{

    void Start()
    {
       UIData._Instance.ShowAd();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Invoke("LoadSplash", 3.5f);

    }

    void LoadSplash()
    {
       
        Application.LoadLevel("Main Menu");
    }
}
