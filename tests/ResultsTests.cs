/*
 * Tests the results screen built by Scenes.GameOver. Results sets PlayerPrefs first and runs one
 * frame, so the screen's Start reads them. Each test then checks what is shown and what is written
 * back: unlocked levels and currentLevel, the high score with its leaderboard line, score and
 * level achievements, the music, and the level each button loads.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The results screen: GameOverController with SoundController, in the scene that example/Scenes.cs builds.
public class ResultsTests : FreshScene
{
    static GameOverController Results(params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs)
            PlayerPrefs.SetInt(key, value);
        var screen = Scenes.GameOver();
        Engine.RunFrame(1 / 30f);
        return screen;
    }

    /// <summary>
    /// This is the SoundController that Scenes made or kept.
    /// </summary>
    static AudioSource Music() => GameObject.Find("SoundController").GetComponent<AudioSource>();

    [Fact]
    public void WinOnTheHighestUnlockedLevel()
    {
        // Coming from play, the screen is expected to switch to the menus' music and clear the
        // flag.
        GameController.isFromGamePlay = true;
        // A win on level 3, the highest unlocked level of stage 02, unlocks 4, shows the next
        // button and moves currentLevel to 4.
        var screen = Results(("missionComplete", 1), ("isFromStage02", 1), ("unloackedLevelsStage02", 3), ("currentLevel", 3));
        Assert.True(screen.missionCompleteLabel.activeSelf);
        Assert.False(screen.missionFailedLabel.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("unloackedLevelsStage02"));
        Assert.True(screen.nextButton.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("currentLevel"));
        Assert.Equal("MenusMusic", Music().clip.name);
        Assert.True(Music().isPlaying);
        Assert.False(GameController.isFromGamePlay);
    }

    /// <summary>
    /// Level 2 won with 3 unlocked leaves 3 unlocked. A loss on 3 changes nothing. Level 5 won
    /// unlocks 6 but shows no next button.
    /// </summary>
    [Theory]
    [InlineData(1, 2, 3, 3)] // a win below the highest unlocked level
    [InlineData(0, 3, 3, 3)] // a loss
    [InlineData(1, 5, 5, 6)] // a win on level 5
    public void LowerWinLossAndLevelFive(int missionComplete, int level, int unlocked, int unlockedAfter)
    {
        GameController.isFromGamePlay = false;
        var screen = Results(("missionComplete", missionComplete), ("isFromStage01", 1), ("unloackedLevelsStage01", unlocked), ("currentLevel", level));
        Assert.Equal(missionComplete == 1, screen.missionCompleteLabel.activeSelf);
        Assert.Equal(missionComplete == 0, screen.missionFailedLabel.activeSelf);
        Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("unloackedLevelsStage01"));
        Assert.Equal(level == 2, screen.nextButton.activeSelf);
        // currentLevel moves up by one only on a win.
        Assert.Equal(level + missionComplete, PlayerPrefs.GetInt("currentLevel"));
        Assert.NotEqual("MenusMusic", Music().clip.name);
    }

    [Theory]
    [InlineData(2600, 2000, true)]
    [InlineData(2000, 2000, false)]
    [InlineData(900, 2000, false)]
    public void OnlyAHigherScoreBecomesTheHighScore(int score, int highScore, bool higher)
    {
        // Captures the console to read Social.ReportScore's "leaderboard board: score not
        // reported" line.
        var output = new StringWriter();
        Console.SetOut(output);
        var screen = Results(("Score", score), ("HighScore", highScore));
        Assert.Equal(score.ToString(), screen.scoreValue.text);
        // An equal score does not count as higher.
        Assert.Equal(higher, screen.highScoreLabe.activeSelf);
        Assert.Equal(Math.Max(score, highScore), PlayerPrefs.GetInt("HighScore"));
        Assert.Contains($": {Math.Max(score, highScore)} ", output.ToString());
    }

    [Fact]
    public void ScoreAchievementIsShownOnce()
    {
        var screen = Results(("Score", 2600));
        // A score of 2600 is expected to raise the counter to 3 and show "2500".
        Assert.Equal(3, PlayerPrefs.GetInt("AcheivedScoreCounter"));
        Assert.True(screen.acheivmentScore.activeSelf);
        Assert.Equal("2500", screen.acheivmentScoreLabel.text);
        // Loading clears the screen's objects but keeps PlayerPrefs, so a second screen with the
        // counter already at 3 shows no new achievement.
        Application.LoadLevel("GameOver");
        Assert.False(Results().acheivmentScore.activeSelf);
    }

    /// <summary>
    /// Stage 03 with 10 unlocked expects counter 2 and "10". Stage 04 with 20 unlocked expects
    /// counter 0 and nothing shown.
    /// </summary>
    [Theory]
    [InlineData("unloackedLevelsStage03", 10, 2, "10")]
    [InlineData("unloackedLevelsStage04", 20, 0, null)]
    public void LevelAchievementsCountStagesOneToThree(string stage, int unlocked, int counter, string label)
    {
        var screen = Results((stage, unlocked));
        Assert.Equal(counter, PlayerPrefs.GetInt("AcheivedLevelCounter"));
        Assert.Equal(label != null, screen.acheivmentLevel.activeSelf);
        Assert.Equal(label, screen.acheivmentLevelLabel.text);
    }

    [Theory]
    [InlineData("restartMethod", "Loading", true)]
    [InlineData("nexttMethod", "Loading", true)]
    [InlineData("mainMenuMethod", "Menu", false)]
    public void Buttons(string button, string level, bool soundKept)
    {
        var screen = Results();
        var sound = GameObject.Find("SoundController").GetComponent<SoundController>();
        // Reflection calls the public method by name, as the button would.
        typeof(GameOverController).GetMethod(button).Invoke(screen, null);
        Assert.Equal(level, Application.loadedLevelName);
        // Only the main menu button is expected to destroy the SoundController.
        Assert.Equal(soundKept, GameObject.Find("SoundController") != null);
        // Assert.Single also requires that exactly one click was played.
        Assert.Equal(sound.buttonsClip, Assert.Single(sound.audioSource.oneShots));
    }
}
