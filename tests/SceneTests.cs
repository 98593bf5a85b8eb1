/*
 * Drives the game's registered scenes the way a player reaches them. Each check starts from the
 * host that HostTest resets, loads a scene, advances simulated time with Host.Run or Host.Frame,
 * and then reads Host.Scene, PlayerPrefs, which panels are active and the lines in Host.Log. A
 * timed switch is checked with two runs, one just short of the deadline and one just past it.
 * Scene loads that a script asks for are read only after one more Host.Frame. PlayerPrefs written
 * before a load set the state the scene picks up.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game through the example's scenes, as a player reaches them.
public class SceneTests : HostTest
{
    [Fact]
    public void SplashRequestsAnAdAndOpensTheMainMenuAfterThreeAndAHalfSeconds()
    {
        Host.LoadScene("Splash");
        UIData data = UIData._Instance;
        // Running 3.4 s and then 0.2 s more brackets the switch at 3.5 s. The ad request is
        // already logged before the switch.
        Host.Run(3.4f);
        Assert.Equal("Splash", Host.Scene);
        Assert.Contains("Android showAdInGame()", Android());
        Host.Run(0.2f);
        Assert.Equal("Main Menu", Host.Scene);
        // The UIData taken during the splash is still alive and still the instance after Main Menu
        // loads, so it outlives the scene change.
        Assert.True(data);
        Assert.Same(data, UIData._Instance);
    }

    [Fact]
    public void PlayGoesOnOnlyWithTheTermsAcceptedAndOpensTheLevelSelection()
    {
        // Saving Toggle as 1 beforehand makes the toggle start on.
        PlayerPrefs.SetInt("Toggle", 1);
        Host.LoadScene("Main Menu");
        Toggle toggle = GameObject.Find("Toggle").GetComponent<Toggle>();
        Assert.True(toggle.isOn);
        MainMenu menu = MainMenu.Instance;
        // With the toggle off and 0 saved, Play has no visible effect even after 5 s.
        toggle.isOn = false;
        PlayerPrefs.SetInt("Toggle", 0);
        menu.PlayButton();
        Host.Run(5);
        Assert.False(menu.Loading.activeSelf);
        Assert.True(menu.mainMenuPanel.activeSelf);

        toggle.isOn = true;
        menu.PlayButton();
        // At 3.9 s Loading is up and the level panel is not yet shown. By 4.1 s the panel and its
        // script are active, and the main menu parts and Loading are off.
        Host.Run(3.9f);
        Assert.True(menu.Loading.activeSelf);
        Assert.False(menu.levelSelectionPanel.activeSelf);
        Host.Run(0.2f);
        Assert.True(menu.levelSelectionPanel.activeSelf && menu.levelSelectionScript.activeSelf);
        Assert.False(menu.mainMenuPanel.activeSelf || menu.mainMenuScript.activeSelf || menu.Loading.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Toggle"));
    }

    [Fact]
    public void ExitAndEscapeAskBeforeQuitting()
    {
        Host.LoadScene("Main Menu");
        MainMenu menu = MainMenu.Instance;
        menu.Exit();
        Assert.True(menu.exitDialog.activeSelf);
        menu.ExitDialogNoButton();
        Assert.False(menu.exitDialog.activeSelf);
        // Holding Escape through a 0.1 s run opens the same dialog as Exit. Nothing quits until
        // the Yes button.
        Host.SetKey(KeyCode.Escape, true);
        Host.Run(0.1f);
        Assert.True(menu.exitDialog.activeSelf);
        Assert.False(Host.HasQuit);
        menu.ExitDialogYesButton();
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void OnlyUnlockedLevelsCanBeChosen()
    {
        // Only levels up to 2 are unlocked, so choosing 3 loads nothing and shows no Loading.
        PlayerPrefs.SetInt("UnlockedLevel", 2);
        Host.LoadScene("Main Menu");
        MainMenu.Instance.levelSelectionScript.SetActive(true);
        LevelSelection selection = Find<LevelSelection>();
        selection.SelectLevel(3);
        Host.Frame();
        Assert.Equal("Main Menu", Host.Scene);
        Assert.False(selection.Loading.activeSelf);

        // Level 2 shows Loading at once, loads GamePlay on the next frame and saves 2 as Level.
        selection.SelectLevel(2);
        Assert.True(selection.Loading.activeSelf);
        Host.Frame();
        Assert.Equal("GamePlay", Host.Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void LevelCarouselGrowsTheCenteredButtonAndShrinksTheOthers()
    {
        Host.LoadScene("Main Menu");
        MainMenu.Instance.levelSelectionPanel.SetActive(true);
        ScrollRectSnap snap = Find<ScrollRectSnap>();
        // With width and Height set to 2, after 3 s the first button has grown to 2, the next to
        // 1.5, and the third stays below 1.5.
        snap.width = snap.Height = 2;
        Host.Run(3);
        Near(new Vector3(2, 2, 0), snap.btn[0].transform.localScale);
        Near(new Vector3(1.5f, 1.5f, 0), snap.btn[1].transform.localScale);
        Assert.True(snap.btn[2].transform.localScale.x < 1.5f);
    }

    [Fact]
    public void HudSetsUpTheLevelAndItsCountdownEndsInTimeUp()
    {
        // Level 2 starts with 27 seconds on the clock and the player at its spawn point. Its
        // objective text is the Scenes.Tasks entry for its animation type.
        Play(2);
        HudCameraScript hud = Find<HudCameraScript>();
        Assert.Equal(" 27 Sec", hud.timeRemaning.text);
        Near(Scenes.SpawnPoint(2), hud.playerObject.transform.position);
        Assert.Equal(Scenes.Tasks[Scenes.AnimationType(2)], hud.levelObjective.transform.GetChild(0).GetComponent<Text>().text);
        // At 27.9 s GamePlay is still up. At 28.1 s TimeUp is saved and Game Over is loaded.
        Host.Run(27.9f);
        Assert.Equal("GamePlay", Host.Scene);
        Host.Run(0.2f);
        Assert.Equal("Game Over", Host.Scene);
        Assert.Equal("TimeUp", PlayerPrefs.GetString("GameOver"));
    }

    [Fact]
    public void PauseStopsTheClockAndRestartOrMenuLeaveTheLevel()
    {
        Play(0);
        HudCameraScript hud = Find<HudCameraScript>();
        // While paused, Time.timeScale is 0 and a 1 s run leaves mytime unchanged.
        hud.PauseButton();
        float time = hud.mytime;
        Host.Run(1);
        Assert.Equal(time, hud.mytime);
        Assert.Equal(0, Time.timeScale);
        Assert.True(hud.pauseMenu.activeSelf);

        // After resuming, 1 s lowers mytime by 1, to two decimals.
        hud.resumeFunction();
        Host.Run(1);
        Assert.Equal(time - 1, hud.mytime, 2);
        Assert.False(hud.pauseMenu.activeSelf);

        // Restarting from the pause menu must set timeScale back to 1. The reload creates a new
        // HudCameraScript.
        hud.pauseFunction();
        hud.restart();
        Host.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(hud, Find<HudCameraScript>());
        Assert.Equal("GamePlay", Host.Scene);

        Find<HudCameraScript>().Menu();
        Host.Frame();
        Assert.Equal("Main Menu", Host.Scene);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void TaskStartsOnlyWithTheLevelsToolAndItsEndCompletesTheLevel(int level)
    {
        Play(level);
        int type = Scenes.AnimationType(level);
        PlayerMovement player = Find<PlayerMovement>();
        Animator animator = player.GetComponent<Animator>();
        GameObject task = GameObject.FindGameObjectWithTag("Task");
        // Holding the tool one below the level's type and walking onto the task leaves the task
        // waiting, with OnTask false.
        Find<Table>().PickOjects(type - 1);
        player.transform.position = Scenes.TaskPosition;
        Host.Run(0.1f);
        Assert.True(task.activeSelf);
        Assert.False(animator.GetBool("OnTask"));

        // Stepping back to the spawn point ends the overlap. Returning with the right tool then
        // gives a fresh OnTriggerEnter.
        player.transform.position = Scenes.SpawnPoint(level);
        Host.Run(0.1f);
        Find<Table>().PickOjects(type);
        player.transform.position = Scenes.TaskPosition;
        Host.Run(0.1f);
        Assert.False(task.activeSelf);
        Assert.True(animator.GetBool("OnTask"));
        Assert.Equal(type, animator.GetInteger("Task"));
        // Only type 3 plays the spray and only type 2 plays the oil.
        Assert.Equal(type == 3, player.spray.isPlaying);
        Assert.Equal(type == 2, player.oil.isPlaying);

        // SettaskZero finishes the task. One frame later LevelComplete is saved and Game Over is
        // up.
        player.GetComponent<PlayerTriggerController>().SettaskZero();
        Host.Frame();
        Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
        Assert.Equal("Game Over", Host.Scene);
    }

    /// <summary>
    /// Saves the outcome the Game Over scene reads, loads that scene, and runs one frame before
    /// returning its GameOver.
    /// </summary>
    static GameOver EndWith(string outcome)
    {
        PlayerPrefs.SetString("GameOver", outcome);
        Host.LoadScene("Game Over");
        Host.Frame();
        return Find<GameOver>();
    }

    [Fact]
    public void TimeUpShowsItsPanelWithTheCrashSound()
    {
        GameOver gameOver = EndWith("TimeUp");
        Assert.True(gameOver.timeUp.activeSelf);
        Assert.False(gameOver.levelComplete.activeSelf);
        Assert.Contains("PlayOneShot Crash", Host.Log);
    }

    /// <summary>
    /// Finishing level 3 with 3 unlocked raises UnlockedLevel to 4 and shows the rating dialog.
    /// Finishing level 2 with 4 unlocked keeps 4 and shows no dialog.
    /// </summary>
    [Theory]
    [InlineData(3, 3, 4, true)]
    [InlineData(2, 4, 4, false)]
    public void LevelCompleteUnlocksTheNextLevelOnlyFromTheHighest(int level, int unlocked, int unlockedAfter, bool rating)
    {
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("UnlockedLevel", unlocked);
        GameOver gameOver = EndWith("LevelComplete");
        Assert.True(gameOver.levelComplete.activeSelf);
        Assert.Contains("PlayOneShot Level Complete", Host.Log);
        Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(rating, gameOver.dialog.activeSelf);
    }

    [Fact]
    public void RatingIsAskedOnceAndRateNowOpensTheStore()
    {
        GameOver gameOver = EndWith("LevelComplete");
        Assert.True(gameOver.dialog.activeSelf);
        // Later hides the dialog, and the next completion does not show it again.
        gameOver.rateuslater();
        Assert.False(gameOver.dialog.activeSelf);
        Assert.False(EndWith("LevelComplete").dialog.activeSelf);

        // RateUs goes back to 0 for a second round. Rate now then logs the store link and hides
        // the dialog, and the dialog stays hidden afterwards.
        PlayerPrefs.SetInt("RateUs", 0);
        gameOver = EndWith("LevelComplete");
        gameOver.rateusnow();
        Assert.Contains("OpenURL https://store.example/app/rate", Host.Log);
        Assert.False(gameOver.dialog.activeSelf);
        Assert.False(EndWith("LevelComplete").dialog.activeSelf);
    }

    [Fact]
    public void NextMovesOnOnlyBelowLevelTenAndRestartAndMainMenuLoadTheirScenes()
    {
        // At level 10, Next leaves Game Over in place. At level 9 it loads GamePlay and saves
        // Level as 10.
        PlayerPrefs.SetInt("Level", 10);
        EndWith("LevelComplete").Next();
        Host.Frame();
        Assert.Equal("Game Over", Host.Scene);
        PlayerPrefs.SetInt("Level", 9);
        Find<GameOver>().Next();
        Host.Frame();
        Assert.Equal("GamePlay", Host.Scene);
        Assert.Equal(10, PlayerPrefs.GetInt("Level"));

        // Restart and main menu from a TimeUp ending each load their scene on the next frame.
        EndWith("TimeUp").Restart();
        Host.Frame();
        Assert.Equal("GamePlay", Host.Scene);
        EndWith("TimeUp").mainMenu();
        Host.Frame();
        Assert.Equal("Main Menu", Host.Scene);
    }
}
