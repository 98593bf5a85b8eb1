/*
 * Each fixed step scales every button by its horizontal world distance from the center marker.
 * Near the center a button eases toward the full width by Height size, a band on either side eases
 * toward a size 0.5 smaller, and the rest snap to a small fixed scale. Start measures the spacing
 * between the first two buttons, so at least two buttons are required.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectSnap : MonoBehaviour {
	public RectTransform panel;
	public Button[] btn;

	public RectTransform center;

	public float width;
	public float Height;


	private Vector2 oldSize, userSize;

	private float[] distance;
	private bool dragging = false;
	private int buttonDistance;
	private int numberOfButon;

	public float speed;

	// Use this for initialization
	void Start () {
		int btnlength = btn.Length;
		distance = new float[btnlength];


		//get distance between buttons
		buttonDistance = (int)Mathf.Abs (btn[1].GetComponent<RectTransform>().anchoredPosition.x - btn[0].GetComponent<RectTransform>().anchoredPosition.x);

	}


	void FixedUpdate(){

		for (int i = 0; i < btn.Length; i++) {

            // Saving old size
            oldSize = btn[i].transform.localScale;
			// adding Bouns to the scalling
			userSize = new Vector2 (width,Height);

			// initial new size
			Vector2 newSize = new Vector2 (-1, -1);


			// A positive distance means the button sits left of center; exactly 1.5 matches no
			// band and falls into the last branch.
			distance [i] = (center.transform.position.x - btn [i].transform.position.x);
			if (distance[i] >= -0.5 && distance[i] < 1.5) {
				userSize = new Vector2 (width,Height);
                // Assigning a Vector2 to localScale sets z to 0, and inside FixedUpdate
                // Time.deltaTime is the fixed step.
                btn[i].transform.localScale = Vector2.Lerp (oldSize, userSize, Time.deltaTime * speed);

            }
            else
            {
                if (distance[i] > -2.5 && distance[i] < 1.5)
                {
                    userSize = new Vector2(width - 0.5f, Height - 0.5f);
                    btn[i].transform.localScale = Vector2.Lerp(oldSize, userSize, Time.deltaTime * speed);

                }
                else
                {
                    if (distance[i] > 1.5 && distance[i] < 2.5)
                    {
                        userSize = new Vector2(width - 0.5f, Height - 0.5f);
                        btn[i].transform.localScale = Vector2.Lerp(oldSize, userSize, Time.deltaTime * speed);

                    }
                    else
                    {
                        // This starts from userSize every step, so the result does not accumulate.
                        // With a 0.02 step, t is 0.3, and width 1 gives 0.7 × 1 − 0.3 = 0.4.
                        btn[i].transform.localScale = Vector2.Lerp(userSize, newSize, Time.deltaTime * 15);

                    }
                }
            }
          
		}

	}

	void scaleUp(int index){

		// Integer division makes i/3 zero for 2 and 1 for 3 to 5; only the last iteration's value
		// stays.
		for (int i = 2; i < btn.Length; i++) {
			btn[index].transform.localScale = new Vector2(i/3,i/3) * Time.deltaTime*2;
		}

	}

}
