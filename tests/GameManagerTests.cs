/*
 * Starts levels through Level.Start and checks GameManager's handling of a round. It covers the
 * active truck and level, the targets counter and end point, the end panels, the cash and coin
 * rewards stored in PlayerPrefs, the double reward, the button actions and the fire button reload.
 * Game time passes through GamePlayScene.Run or through Host.Frame, whose argument is the frame's
 * time step. A zero-length frame is enough to act on a flag set directly, such as isGameComplete
 * or PlayerHealth. Each result is read straight after the call, so the manager must react within
 * that same frame.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameManagerTests
{
    [Fact]
    public void LevelStartPlacesTheEquippedTruckAndRunsTheLevel()
    {
        // LevelNo 2 activates Levels[1] and Equiped 1 activates Trucks[1], so the level index is
        // LevelNo minus one while the truck index is Equiped itself. Hei 1 makes FFFF visible.
        GamePlayScene scene = Level.Start(levelNo: 2, equiped: 1, hei: 1);
        GameManager game = scene.Manager;

        Assert.True(game.Trucks[1].activeSelf);
        Assert.False(game.Trucks[0].activeSelf);
        Assert.Equal(1000, game.Trucks[1].transform.position.x);
        Assert.Same(game.Trucks[1], scene.MainCamera.target);
        Assert.True(game.Levels[1].activeSelf);
        Assert.False(game.Levels[0].activeSelf);
        Assert.Equal("0 / 3", game.TargetsRemaining.text);
        Assert.True(scene.Objective.ObjectivePanel.activeSelf);
        Assert.True(game.thisSources[0].isPlaying);
        Assert.True(game.FFFF.activeSelf);
        GamePlayScene.Run(1);
        // One second in, the countdown reads about 149, so it starts from about 150.
        Assert.InRange(TimerController.instance.time, 148.9f, 149.1f);
    }

    [Fact]
    public void DestroyingEveryEnemyTankOpensTheEndPoint()
    {
        GamePlayScene scene = Level.Start();
        GameManager game = scene.Manager;

        foreach (EnemyTankAI enemy in scene.Enemies[0])
            enemy.ApplyDamage(100);
        // Three kills read "3 / 3". The end point is still hidden at 2.4 seconds and shown by 2.6,
        // so it opens about 2.5 seconds after the last kill, together with the new objective text.
        Assert.Equal("3 / 3", game.TargetsRemaining.text);
        GamePlayScene.Run(2.4f);
        Assert.False(game.EndPoint[0].activeSelf);
        GamePlayScene.Run(0.2f);
        Assert.True(game.EndPoint[0].activeSelf);
        Assert.Equal("成功完成任务，现在请前往传送点！", scene.Objective.ObjectiveText.text);
    }

    [Fact]
    public void CompletingTheLevelPaysTheKillsAndShowsTheRewards()
    {
        GamePlayScene scene = Level.Start();
        GameManager game = scene.Manager;

        scene.Enemies[0][0].ApplyDamage(100);
        // This 10-second frame is the play time shown as "0:10". The one kill made before it pays
        // 200 cash.
        Host.Frame(10);
        game.isGameComplete = true;
        Host.Frame(0);
        Assert.True(game.GameCompletePanel.activeSelf);
        Assert.Equal("0:10", game.TimeRewardText.text);
        Assert.Equal("200", game.CashRewardText.text);
        Assert.Equal("100", game.CoinsRewardText.text);
        Assert.Equal(200, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
        // Completion pays 100 coins and sets LevelCompleted to LevelNo plus one, here 1 + 1 = 2.
        // It also freezes the game with timeScale 0.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelCompleted"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LosingAllHealthEndsTheGameWithTheKillCash()
    {
        GamePlayScene scene = Level.Start();
        GameManager game = scene.Manager;

        scene.Enemies[0][0].ApplyDamage(100);
        // Zero health shows the game-over panel rather than the time-up one. The kill cash is
        // still paid, but no coins are.
        PlayerHealthController.PlayerHealth = 0;
        Host.Frame(0);
        Assert.True(game.GameOverPanel.activeSelf);
        Assert.False(game.TimeUpPanel.activeSelf);
        Assert.Equal(200, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal("200", game.CashRewardText.text);
        Assert.Equal("0", game.CoinsRewardText.text);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void DoubleRewardShowsOnlyOncePaid()
    {
        GamePlayScene scene = Level.Start(hei: 1);
        GameManager game = scene.Manager;

        foreach (EnemyTankAI enemy in scene.Enemies[0])
            enemy.ApplyDamage(100);
        game.isGameComplete = true;
        Host.Frame(0);
        // Fanfan hides FFFF. Three kills at 200 each give 600. While Fanbei is unset, FFnbei
        // leaves that amount alone. Once Fanbei is 1, cash doubles to 1200 and coins to 200.
        game.Fanfan();
        Assert.False(game.FFFF.activeSelf);
        game.FFnbei();
        Assert.Equal("600", game.CashRewardText.text);
        PlayerPrefs.SetInt("Fanbei", 1);
        game.FFnbei();
        Assert.Equal("1200", game.CashRewardText.text);
        Assert.Equal("200", game.CoinsRewardText.text);
    }

    [Fact]
    public void TimeRunningOutShowsTheTimeUpPanelAndItsOwnButtonRules()
    {
        GameManager game = Level.Start().Manager;

        // A timer at zero opens the time-up panel. While that panel is up, pause is ignored, and
        // next loads MainMenuNew with FromGamePlay left false.
        TimerController.instance.time = 0;
        Host.Frame(0);
        Assert.True(game.TimeUpPanel.activeSelf);
        Assert.False(game.GameOverPanel.activeSelf);
        game.BtnAction("pause");
        Assert.False(game.GamePausePanel.activeSelf);
        game.BtnAction("next");
        Assert.False(GameManager.FromGamePlay);
        Assert.Equal("MainMenuNew", SceneManager.GetSceneAt(0).name);
    }

    [Fact]
    public void ButtonsPauseResumeRateAndLoadScenes()
    {
        GameManager game = Level.Start().Manager;
        // Console.Out is captured only around the pause call to catch its "Zanting" line. Pause
        // also hides AllAudioSourcesTank, stops time and plays thisSources[1]. Resume undoes the
        // panel, the audio object and the time scale.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        game.BtnAction("pause");
        Console.SetOut(console);
        Assert.True(game.GamePausePanel.activeSelf);
        Assert.False(game.AllAudioSourcesTank.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.thisSources[1].isPlaying);
        Assert.Contains("Zanting", log.ToString());
        game.BtnAction("resume");
        Assert.False(game.GamePausePanel.activeSelf);
        Assert.True(game.AllAudioSourcesTank.activeSelf);
        Assert.Equal(1, Time.timeScale);

        PlayerPrefs.SetInt("Rated", 0);
        game.RateNowPanel.SetActive(true);
        // "later" only closes the rate panel. "now" also stores Rated as 1.
        game.BtnAction("later");
        Assert.False(game.RateNowPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Rated"));
        game.RateNowPanel.SetActive(true);
        game.BtnAction("now");
        Assert.False(game.RateNowPanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));

        // Restart reloads GamePlay, which leaves no GameManager object behind. The old manager
        // reference still accepts home and next afterwards, and next here sets FromGamePlay to
        // true.
        game.BtnAction("restart");
        Assert.Null(GameObject.Find("GameManager"));
        Assert.Equal("GamePlay", SceneManager.GetSceneAt(0).name);
        game.BtnAction("home");
        Assert.Equal("MainMenuNew", SceneManager.GetSceneAt(0).name);
        game.BtnAction("next");
        Assert.True(GameManager.FromGamePlay);
    }

    [Fact]
    public void ReplayingAnOlderLevelUnlocksNothingAndRatingAsksOnItsLevels()
    {
        GameManager game = Level.Start(levelNo: 3).Manager;

        // With LevelCompleted already at 5, completing level 3 leaves it at 5, so progress never
        // goes down. Since Rated is 0, the rate panel opens on this level.
        PlayerPrefs.SetInt("LevelCompleted", 5);
        PlayerPrefs.SetInt("Rated", 0);
        game.isGameComplete = true;
        Host.Frame(0);
        Assert.Equal(5, PlayerPrefs.GetInt("LevelCompleted"));
        Assert.True(game.RateNowPanel.activeSelf);
    }

    [Fact]
    public void DoubleRewardButtonShowsOnlyWithHei()
    {
        // With Hei 0 the double reward button stays hidden.
        Assert.False(Level.Start(hei: 0).Manager.FFFF.activeSelf);
    }

    [Fact]
    public void FireButtonReloadsForTwoAndAHalfSecondsOfGameTime()
    {
        GameManager game = Level.Start().Manager;

        // FireDisable locks the button for about 2.5 seconds of game time: it is still locked at
        // 2.4 and free again by 2.6.
        game.FireDisable();
        Assert.False(game.TankFireButton.interactable);
        GamePlayScene.Run(2.4f);
        Assert.False(game.TankFireButton.interactable);
        GamePlayScene.Run(0.2f);
        Assert.True(game.TankFireButton.interactable);
    }

    [Fact]
    public void ClickPlaysOnlyWithSoundOnAndAClip()
    {
        GameManager game = Level.Start().Manager;

        // Neither Sound 0 nor a null ClickSound may start thisSources[1]. DoneItPlay plays on that
        // source anyway.
        PlayerPrefs.SetInt("Sound", 0);
        game.PlayClick();
        PlayerPrefs.SetInt("Sound", 1);
        game.ClickSound = null;
        game.PlayClick();
        Assert.False(game.thisSources[1].isPlaying);
        game.DoneItPlay();
        Assert.True(game.thisSources[1].isPlaying);
    }
}
