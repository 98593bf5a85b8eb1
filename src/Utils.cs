/*
 * Converts coordinates from an 800 by 480 design layout to screen pixels; for example, getX(400)
 * on a 1920-wide screen gives 960.
 */
using UnityEngine;

public class Utils
{

    public static float getX(float valX)
    {
        float percentageVal = (valX / 800) * 100;
        float valInScreenWidth = (percentageVal / 100) * Screen.width;
        return valInScreenWidth;
    }
    public static float getY(float valY)
    {
        float percentageVal = (valY / 480) * 100;
        float valInScreenHeight = (percentageVal / 100) * Screen.height;
        return valInScreenHeight;
    }

    /// <summary>
    /// In Unity, Escape also reports the Android back button.
    /// </summary>
    public bool isBackKeyPressed()
    {
        return Input.GetKeyDown(KeyCode.Escape);
    }
}
