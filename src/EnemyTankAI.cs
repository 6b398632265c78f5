/*
 * Each frame this measures the distance to the active player body, the tank or robot chosen by
 * Transformer.PlayerIndex, and picks one of three bands. Beyond maxCoverRange it coasts to a stop.
 * Between StopRange and maxCoverRange it steers and drives toward the player. Inside StopRange it
 * holds position and turns the main gun toward the player. Results are written as steer, gas and
 * brake inputs on RTC_TankController every frame, shots go through RTC_TankGunController, and
 * fwdInput is a ramped throttle that carries over between bands.
 */
using UnityEngine;

/// <summary>
/// Drives an enemy tank toward the current player body, steering by the signed sine of the clamped
/// angle, and fires on a timer once the player is within half of maxCoverRange.
/// </summary>
public class EnemyTankAI : MonoBehaviour {

    private RTC_TankController tankController;
    private RTC_TankGunController tankGunController;

    /// <summary>
    /// Ramped by Time.deltaTime per second, so a full 0 to 1 change takes about one second of
    /// scaled time; the StopRange band also reuses it as the brake amount.
    /// </summary>
    private float fwdInput;

    public float HitPoints = 100f;
    /// <summary>
    /// Needs at least two slots: Start fills index 0 with the tank and index 1 with the robot, and
    /// Update indexes it with Transformer.PlayerIndex.
    /// </summary>
    public Transform[] PlayerTransform;
    public float maxCoverRange;
    public float StopRange;

    public float FireDelay;

    public GameObject ExplosionEffect;
    public AudioClip DamageClip;
    private AudioSource thisSource;

	void Start () {
        tankController = gameObject.GetComponent<RTC_TankController>();
        tankGunController = gameObject.GetComponent<RTC_TankGunController>();
        thisSource = gameObject.GetComponent<AudioSource>();

        // Both bodies use the same "Equiped" preference index, which defaults to 0.
        PlayerTransform[0] = Transformer.instance.TankObject[PlayerPrefs.GetInt("Equiped", 0)].transform;
        PlayerTransform[1] = Transformer.instance.RobotObject[PlayerPrefs.GetInt("Equiped", 0)].transform;

    }

    private float fireTimer;

    private float distance;
    private float angleToPlayer;

    private Vector3 fwd;
    private Vector3 other;

    private Vector3 targetPoint;
    private Quaternion targetRotation;

	void Update () {

        distance = Vector3.Distance(transform.position, PlayerTransform[Transformer.PlayerIndex].position);

        if (distance < maxCoverRange)
        {
            fwd = transform.forward;
            Debug.DrawRay(transform.position, fwd * 100, Color.blue);

            other = PlayerTransform[Transformer.PlayerIndex].position - transform.position;
            Debug.DrawRay(transform.position, other * 100, Color.red);

            // The timer only advances inside maxCoverRange; outside it keeps its last value.
            fireTimer += Time.deltaTime;

            // Both shot checks reset the shared timer, so with a positive FireDelay this check and
            // the facing shot below cannot both fire in the same frame.
            if(fireTimer >= FireDelay && distance < maxCoverRange/2)
            {
                fireTimer = 0;
                tankGunController.Fire();
            }

            if (distance > StopRange)
            {
                tankController.brakeInput = 0;

                // While chasing, the gun is locked to the hull's heading.
                tankGunController.mainGun.transform.rotation = transform.rotation;

                // Clamping to 0..90 degrees keeps sin in 0..1, and the side the player is on gives
                // the sign (negative to the left); under 10 degrees the tank drives straight.
                if(Vector3.Angle(fwd, other) > 90)
                {
                    angleToPlayer = 90;
                }
                else if(Vector3.Angle(fwd, other)<10)
                {
                    angleToPlayer = 0;
                }
                else
                {
                    angleToPlayer = Vector3.Angle(fwd, other);
                }

                // Example: with the player 30 degrees to the right, sin gives 0.5 and the cross
                // product's y is positive, so the steer input is +0.5; at 120 degrees the angle
                // clamps to 90 and the steer input becomes ±1.
                tankController.steerInput = Mathf.Sin(angleToPlayer * Mathf.Deg2Rad) * Mathf.Sign(Vector3.Cross(fwd, other).y);

                // Above 0.4 (about 23.6 degrees off-axis) the throttle eases down, stopping near
                // 0.2. Otherwise the tank roughly faces the player, so it may fire and the
                // throttle climbs toward about 1.
                if(Mathf.Abs(tankController.steerInput) > 0.4f)
                {
                    if(fwdInput >= 0.2f)
                        fwdInput -= Time.deltaTime;
                }
                else
                {
                    if(fireTimer >= FireDelay)
                    {
                        fireTimer = 0;
                        tankGunController.Fire();
                    }

                    if(fwdInput <= 1)
                        fwdInput += Time.deltaTime;
                }

                tankController.gasInput = fwdInput;
            }
            else if(distance < StopRange)
            {
                // Under 15 units the throttle decays toward zero while still feeding gas. Between
                // 15 and StopRange the gas is cut and the brake ramps up through fwdInput instead.
                if(distance < 15)
                {
                    if(fwdInput >= 0f)
                        fwdInput -= Time.deltaTime;

                    tankController.gasInput = fwdInput;
                }
                else
                {
                    if(fwdInput <= 1)
                        fwdInput+= Time.deltaTime;

                    tankController.gasInput = 0f;
                    tankController.brakeInput = fwdInput;
                    tankController.steerInput = 0;
                }

                targetPoint = PlayerTransform[Transformer.PlayerIndex].position - transform.position;
                targetRotation = Quaternion.LookRotation(targetPoint, Vector3.up);
                // The slerp factor of deltaTime × 3 closes a fraction of the remaining angle each
                // frame, for example 5% at 60 fps, which gives a smooth, decelerating turn.
                tankGunController.mainGun.transform.rotation = Quaternion.Slerp(tankGunController.mainGun.transform.rotation, targetRotation, Time.deltaTime * 3f);
            }
        }
        else
        {
            // The throttle decays until it dips below zero, and it is snapped back to 0 on the
            // next frame; gas and brake both follow that same fading value.
            if(fwdInput >= 0)
                fwdInput -= Time.deltaTime;
            else
                fwdInput = 0;
            
            tankController.gasInput = fwdInput;
            tankController.brakeInput = fwdInput;
            tankController.steerInput = 0;
        }
    }

    /// <summary>
    /// Hits on a tank that is already dead return early, so the death branch runs once. On death it
    /// spawns an explosion, disables both tank controllers so this Update's inputs no longer move
    /// or fire the tank, and reports one kill to GameManager.Instance.
    /// </summary>
    public void ApplyDamage(float damage)
    {
        if(HitPoints <= 0)
            return;

        HitPoints -= damage;
        if(DamageClip != null && PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            thisSource.PlayOneShot(DamageClip);
        }

        if(HitPoints <= 0)
        {
            GameObject exp = Instantiate(ExplosionEffect, transform.position, transform.rotation) as GameObject;
            // The explosion is parented to the tank, so it stays with the wreck.
            exp.transform.SetParent(transform);
            tankGunController.enabled = false;
            tankController.enabled = false;
            GameManager.Instance.KillsIncrement();
        }
    }
}
