using UnityEngine;
using Xunit;

// The engine stand-in keeps static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A level started as the main menu leaves it: PlayerPrefs set, the scene loaded, and two frames of
/// no length run (the level's tanks start in the frame after the level is shown).
/// </summary>
static class Level
{
    public static GamePlayScene Start(int levelNo = 1, int equiped = 0, int hei = 0)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("LevelNo", levelNo);
        PlayerPrefs.SetInt("Equiped", equiped);
        PlayerPrefs.SetInt("Hei", hei);
        PlayerHealthController.PlayerHealth = 100;
        Transformer.PlayerIndex = 0;
        Host.HeldKeys.Clear();
        GamePlayScene scene = GamePlayScene.Load();
        Host.Frame(0);
        Host.Frame(0);
        return scene;
    }
}
