/*
 * Start fixes the 800 by 480 design size and forces landscape orientation. It then stretches this
 * object's local x scale and x position by (480/800) times the screen's width-to-height ratio, so
 * a layout made for 800x480 widens on wider screens.
 */
using UnityEngine;

public class Multires : MonoBehaviour
{

    float x;
    float y;

    SpriteRenderer render;

    void Start()
    {
        x = 800;
        y = 480;

        float sourceWidth = Screen.width;
        float sourceHeight = Screen.height;

        Screen.orientation = ScreenOrientation.LandscapeLeft;

        render = gameObject.GetComponent<SpriteRenderer>();

        Vector3 renderScreenPosition = Camera.main.WorldToScreenPoint(render.transform.localScale);

        float localScaleX = transform.localScale.x;

        // On a 1920x1080 screen the factor is 0.6 × 1.778 ≈ 1.067; on 800x480 it is exactly 1.
        float newScaleX = localScaleX * y / x * sourceWidth / sourceHeight;

        transform.localScale = new Vector3(newScaleX, transform.localScale.y, transform.localScale.z);

        float localPositionX = transform.localPosition.x * y / x * sourceWidth / sourceHeight;
        transform.localPosition = new Vector3(localPositionX, transform.localPosition.y, transform.localPosition.z);
    }
}
