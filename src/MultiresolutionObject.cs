/*
 * Applies the same design-resolution stretch as Multires: Start scales this object's local x scale
 * and x position by (y/x)·(Screen.width/Screen.height). The static MultiScaleX applies only the
 * position part, to any object passed in.
 */
using UnityEngine;

public class MultiresolutionObject : MonoBehaviour
{
    // Width and Height of my design resolution.
    public float x;
    public float y;

    SpriteRenderer render;

    void Start()
    {
        // Start overwrites any Inspector values for x and y with 800 and 480.
        x = 800;
        y = 480;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        render = gameObject.GetComponent<SpriteRenderer>();

        Vector3 renderScreenPosition = Camera.main.WorldToScreenPoint(render.transform.localScale);
        float sourceWidth = Screen.width;
        float sourceHeight = Screen.height;

        float localScaleX = transform.localScale.x;
        float newScaleX = localScaleX * y / x * sourceWidth / sourceHeight;

        transform.localScale = new Vector3(newScaleX, transform.localScale.y, transform.localScale.z);

        float newPositionX = transform.localPosition.x * y / x * sourceWidth / sourceHeight;
        transform.localPosition = new Vector3(newPositionX, transform.localPosition.y, transform.localPosition.z);

    }

    public static void MultiScaleX(GameObject obj)
    {
        // Only the x position changes and scale is left as is; the arithmetic stays in float
        // because it starts from localPosition.x.
        float newPositionX = obj.transform.localPosition.x * 480 / 800 * Screen.width / Screen.height;
        obj.transform.localPosition = new Vector3(newPositionX, obj.transform.localPosition.y, obj.transform.localPosition.z);
    }
}
