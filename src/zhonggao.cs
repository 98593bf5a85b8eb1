/*
 * Deactivates its GameObject three seconds after the component starts.
 */
using UnityEngine; using UnityEngine.UI; using System.Collections;
/// <summary>
/// Invoke finds hide by name, so renaming hide breaks the timer.
/// </summary>
public class zhonggao : MonoBehaviour { void Start() { Invoke("hide",3f); } void hide(){ gameObject.SetActive(false);} void Update(){} }
