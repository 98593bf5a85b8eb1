/*
 * On hitting anything tagged Environment, saves Crash under GameOver and loads the Game Over
 * scene.
 */
using UnityEngine;

public class Trig : MonoBehaviour {

    void OnCollisionEnter (Collision collision)
    {
        if (collision.gameObject.tag == "Environment")
        {
            print("Ho gya");
            PlayerPrefs.SetString("GameOver", "Crash");
            Application.LoadLevel("Game Over");
        }
    }
}
