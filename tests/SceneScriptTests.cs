/*
 * Checks the smaller GamePlay scene scripts one at a time. Most tests reach their object through
 * the GamePlayScene that Level.Start returns, and advance time with GamePlayScene.Run or
 * Host.Frame. Held keys go in through Host.HeldKeys and button presses through
 * CrossPlatformInputManager. Two tests load GamePlay directly and build objects by hand to reach
 * cases the started level does not have.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class SceneScriptTests
{
    [Fact]
    public void EventSystemIsMadeOnlyWhenTheSceneHasNone()
    {
        Level.Start();
        // The started level holds an EventSystem whose input module is forced active.
        Assert.True(GameObject.Find("EventSystem").GetComponent<StandaloneInputModule>().forceModuleActive);

        SceneManager.LoadScene("GamePlay");
        // After a fresh load, the checker finds the hand-made EventSystem and creates no object
        // named EventSystem.
        new GameObject("Menu Events").AddComponent<EventSystem>();
        new GameObject("Scene Root").AddComponent<EventSystemChecker>();
        Assert.Null(GameObject.Find("EventSystem"));
    }

    [Fact]
    public void WheelKeysSpinItAndTheClampedMotionGoesToItsMaterial()
    {
        ExampleWheelController wheel = Level.Start().Wheel;
        int motionAmount = Shader.PropertyToID("_MotionAmount");

        // Holding up arrow for 0.2 seconds gives a motion amount of 0.1. One more second clamps it
        // at 0.25, and two seconds of down arrow clamp it at -0.25.
        Host.HeldKeys.Add(KeyCode.UpArrow);
        GamePlayScene.Run(0.2f);
        Assert.Equal(0.1f, wheel.motionVectorRenderer.material.GetFloat(motionAmount), 3);
        GamePlayScene.Run(1);
        Assert.Equal(0.25f, wheel.motionVectorRenderer.material.GetFloat(motionAmount));
        Host.HeldKeys.Clear();
        Host.HeldKeys.Add(KeyCode.DownArrow);
        GamePlayScene.Run(2);
        Assert.Equal(-0.25f, wheel.motionVectorRenderer.material.GetFloat(motionAmount));
        // With the renderer removed, a frame must still run without throwing.
        wheel.motionVectorRenderer = null;
        Host.Frame(1 / 60f);
    }

    [Fact]
    public void FadeRisesFallsAndHidesTheImage()
    {
        GamePlayScene scene = Level.Start();

        // Alpha is about 0.5 after half a second and still between 0.45 and 0.8 at one second. By
        // two seconds the image is hidden with alpha 0.
        scene.Fade.FadeInOut(scene.FadeImage);
        Assert.True(scene.FadeImage.gameObject.activeSelf);
        GamePlayScene.Run(0.5f);
        Assert.InRange(scene.FadeImage.color.a, 0.45f, 0.55f);
        GamePlayScene.Run(0.5f);
        Assert.InRange(scene.FadeImage.color.a, 0.45f, 0.8f);
        GamePlayScene.Run(1);
        Assert.False(scene.FadeImage.gameObject.activeSelf);
        Assert.Equal(0, scene.FadeImage.color.a);
    }

    [Fact]
    public void FootStepEventPlaysTheFootstepClip()
    {
        FootSteps steps = Level.Start().Steps;

        // FootStep arrives as a message and sets audioFootStep as the clip before playing it.
        steps.gameObject.SendMessage("FootStep");
        Assert.True(steps.GetComponent<AudioSource>().isPlaying);
        Assert.Same(steps.audioFootStep, steps.GetComponent<AudioSource>().clip);
    }

    [Fact]
    public void ResetButtonReloadsTheFirstScene()
    {
        Level.Start();

        // A ResetObject press reloads GamePlay within that same frame.
        CrossPlatformInputManager.SetButtonDown("ResetObject");
        Host.Frame(0);
        Assert.Null(GameObject.Find("GameManager"));
        Assert.Equal("GamePlay", SceneManager.GetSceneAt(0).name);
    }

    [Fact]
    public void RotorSpinsAndOnXSlowsAndSpeedsBackUp()
    {
        HeliFanRotation rotor = Level.Start().Rotor;

        // Within 0.1 seconds the rotor has turned away from facing +z. While IsSlowing, Speed is
        // near 5000 after a second. Released, it climbs back to between 10000 and 10100 within two
        // seconds.
        GamePlayScene.Run(0.1f);
        Assert.NotEqual(1, rotor.transform.forward.z, 3);
        rotor.IsSlowing = true;
        GamePlayScene.Run(1);
        Assert.InRange(rotor.Speed, 4900, 5100);
        rotor.IsSlowing = false;
        GamePlayScene.Run(2);
        Assert.InRange(rotor.Speed, 10000, 10100);
    }

    [Fact]
    public void InventoryFollowsCashAndCoins()
    {
        InventoryPanelController inventory = Level.Start().Inventory;

        // Values changed mid-level show in the very next frame.
        PlayerPrefs.SetInt("TotalCash", 500);
        PlayerPrefs.SetInt("TotalCoins", 7);
        Host.Frame(0);
        Assert.Equal("500", inventory.CashText.text);
        Assert.Equal("7", inventory.CoinsText.text);
    }

    [Fact]
    public void JoystickFollowsTheFingerAndItsBackgroundFollowsAtTheEdge()
    {
        LeftJoystick joystick = Level.Start().Joystick;
        RectTransform background = (RectTransform)joystick.transform;

        // A press at (250,250) gives direction x 0.5 and knob y 25. A drag past the rim clamps the
        // direction to length 1 and shifts the background by the drag delta, 100 to x 400. A 2000
        // delta stops it at 960. In fixed position the background stays put, and release zeroes
        // the direction.
        joystick.OnPointerDown(new PointerEventData { position = new Vector2(250, 250) });
        Assert.Equal(0.5f, joystick.GetInputDirection().x, 3);
        Assert.Equal(25, ((RectTransform)background.GetChild(0)).anchoredPosition.y, 3);
        joystick.OnDrag(new PointerEventData { position = new Vector2(500, 300), delta = new Vector2(100, 0) });
        Assert.Equal(1, joystick.GetInputDirection().magnitude, 3);
        Assert.Equal(400, background.position.x);
        joystick.OnDrag(new PointerEventData { position = new Vector2(3000, 300), delta = new Vector2(2000, 0) });
        Assert.Equal(960, background.position.x);
        joystick.joystickStaysInFixedPosition = true;
        joystick.OnDrag(new PointerEventData { position = new Vector2(3000, 300), delta = new Vector2(-100, 0) });
        Assert.Equal(960, background.position.x);
        joystick.OnPointerUp(new PointerEventData());
        Assert.Equal(0, joystick.GetInputDirection().magnitude);
    }

    [Fact]
    public void JoystickWithoutImagesIsLogged()
    {
        SceneManager.LoadScene("GamePlay");
        GameObject joystick = new GameObject("Left Joystick");
        new GameObject("Knob").transform.SetParent(joystick.transform);
        joystick.AddComponent<LeftJoystick>();
        // Console.Error is captured for one frame. During that frame the joystick, which has no
        // Image components, logs that both its images are missing.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Error;
        Console.SetError(log);
        Host.Frame(0);
        Console.SetError(console);
        Assert.Contains("There is no joystick image", log.ToString());
        Assert.Contains("There is no joystick handle image", log.ToString());
    }
}
