// Plays one session from the splash screen as a player would, doing the host's part (taps, the
// walk clip's root motion, the task animation's end event) and printing what happens: the
// scripts' own log, "> " before each tap, "== " before each scene, "   " before what is shown.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const float WalkSpeed = 3;

    static void Main()
    {
        Scenes.Register();
        Console.WriteLine("== Splash");
        Host.LoadScene("Splash");
        Wait(3.6f);

        MainMenu menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
        Tap("Play, with the terms toggle off", menu.PlayButton);
        Wait(0.5f);
        Show("loading panel shown: " + menu.Loading.activeSelf);
        Tap("the terms toggle", () => GameObject.Find("Toggle").GetComponent<Toggle>().isOn = true);
        Tap("Play", menu.PlayButton);
        Wait(0.5f);
        Show("loading panel shown: " + menu.Loading.activeSelf);
        Wait(4);
        Show("level selection shown: " + menu.levelSelectionPanel.activeSelf + ", main menu shown: " + menu.mainMenuPanel.activeSelf);
        Tap("level 2 (index 1), still locked", () => UnityEngine.Object.FindObjectOfType<LevelSelection>().SelectLevel(1));
        Wait(0.5f);
        Tap("level 1 (index 0)", () => UnityEngine.Object.FindObjectOfType<LevelSelection>().SelectLevel(0));
        Wait(0.5f);

        PlayLevel();
        GameOver gameOver = UnityEngine.Object.FindObjectOfType<GameOver>();
        Show("level complete panel: " + gameOver.levelComplete.activeSelf + ", rating dialog: " + gameOver.dialog.activeSelf
            + ", UnlockedLevel " + PlayerPrefs.GetInt("UnlockedLevel"));
        Tap("rate later", gameOver.rateuslater);
        Tap("Next", gameOver.Next);
        Wait(0.5f);

        Hud();
        Show("waiting for the time to run out");
        Wait(30);
        gameOver = UnityEngine.Object.FindObjectOfType<GameOver>();
        Show("time up panel: " + gameOver.timeUp.activeSelf);
        Tap("Main menu", gameOver.mainMenu);
        Wait(0.5f);
    }

    static void PlayLevel()
    {
        Hud();
        PlayerMovement player = UnityEngine.Object.FindObjectOfType<PlayerMovement>();
        Walk(player, Scenes.TablePosition);
        Show("tool buttons shown: " + UnityEngine.Object.FindObjectOfType<Table>().objectUI.activeSelf
            + ", field of view: " + Camera.main.fieldOfView);
        int type = MainMenu.lev.animationType;
        Tap("tool " + (Table.Objects)type, () => UnityEngine.Object.FindObjectOfType<Table>().PickOjects(type));
        Walk(player, Scenes.TaskPosition);
        Animator animator = player.GetComponent<Animator>();
        Show("task animation: OnTask " + animator.GetBool("OnTask") + ", Task " + animator.GetInteger("Task")
            + ", spray playing: " + player.spray.isPlaying + ", oil playing: " + player.oil.isPlaying);
        Tap("(the task animation's end event)", player.GetComponent<PlayerTriggerController>().SettaskZero);
        Wait(0.5f);
    }

    static void Hud()
    {
        HudCameraScript hud = UnityEngine.Object.FindObjectOfType<HudCameraScript>();
        Show("Level " + hud.levelPref + ", time" + hud.timeRemaning.text + ", task: "
            + hud.levelObjective.transform.GetChild(0).GetComponent<Text>().text + ", player at " + hud.playerObject.transform.position);
    }

    // The walk clip's root motion, straight to the point.
    static void Walk(PlayerMovement player, Vector3 to)
    {
        Animator animator = player.GetComponent<Animator>();
        Vector3 way = to - player.transform.position;
        Console.WriteLine("> walk to " + to);
        animator.deltaPosition = way.normalized * (WalkSpeed / 60);
        Host.Run(way.magnitude / WalkSpeed);
        animator.deltaPosition = Vector3.zero;
        Host.Run(0.5f);
    }

    static void Tap(string what, Action tap)
    {
        Console.WriteLine("> tap " + what);
        tap();
    }

    static void Show(string what) { Console.WriteLine("   " + what); }

    static void Wait(float seconds)
    {
        string scene = Host.Scene;
        Host.Run(seconds);
        if (Host.Scene != scene) Console.WriteLine("== " + Host.Scene);
    }
}
