/*
 * Tests the level in play, built by Scenes.Game and run at 30 frames a second through
 * FreshScene.Run. They check what a level sets up at its start, that a wave spawns only the
 * enemies still owed, that the labels change only while the game is resumed, and that a win or
 * loss loads GameOver about two seconds later. Each test sets currentLevel before building the
 * scene and drives the game through GameController's static fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The level in play: GameController with GUI_Controller, in the scene that example/Scenes.cs builds.
public class LevelTests : FreshScene
{
    /// <summary>
    /// Takes the names as a snapshot array, so later frames do not change a result already taken.
    /// </summary>
    static string[] Clones() => Engine.objects.Where(o => o.name.EndsWith("(Clone)")).Select(o => o.name).ToArray();
    static UILabel EnemiesLabel() => GameObject.Find("EnemiesCountLabel").GetComponent<UILabel>();
    static UISprite HealthBar() => GameObject.Find("PlayerHealthBar").GetComponent<UISprite>();

    /// <summary>
    /// On level 3, expects four soldiers, the player at marker 2 and MapOn left unset; on level 12,
    /// five tanks, marker 1 and the map off.
    /// </summary>
    [Theory]
    [InlineData(3, "0 / 10", "Soldier", 4, 2, null)]
    [InlineData(12, "0 / 28", "Tank", 5, 1, 0)]
    public void StartOfALevel(int level, string label, string pack, int spawned, int marker, int? map)
    {
        PlayerPrefs.SetInt("currentLevel", level);
        if (map.HasValue) PlayerPrefs.SetInt("MapOn", map.Value);
        var game = Scenes.Game();
        var position = game.playerPosition[marker].transform.position;
        Run(4);
        Assert.Equal(label, EnemiesLabel().text);
        // A null map compares as not equal to 0, so with MapOn unset the radar camera is expected
        // to stay.
        Assert.Equal(map != 0, GameObject.Find("RadarCameraMasked") != null);
        // An unset MapOn is expected to have been written as 1.
        Assert.Equal(map ?? 1, PlayerPrefs.GetInt("MapOn"));
        Assert.Equal(spawned, Clones().Count(name => name.StartsWith(pack)));
        Assert.Equal(spawned, Clones().Length);
        Assert.Equal(position, game.player.transform.position);
        Assert.NotNull(GameObject.Find("PlayerPosition0"));
        // Between 4 and about 5.1 seconds the position markers are expected to be destroyed.
        Run(1.1f);
        Assert.Null(GameObject.Find("PlayerPosition0"));
    }

    [Fact]
    public void NextWaveSpawnsOnlyWhatIsOwed()
    {
        PlayerPrefs.SetInt("currentLevel", 1);
        Scenes.Game();
        Run(0.1f);
        Assert.Equal(4, Clones().Length);
        // 13 starts the next wave, and level 1 then owes 2 more enemies, 6 in all, matching the "/
        // 6" label.
        GameController.waveIndexCounter = 13;
        Run(0.1f);
        Assert.Equal(6, Clones().Length);
        Assert.Equal(0, GameController.waveIndexCounter);
        // A second trigger spawns nothing, because all 6 have already been spawned.
        GameController.waveIndexCounter = 13;
        Run(0.1f);
        Assert.Equal(6, Clones().Length);
    }

    [Fact]
    public void LabelsChangeOnlyWhileResumed()
    {
        PlayerPrefs.SetInt("currentLevel", 1);
        Scenes.Game();
        Run(0.1f);
        void DeathAndHit(float width)
        {
            GameController.enemyDeathCounter++;
            GameController.playerHealthBarWidth = width;
            GameController.updateEnemiesCount();
            GameController.updatePlayerHealthBar();
        }
        DeathAndHit(120);
        Assert.Equal("1 / 6", EnemiesLabel().text);
        Assert.Equal(120, HealthBar().width);

        // Once the game is paused, the same updates are expected to leave both labels as they
        // were.
        GUI_Controller.resume = false;
        DeathAndHit(80);
        Assert.Equal("1 / 6", EnemiesLabel().text);
        Assert.Equal(120, HealthBar().width);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MissionEndsTwoSecondsLater(bool win)
    {
        PlayerPrefs.SetInt("currentLevel", 1);
        Scenes.Game();
        Run(0.1f);
        // Six deaths is all of level 1's enemies; a width of 2 counts as the player's defeat.
        if (win) GameController.enemyDeathCounter = 6;
        else GameController.playerHealthBarWidth = 2;
        // About 2.0 seconds in, the mission has not yet ended; by about 2.3 seconds it has. "Test"
        // is the level FreshScene loaded.
        Run(1.9f);
        Assert.False(GUI_Controller.missionfailed || GUI_Controller.missionSuccess);
        Assert.Equal("Test", Application.loadedLevelName);
        Run(0.3f);
        Assert.Equal(!win, GUI_Controller.missionfailed);
        Assert.Equal(win, GUI_Controller.missionSuccess);
        Assert.False(GUI_Controller.resume);
        Assert.Equal(win ? 1 : 0, PlayerPrefs.GetInt("missionComplete"));
        Assert.Equal("GameOver", Application.loadedLevelName);
    }
}
