using UnityEngine;
using Xunit;

public class GameManagerTests
{
    [Fact]
    public void LevelStartPlacesTheEquippedTruckAndRunsTheLevel()
    {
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
        Assert.InRange(TimerController.instance.time, 148.9f, 149.1f);
    }

    [Fact]
    public void DestroyingEveryEnemyTankOpensTheEndPoint()
    {
        GamePlayScene scene = Level.Start();
        GameManager game = scene.Manager;

        foreach (EnemyTankAI enemy in scene.Enemies[0])
            enemy.ApplyDamage(100);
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
        Host.Frame(10);
        game.isGameComplete = true;
        Host.Frame(0);
        Assert.True(game.GameCompletePanel.activeSelf);
        Assert.Equal("0:10", game.TimeRewardText.text);
        Assert.Equal("200", game.CashRewardText.text);
        Assert.Equal("100", game.CoinsRewardText.text);
        Assert.Equal(200, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelCompleted"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LosingAllHealthEndsTheGameWithTheKillCash()
    {
        GamePlayScene scene = Level.Start();
        GameManager game = scene.Manager;

        scene.Enemies[0][0].ApplyDamage(100);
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
        game.Fanfan();
        Assert.False(game.FFFF.activeSelf);
        game.FFnbei();
        Assert.Equal("600", game.CashRewardText.text);
        PlayerPrefs.SetInt("Fanbei", 1);
        game.FFnbei();
        Assert.Equal("1200", game.CashRewardText.text);
        Assert.Equal("200", game.CoinsRewardText.text);
    }
}
