// The start: does the engine's part. PlayerPrefs as the main menu leaves them, the GamePlay scene
// loaded, then level 1 played through frame by frame with the input a player gives.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

// These must be set before Load; LevelNo 1 is the level whose objects sit at index 0 of the
// per-level arrays, which is why Enemies[0] is shown below.
PlayerPrefs.SetInt("LevelNo", 1);
PlayerPrefs.SetInt("Equiped", 0);
PlayerPrefs.SetInt("Sound", 1);
PlayerPrefs.SetInt("Music", 1);

GamePlayScene scene = GamePlayScene.Load();
GameManager game = scene.Manager;
// Load only runs Awake and OnEnable; Start and the first Updates come during these 30 frames.
GamePlayScene.Run(0.5f);
Console.WriteLine("Objective: " + scene.Objective.ObjectiveText.text);
Console.WriteLine("Targets: " + game.TargetsRemaining.text + ", time left: " + TimerController.instance.time.ToString("0.0") + " s");

void ShowEnemies()
{
    foreach (EnemyTankAI enemy in scene.Enemies[0])
    {
        RTC_TankController tank = enemy.GetComponent<RTC_TankController>();
        Console.WriteLine($"  {enemy.gameObject.name}: gas {tank.gasInput:0.00}, brake {tank.brakeInput:0.00}, steer {tank.steerInput:0.00}, shots {enemy.GetComponent<RTC_TankGunController>().shots}");
    }
}

ShowEnemies();
// The point (230, 220) falls inside the joystick's area, where x and y both run from 100 to 300.
scene.Joystick.OnPointerDown(new PointerEventData { position = new Vector2(230, 220) });
scene.Joystick.OnDrag(new PointerEventData { position = new Vector2(400, 400), delta = new Vector2(60, 60) });
Console.WriteLine($"Joystick: direction ({scene.Joystick.GetInputDirection().x:0.00}, {scene.Joystick.GetInputDirection().y:0.00})");
scene.Joystick.OnPointerUp(new PointerEventData());

game.FireDisable();
Console.WriteLine("Fire button after a shot: " + (game.TankFireButton.interactable ? "ready" : "reloading"));
scene.Fade.FadeInOut(scene.FadeImage);
// This runs any parameterless FootStep method on the soldier's components, as an animation event
// would.
scene.Steps.gameObject.SendMessage("FootStep");
Console.WriteLine("Footstep playing: " + scene.Steps.GetComponent<AudioSource>().isPlaying);
// The up arrow is held for 60 frames, read through Input.GetKey, and then released.
Host.HeldKeys.Add(KeyCode.UpArrow);
GamePlayScene.Run(1);
Host.HeldKeys.Clear();
// This reads 0 if nothing has set the property.
Console.WriteLine("Wheel motion amount: " + scene.Wheel.motionVectorRenderer.material.GetFloat(Shader.PropertyToID("_MotionAmount")));
GamePlayScene.Run(2);
Console.WriteLine("Fire button: " + (game.TankFireButton.interactable ? "ready" : "reloading") + ", fade shown: " + scene.FadeImage.gameObject.activeSelf);
ShowEnemies();

// Each level-1 tank takes two hits of 60, and the targets are printed after each tank.
foreach (EnemyTankAI enemy in scene.Enemies[0])
{
    enemy.ApplyDamage(60);
    enemy.ApplyDamage(60);
    Console.WriteLine("Targets: " + game.TargetsRemaining.text);
}
GamePlayScene.Run(3);
Console.WriteLine("Objective: " + scene.Objective.ObjectiveText.text + ", end point shown: " + game.EndPoint[0].activeSelf);

// Only the flag is set here; the rewards and saved values read below are whatever the next frames
// make of it.
game.isGameComplete = true;
GamePlayScene.Run(0.1f);
Console.WriteLine($"Rewards: time {game.TimeRewardText.text}, cash {game.CashRewardText.text}, coins {game.CoinsRewardText.text}");
Console.WriteLine($"Saved: TotalCash {PlayerPrefs.GetInt("TotalCash")}, TotalCoins {PlayerPrefs.GetInt("TotalCoins")}, LevelCompleted {PlayerPrefs.GetInt("LevelCompleted")}");
Console.WriteLine($"Inventory: cash {scene.Inventory.CashText.text}, coins {scene.Inventory.CoinsText.text}");

// The button reads as down only during the next frame, which Run supplies.
CrossPlatformInputManager.SetButtonDown("ResetObject");
GamePlayScene.Run(0.1f);
Console.WriteLine("Reset loads: " + SceneManager.GetSceneAt(0).name);
