using UnityEngine;

/// <summary>
/// Drives a bus from the inputs that ControlScript's buttons hand on. Each input is kept, and
/// FixedUpdate turns them into the rigidbody's speed along the bus's heading.
/// </summary>
[System.Serializable]
public class VehicleParent : MonoBehaviour
{
    public bool autoShift;
    public int boostType;
    /// <summary>
    /// Boost reserve burnt per second of boosting, e.g. 5 empties a reserve of 10 in 2 s.
    /// </summary>
    public float boostBurnRate = 1;
    /// <summary>
    /// Boost acceleration as a share of accel, e.g. 0.8 adds 4 m/s² to an accel of 5.
    /// </summary>
    public float boostPower = 0.5f;
    public float boostReserve = 10;
    public float accel = 5;
    public float brakeDecel = 10;
    public float topSpeed = 15;
    public float reverseSpeed = 5;
    /// <summary>
    /// Degrees turned per metre driven at full steering.
    /// </summary>
    public float steerAngle = 3;
    public GameObject Gate1;
    public GameObject Gate2;
    public GameObject Gate1Camera;
    public GameObject Gate2Camera;
    float raceInput, brakeInput, steerInput, verticalInput, ebrakeInput;
    bool ebrakeButton, boostButton;

    public virtual void RaceController(float input) => raceInput = input;
    public virtual void BreaknReverseController(float input) => brakeInput = input;
    public virtual void SteeringControl(float input) => steerInput = input;
    /// <summary>
    /// Up (1) races, down (-1) brakes and reverses.
    /// </summary>
    public virtual void VerticalInputControl(float input) => verticalInput = input;
    public virtual void HandBreakEbrakeInput(float input) => ebrakeInput = input;
    public virtual void HandBreakEbrakeButton(bool pressed) => ebrakeButton = pressed;
    public virtual void HandBreakEbrakeButtonDown(bool pressed) => ebrakeButton = pressed;
    public virtual void boostButtonPress(bool pressed) => boostButton = pressed;
    public virtual void boostButtonDownPress(bool pressed) { if (pressed) boostButton = true; }
    public virtual void boostButtonUpPress(bool pressed) { if (pressed) boostButton = false; }

    /// <summary>
    /// Stands the bus upright where it is, facing its heading, and stops it.
    /// </summary>
    public virtual void ResetBus()
    {
        Vector3 heading = transform.forward;
        heading.y = 0;
        transform.rotation = Quaternion.LookRotation(heading, Vector3.up);
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
    }

    /// <summary>
    /// The handbrake holds the bus still. Otherwise race accelerates up to topSpeed, brake slows to
    /// a stop and, held at a stop, reverses, boost pushes on while its reserve lasts, and steering
    /// turns the bus by the distance it drives.
    /// </summary>
    public virtual void FixedUpdate()
    {
        float dt = Time.fixedDeltaTime;
        float speed = Vector3.Dot(rigidbody.velocity, transform.forward);
        float race = Mathf.Max(raceInput, verticalInput);
        float brake = Mathf.Max(brakeInput, -verticalInput);
        if (ebrakeInput > 0 || ebrakeButton) speed = 0;
        else
        {
            if (race > 0 && speed < topSpeed) speed = Mathf.Min(topSpeed, speed + accel * race * dt);
            if (brake > 0) speed = speed > 0 ? Mathf.Max(0, speed - brakeDecel * brake * dt) : Mathf.Max(-reverseSpeed, speed - accel * brake * dt);
            if (boostButton && boostReserve > 0)
            {
                speed += accel * boostPower * dt;
                boostReserve -= boostBurnRate * dt;
            }
            transform.rotation = Quaternion.AngleAxis(steerInput * steerAngle * speed * dt, Vector3.up) * transform.rotation;
        }
        rigidbody.velocity = transform.forward * speed;
    }
}
