// Does Unity's part: plays the Game level, then its results screen, and prints what the screen shows.
// dotnet run --project example -- [key=value ...] win|lose restart|next|menu
using System;
using System.Linq;
using UnityEngine;

// Arguments holding '=' are preferences and the rest are the two words. For example,
// currentLevel=3 win next sets currentLevel to 3 and leaves {"win", "next"}.
string[] words = args.Where(a => !a.Contains('=')).ToArray();
// Splitting at the first '=' only means "a=b=1" gives the value "b=1", which fails to parse and
// prints usage.
foreach (var pair in args.Where(a => a.Contains('=')).Select(a => a.Split('=', 2)))
{
    if (!int.TryParse(pair[1], out int value)) return Usage();
    PlayerPrefs.SetInt(pair[0], value);
}
// && binds tighter than ||, so this reads: wrong count, or first word neither win nor lose, or
// second word not a button.
if (words.Length != 2 || words[0] != "win" && words[0] != "lose" || !new[] { "restart", "next", "menu" }.Contains(words[1]))
    return Usage();

// The level in play, at 30 frames a second; once a second the enemies play their part.
Scenes.Game();
string shown = null;
// Counting from 1 makes frame/30 the seconds elapsed, so frame 45 prints "  1.5".
for (int frame = 1; ; frame++)
{
    // 30 × 600 = 18000 frames, or ten minutes at 30 frames a second.
    if (frame > 30 * 600)
    {
        Console.Error.WriteLine("the level did not end in 10 minutes of game time");
        return 1;
    }
    Engine.RunFrame(1 / 30f);
    // GUI_Controller.Update loads GameOver mid-frame, which removes the level's objects, and the
    // Find calls below would then return null.
    if (Application.loadedLevelName == "GameOver") break;
    // For a win, each second the first clone in scene order is destroyed and counted. When that
    // leaves none, the wave index is set to 13, which the tests show starts the next wave.
    if (frame % 30 == 0 && words[0] == "win")
    {
        var clones = Clones();
        if (clones.Count > 0)
        {
            GameObject.Destroy(clones[0]);
            GameController.enemyDeathCounter++;
            GameController.updateEnemiesCount();
        }
        if (clones.Count <= 1) GameController.waveIndexCounter = 13;
    }
    // 250 falls by 50 a second to 0 after five seconds, and the tests treat a width of 2 as
    // defeat.
    if (frame % 30 == 0 && words[0] == "lose" && GameController.playerHealthBarWidth > 2)
    {
        GameController.playerHealthBarWidth -= 50;
        GameController.updatePlayerHealthBar();
    }
    // Spawned counts live clones plus destroyed ones.
    var now = $"enemies {GameObject.Find("EnemiesCountLabel").GetComponent<UILabel>().text}" +
        $", health bar {GameObject.Find("PlayerHealthBar").GetComponent<UISprite>().width}" +
        $", spawned {Clones().Count + GameController.enemyDeathCounter}" +
        $", player at {GameObject.Find("Player").transform.position}" +
        (GameObject.Find("PlayerPosition0") == null ? ", markers gone" : "");
    // Printed only when the status changes; the assignment inside the string records it.
    if (now != shown) Console.WriteLine($"{frame / 30f,5:0.0} s  {shown = now}");
}

// The results screen.
var screen = Scenes.GameOver();
// One frame so the screen's Start runs.
Engine.RunFrame(1 / 30f);
var shownObjects = new[] { screen.missionCompleteLabel, screen.missionFailedLabel, screen.nextButton, screen.highScoreLabe, screen.acheivmentScore, screen.acheivmentLevel };
Console.WriteLine("GameOver shows: " + string.Join(", ", shownObjects.Where(o => o.activeSelf).Select(o => o.name)));
Console.WriteLine($"score {screen.scoreValue.text}, score achievement {screen.acheivmentScoreLabel.text}, level achievement {screen.acheivmentLevelLabel.text}");
var sound = GameObject.Find("SoundController").GetComponent<AudioSource>();
Console.WriteLine($"music: {sound.clip.name}, playing {sound.isPlaying}");
// Finds the first of stages 01 to 05 flagged as the one played. If none is flagged, stage is null
// and the key is just "unloackedLevelsStage".
var stage = Enumerable.Range(1, 5).Select(i => $"0{i}").FirstOrDefault(s => PlayerPrefs.GetInt("isFromStage" + s) == 1);
foreach (var key in new[] { "currentLevel", "unloackedLevelsStage" + stage, "HighScore", "AcheivedScoreCounter", "AcheivedLevelCounter" })
    Console.WriteLine($"{key} = {PlayerPrefs.GetInt(key)}");

// The button pressed.
if (words[1] == "restart") screen.restartMethod();
if (words[1] == "next") screen.nexttMethod();
if (words[1] == "menu") screen.mainMenuMethod();
Console.WriteLine($"{words[1]} loads {Application.loadedLevelName}, click played {sound.oneShots.Count > 0}, SoundController kept {GameObject.Find("SoundController") != null}");
return 0;

// ToList takes a snapshot, so destroying a clone does not disturb a caller's list.
static System.Collections.Generic.List<GameObject> Clones() => Engine.objects.Where(o => o.name.EndsWith("(Clone)")).ToList();

static int Usage()
{
    Console.Error.WriteLine("usage: dotnet run --project example -- [key=value ...] win|lose restart|next|menu");
    return 2;
}
