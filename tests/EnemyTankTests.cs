/*
 * Runs enemy tanks through levels started by Level.Start, advances game time with
 * GamePlayScene.Run, and reads the brake, gas and steer inputs on each tank's RTC_TankController
 * and the shot count on its RTC_TankGunController. The first two tests move tanks or the robot
 * form and watch the tanks react. The third calls ApplyDamage directly. Level.Start clears
 * PlayerPrefs and resets the static player state, so the tests do not depend on their order.
 */
using UnityEngine;
using Xunit;

public class EnemyTankTests
{
    /// <summary>
    /// Both helpers read the component from the enemy's own GameObject, so the drive and gun
    /// controllers must sit on the same object as EnemyTankAI.
    /// </summary>
    static RTC_TankController Controls(EnemyTankAI enemy) => enemy.GetComponent<RTC_TankController>();
    static int Shots(EnemyTankAI enemy) => enemy.GetComponent<RTC_TankGunController>().shots;

    [Fact]
    public void EnemyTanksBrakeChaseOrCoastByDistanceAndFireInsideHalfTheRange()
    {
        // The test reads indices 0, 1 and 2 of the first enemy group, so that group must hold at
        // least three tanks, each in a different situation.
        EnemyTankAI[] enemies = Level.Start().Enemies[0];

        // After 2.1 seconds tanks 0 and 1 have each fired once. Tank 0 brakes harder than 1 with
        // no gas, and tank 1 steers fully negative without braking.
        GamePlayScene.Run(2.1f);
        Assert.True(Controls(enemies[0]).brakeInput > 1);
        Assert.Equal(0, Controls(enemies[0]).gasInput);
        Assert.Equal(1, Shots(enemies[0]));
        Assert.Equal(-1, Controls(enemies[1]).steerInput, 3);
        Assert.Equal(0, Controls(enemies[1]).brakeInput);
        Assert.Equal(1, Shots(enemies[1]));
        // Tank 2 never gets positive gas, holds its steering at zero and does not fire.
        Assert.True(Controls(enemies[2]).gasInput <= 0);
        Assert.Equal(0, Controls(enemies[2]).steerInput);
        Assert.Equal(0, Shots(enemies[2]));
    }

    [Fact]
    public void EnemyTankRollsOffUnder15AimsFiresWhenLinedUpAndFollowsTheRobotForm()
    {
        GamePlayScene scene = Level.Start();
        EnemyTankAI near = scene.Enemies[0][0], far = scene.Enemies[0][2];

        GamePlayScene.Run(1);
        // This moves the near tank to 10 units from the origin. Half a second later its gas must
        // be between 0.4 and 0.6.
        near.transform.position = new Vector3(10, 0, 0);
        GamePlayScene.Run(0.5f);
        Assert.InRange(Controls(near).gasInput, 0.4f, 0.6f);
        GamePlayScene.Run(1.5f);
        // The main gun must face negative x, back toward the origin, to within 0.1.
        Assert.True((near.GetComponent<RTC_TankGunController>().mainGun.transform.forward - new Vector3(-1, 0, 0)).magnitude < 0.1f);

        far.transform.position = new Vector3(0, 0, -70);
        GamePlayScene.Run(2.1f);
        Assert.Equal(1, Shots(far));
        // After this second move the count must still be one, so the move alone does not trigger
        // another shot.
        far.transform.position = new Vector3(70, 0, 0);
        GamePlayScene.Run(2.1f);
        Assert.Equal(1, Shots(far));

        // With PlayerIndex 1 the robot form is what the tanks follow. Putting it at (70,0,20),
        // close to the far tank, makes that tank brake within 0.1 seconds.
        Transformer.PlayerIndex = 1;
        scene.Forms.RobotObject[0].transform.position = new Vector3(70, 0, 20);
        GamePlayScene.Run(0.1f);
        Assert.True(Controls(far).brakeInput > 0);
    }

    [Fact]
    public void DamageKillsTheTankOnceWithAnExplosion()
    {
        GamePlayScene scene = Level.Start();
        EnemyTankAI enemy = scene.Enemies[0][1];

        // Damage comes off 100 hit points, so 40 leaves 60 and plays the tank's AudioSource. The
        // next 60 reaches 0, and the third must not push it lower or count a second kill.
        enemy.ApplyDamage(40);
        Assert.Equal(60, enemy.HitPoints);
        Assert.True(enemy.GetComponent<AudioSource>().isPlaying);
        enemy.ApplyDamage(60);
        enemy.ApplyDamage(60);
        Assert.Equal(0, enemy.HitPoints);
        // The explosion is spawned as the tank's second child, and both controllers are switched
        // off.
        Assert.Equal("Explosion(Clone)", enemy.transform.GetChild(1).gameObject.name);
        Assert.False(enemy.GetComponent<RTC_TankGunController>().enabled);
        Assert.False(Controls(enemy).enabled);
        // One kill reads "1 / 3", so the repeated damage added nothing.
        Assert.Equal("1 / 3", scene.Manager.TargetsRemaining.text);
    }
}
