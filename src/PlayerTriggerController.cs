/*
 * Start loads the current level's data into the shared MainMenu.lev, chosen by the saved Level
 * index. Entering a Task trigger while the player's hasObject equals that level's animation type
 * hides the trigger and starts the matching animator task. It also restarts the spray effect for
 * type 3 or the oil effect for type 2. SettaskZero clears the task, saves LevelComplete under
 * GameOver and loads the Game Over scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PlayerTriggerController : MonoBehaviour
{
    PlayerMovement player;
    Animator playerAnimator;
    void Awake()
    {
        player = FindObjectOfType<PlayerMovement>();

    }
    void Start()
    {
        playerAnimator = GetComponent<Animator>();
        MainMenu.lev.SetupData(MainMenu.Instance.levels[PlayerPrefs.GetInt("Level")]);
        Debug.Log("animation Type" + MainMenu.lev.animationType);

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Task") && player.hasObject == MainMenu.lev.animationType)
        {
            other.gameObject.SetActive(false);
            playerAnimator.SetBool("OnTask", true);
            playerAnimator.SetInteger("Task", MainMenu.lev.animationType);
            switch (MainMenu.lev.animationType)
            {
                case 3:
                    // Stopping before playing restarts the effect from its beginning.
                    player.spray.Stop();
                    player.spray.Play();
                    break;
                    
            }
            switch (MainMenu.lev.animationType)
            {
                case 2:
                
                    player.oil.Stop();
                    player.oil.Play();
                    break;
            }
        }

    }
    public void SettaskZero()
    {
        playerAnimator.SetInteger("Task", 0);
        PlayerPrefs.SetString("GameOver","LevelComplete");
        SceneManager.LoadScene("Game Over");
    }
}
