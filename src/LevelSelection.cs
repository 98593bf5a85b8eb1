using UnityEngine;

/// <summary>
/// A level button's click calls SelectLevel with the level's index, 0 for the first.
/// </summary>
public class LevelSelection : MonoBehaviour
{
    public GameObject Loading;

    public void SelectLevel(int level)
    {
        // GameOver raises UnlockedLevel as levels are finished; the levels above it stay locked.
        if (level > PlayerPrefs.GetInt("UnlockedLevel"))
        {
            return;
        }
        Loading.SetActive(true);
        PlayerPrefs.SetInt("Level", level);
        Application.LoadLevel("GamePlay");
    }
}
