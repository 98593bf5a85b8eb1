using UnityEngine;

public class NextPosition : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("Trigger Entered");
        // The object disables itself so each checkpoint counts once. The counter persists in
        // PlayerPrefs across scenes, and a missing key starts at 0.
        gameObject.SetActive(false);
        PlayerPrefs.SetInt("NextTarget", PlayerPrefs.GetInt("NextTarget") + 1);
    }
}
