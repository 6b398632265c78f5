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
}
