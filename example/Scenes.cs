/*
 * Builds each level's objects in memory and points the controller's fields at them, so the scripts
 * find what a scene would hold. Game builds the level in play and GameOver builds the results
 * screen, and the host then runs frames. Both first call Sound, which reuses a SoundController
 * kept through a level load or else makes one, so the results screen can inherit the level's
 * music.
 */
using UnityEngine;

// Builds each level's objects in code, as its scene would hold them (scenes are not written).
public static class Scenes
{
    /// <summary>
    /// AddComponent runs Awake at once, before the fields below are set. So the controller can rely
    /// on them only from Start, which runs at the first Engine.RunFrame.
    /// </summary>
    public static GameController Game()
    {
        new GameObject("RadarCameraMasked");
        new GameObject("EnemiesCountLabel").AddComponent<UILabel>();
        // Starts at 250, and Program's loss path takes 50 off it each second.
        new GameObject("PlayerHealthBar").AddComponent<UISprite>().width = 250;
        Sound();
        new GameObject("GUI").AddComponent<GUI_Controller>();
        var controller = new GameObject("GameController").AddComponent<GameController>();
        controller.player = new GameObject("Player");
        // Eleven markers, PlayerPosition0 to PlayerPosition10, at x 0 to 100.
        controller.playerPosition = Place("PlayerPosition", 11, 0);
        // Soldiers stand at z 50 and tanks at z 100, so no two markers of different kinds share a
        // position.
        controller.enemyPackToInstantiate01 = Place("Soldier", 4, 50);
        controller.enemyPackToInstantiate02 = Place("Tank", 5, 100);
        return controller;
    }

    public static GameOverController GameOver()
    {
        Sound();
        // Each of the six results objects starts hidden, so any that is active after the first
        // frame was shown by the screen.
        var screen = new GameObject("GameOverController").AddComponent<GameOverController>();
        screen.missionCompleteLabel = Hidden("MissionCompleteLabel");
        screen.missionFailedLabel = Hidden("MissionFailedLabel");
        screen.nextButton = Hidden("NextButton");
        screen.highScoreLabe = Hidden("HighScoreLabel");
        screen.acheivmentScore = Hidden("AcheivmentScore");
        screen.acheivmentLevel = Hidden("AcheivmentLevel");
        screen.scoreValue = new GameObject("ScoreValue").AddComponent<UILabel>();
        screen.acheivmentScoreLabel = new GameObject("AcheivmentScoreLabel").AddComponent<UILabel>();
        screen.acheivmentLevelLabel = new GameObject("AcheivmentLevelLabel").AddComponent<UILabel>();
        return screen;
    }

    // The SoundController is kept from an earlier level when there is one.
    static void Sound()
    {
        // Find only sees active objects still in the scene. A SoundController kept by
        // DontDestroyOnLoad is reused with whatever clip it has now.
        if (GameObject.Find("SoundController") != null) return;
        var obj = new GameObject("SoundController");
        var sound = obj.AddComponent<SoundController>();
        sound.audioSource = obj.AddComponent<AudioSource>();
        // The game music is loaded first, and the tests see the screen switch it to MenusMusic.
        sound.audioSource.clip = new AudioClip { name = "GamePlayMusic" };
        sound.menusBGClip = new AudioClip { name = "MenusMusic" };
        sound.buttonsClip = new AudioClip { name = "ButtonClick" };
    }

    // Objects named name0, name1, ... at distinct positions along x.
    static GameObject[] Place(string name, int count, float z)
    {
        var objects = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            objects[i] = new GameObject(name + i);
            // Places them at (0, 0, z), (10, 0, z) and so on; a count of 0 gives an empty array.
            objects[i].transform.position = new Vector3(10 * i, 0, z);
        }
        return objects;
    }

    static GameObject Hidden(string name)
    {
        var obj = new GameObject(name);
        // Inactive, so Find misses it and RunFrame skips its behaviours until the screen shows it.
        obj.SetActive(false);
        return obj;
    }
}
