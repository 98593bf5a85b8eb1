/*
 * Keeps one persistent object that connects the game to the Android activity. Awake allows only a
 * single instance and caches the current activity once in a static field. The show, hide and quit
 * methods call static Java methods through that cached object. The class also receives a numeric
 * switch from the Java side and has helpers for a once-per-day check and a percentage roll.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIData : MonoBehaviour {
    public int Switch;

    public static AndroidJavaObject s_jo = null;

    public static UIData _Instance = null; //只声明，这里不能去赋值，因为会在Awake里赋值

    //该脚本的初始化方法
    void Awake()
    {
        if (_Instance == null)
        {//_Instance为空时，表示该对象是第一次创建的时候,也就是第一个场景执行的对象
            DontDestroyOnLoad(this.gameObject);
            //_Instance意为该类的实例化对象，我们给它的赋值为this，意为该类的初始化对象，我们不需要再创建其他的对象了，因为在第一个场景中我们已经创建了该类的初始化对象
            _Instance = this;
        }
        else if (_Instance != this)
        {//表示该对象不是第一个场景的对象，而是后面场景自己初始化的对象
            Destroy(this.gameObject);//销毁该后来产生的对象
        }

        // This also runs on a duplicate that is being destroyed, but s_jo is fetched only while it
        // is still null.
        AndroidSingle();
        print("awake");
    }//该代码块的判断语句保证该对象只会出现一次，如日夜转换中会出现激活两次对象的情况
    public void AndroidSingle()
    {
        if (s_jo == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            s_jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            if (s_jo == null)
            {
                Debug.LogError("get static object fail***");
                return;
            }
            Debug.Log("jni init finish");
        }
    }
    //show android
    //显示
    public void ShowAd()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("showAdInGame");
        Debug.Log("显示广告0");
    }

    public void ShowAdXX()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("showVideoInGame");
        Debug.Log("显示广告1");
    }

    public void ShowAdZS()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("exitGame", "2");
        Debug.Log("显示广告2");
    }
    //显示banner
    public void ShowAdBN()
    {
        Debug.Log("开始调用安卓");
        if (s_jo != null)
        {
            s_jo.CallStatic("showBannerInGame");
        }
        Debug.Log("显示广告3");
    }

    //隐藏banner
    public void hideAdBN()
    {
        Debug.Log("开始调用安卓");
        if (s_jo != null)
        {
            s_jo.CallStatic("hideBannerInGame");
        }
        Debug.Log("显示广告4");
    }

    //接受安卓侧信号
    public void SwitchPay(string b)
    {

        // int.Parse throws on text that is not an integer, and Switch then keeps its old value.
        Switch = int.Parse(b);
        Debug.Log("==========java调用Unity+++++++++==call set ad switchUnity" + b);
    }

    public void UnityStar()
    {
        s_jo.CallStatic("JavaStar");
        Debug.Log("==========调用java+++++++++==JavaStar");
    }

    /// <summary>
    /// 是否是新的一天
    /// </summary>
    /// <returns></returns>
    public static bool isNewDay()
    {
        // Each new date is appended to AllDay after a '/', and Contains matches substrings. For
        // example, with AllDay empty, the first call today stores '/' plus today's date and
        // returns true, and every later call today returns false.
        if (!PlayerPrefs.GetString("AllDay").Contains(DateTime.Now.ToLongDateString()))
        {
            string dayStr = PlayerPrefs.GetString("AllDay");
            PlayerPrefs.SetString("AllDay", dayStr + '/' + DateTime.Now.ToLongDateString());
            return true;
        }
        return false;
    }

    public void QuitGame()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("QuitGame");
        Debug.Log("退出游戏");
    }

    void Update()
    {
    }
    /// <summary>
    /// 概率id
    /// </summary>
    /// <param name="id">概率（百分）</param>
    /// <returns></returns>
    public bool Probability(int id)
    {
        // With int bounds, Range excludes the maximum, so s runs from 1 to 100. An id of 30
        // returns true for 30 of those 100 values, an id of 0 never does, and an id of 100 always
        // does.
        int s = UnityEngine.Random.Range(1, 101);
        if (s <= id)
        {
            return true;
        }
        return false;
    }
    public void success()
    {
        print("视频成功");
    }
}
