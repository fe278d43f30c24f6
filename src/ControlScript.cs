/*
 * Spawns and drives the selected vehicle, and copies its inspector settings into static fields
 * that other scripts read. Start publishes input names, spawn data, camera and tire-mark settings,
 * then schedules StartGame after 0.5 s. StartGame sets vehicleIndex, which lets OnGUI instantiate
 * the vehicle once, apply shift and boost settings, and point the camera and HUD at it. Update
 * computes millisecond frame deltas, handles restart, and puts a vehicle that falls below
 * fallLimit back at the spawn point. UI button handlers forward input to the spawned
 * VehicleParent, so they need a vehicle to exist first.
 */
using UnityEngine;

[System.Serializable]
public class ControlScript : MonoBehaviour
{

    /// <summary>
    /// Frame time in milliseconds scaled by Time.timeScale; e.g. deltaTime 0.02 at timeScale 0.5
    /// gives 10.
    /// </summary>
    static public float delta;
    /// <summary>
    /// Unscaled frame time in milliseconds; the same 0.02 s frame gives 20 whatever the timeScale.
    /// </summary>
    static public float frameDelta;
    /// <summary>
    /// Fixed step times 100, so the default 0.01 s step set in OnGUI gives 1.
    /// </summary>
    static public float fixedDelta;
    public bool noMenu;
    public bool noHud;
    GameObject vehicle;
    /// <summary>
    /// Stays -1 until StartGame or OnGUI copies SelectedVehicle into it, and OnGUI spawns nothing
    /// while it is -1.
    /// </summary>
    int vehicleIndex = -1;
    public GameObject newVehicle;
    public VehicleParent newVehicleScript;
    public GameObject[] vehicles;
    static public Vector3 spawnPoint;
    public Vector3[] spawnPointSet;
    static public Vector3 spawnRot;
    public Vector3[] spawnRotation;
    public Transform mainCam;
    static public Transform cam;
    static public CameraScript camScript;
    public GameObject title;
    bool automaticShift = true;
    int boostType;
    public bool useMetricUnits;
    static public bool metricUnits;
    public bool setBoostPower = true;
    public Transform hud;
    public Material[] hudBoostMaterials;
    HUDScript hudScript;
    static public Material[] boostMaterials;
    /// <summary>
    /// Any vehicle whose y position goes below this height is moved back to the spawn point in
    /// Update.
    /// </summary>
    public float fallLimit = -300;
    static public Transform tireMark;
    public Transform tireMarkObject;
    static public int tireMarkLength;
    public int tireMarkLengthSet = 100;
    static public int tireMarkQuality;
    public int tireMarkQualitySet = 10;
    static public int tireMarkTime;
    public int tireMarkTimeSet = 10000;
    static public string accelAxisStatic;
    static public string gasAxisStatic;
    static public string brakeAxisStatic;
    static public string steerAxisStatic;
    static public string flipAxisStatic;
    static public string rollAxisStatic;
    static public string boostButtonStatic;
    static public string ebrakeButtonStatic;
    static public string upShiftButtonStatic;
    static public string downShiftButtonStatic;
    static public string camAxisXStatic;
    static public string camAxisYStatic;
    static public string changeCamModeButtonStatic;
    static public string changeCamPosButtonStatic;
    static public string lookBackButtonStatic;
    static public string resetButtonStatic;
    static public string respawnButtonStatic;
    static public string restartButtonStatic;
    public string accelAxis = "Accel";
    public string gasAxis = "Gas";
    public string brakeAxis = "Brake";
    public string steerAxis = "Horizontal";
    public string flipAxis = "Vertical";
    public string rollAxis = "Roll";
    public string boostButton = "Boost";
    public string ebrakeButton = "EBrake";
    public string upShiftButton = "UpShift";
    public string downShiftButton = "DownShift";
    public string camAxisX = "CameraX";
    public string camAxisY = "CameraY";
    public string changeCamModeButton = "Camera Mode";
    public string changeCamPosButton = "Camera Pos";
    public string lookBackButton = "Fire2";
    public string resetButton = "Reset";
    public string respawnButton = "Respawn";
    public string restartButton = "Restart";

    public bool isStartGame;
    /// <summary>
    /// Indexes the vehicles array, so it must be less than that array's length when the vehicle
    /// spawns.
    /// </summary>
    public int SelectedVehicle = 12;
    public bool isAutomaticShift = true;
    public int boostTypeNum = 1;
    public int qualityLevelZeroOrOne;
    public bool isMetricUnit;

    public bool ishandBreakSelected;
    public UnityEngine.UI.Image handBreak;
    public Color handBreakButtonColor;

    public GameController Controller;

    public RectTransform Arrow;

    public virtual void Start()
    {
        // Infinity cast to int sets Application.targetFrameRate below.
        float targetFrameRate = Mathf.Infinity;

        // Keeps the button's starting color so HandBreakFunction can restore it when the handbrake
        // is released.
        handBreakButtonColor = handBreak.color;
        Controller = GetComponent(typeof(GameController)) as GameController;
        // Static copies let other scripts read these settings without a reference to this
        // component.
        accelAxisStatic = accelAxis;
        gasAxisStatic = gasAxis;
        brakeAxisStatic = brakeAxis;
        steerAxisStatic = steerAxis;
        flipAxisStatic = flipAxis;
        rollAxisStatic = rollAxis;
        boostButtonStatic = boostButton;
        ebrakeButtonStatic = ebrakeButton;
        upShiftButtonStatic = upShiftButton;
        downShiftButtonStatic = downShiftButton;
        camAxisXStatic = camAxisX;
        camAxisYStatic = camAxisY;
        changeCamModeButtonStatic = changeCamModeButton;
        changeCamPosButtonStatic = changeCamPosButton;
        lookBackButtonStatic = lookBackButton;
        resetButtonStatic = resetButton;
        respawnButtonStatic = respawnButton;
        restartButtonStatic = restartButton;
        // GameConstants.LevelNo selects the spawn position and direction, so both arrays need an
        // entry for every level index.
        spawnPoint = spawnPointSet[GameConstants.LevelNo];
        spawnRot = spawnRotation[GameConstants.LevelNo];
        cam = mainCam;
        boostMaterials = hudBoostMaterials;
        metricUnits = useMetricUnits;
        tireMark = tireMarkObject;
        tireMarkLength = tireMarkLengthSet;
        tireMarkQuality = tireMarkQualitySet;
        tireMarkTime = tireMarkTimeSet;
        if (noMenu && title) title.SetActive(false);
        if (cam) camScript = cam.GetComponent(typeof (CameraScript)) as CameraScript;
        if (hud) hudScript = hud.GetComponent(typeof (HUDScript)) as HUDScript;
        Application.targetFrameRate = (int)targetFrameRate;
        // Delays vehicle selection by half a second; OnGUI spawns the vehicle on its first call
        // after StartGame runs.
        Invoke("StartGame", 0.5f);
    }
    /// <summary>
    /// Like the other click handlers, this needs newVehicleScript, which is only assigned when
    /// OnGUI spawns the vehicle.
    /// </summary>
    public virtual void ReSETClick() => newVehicleScript.ResetBus();

    public virtual void Update()
    {
        delta=Time.deltaTime * 1000 * Time.timeScale;
        frameDelta=Time.deltaTime * 1000;
        if(Input.GetButtonDown(restartButton)) {
            // Time.timeScale is global and survives a scene load, so it is reset before reloading
            // to keep a slowed or paused game from staying that way.
            Time.timeScale = 1;
            Application.LoadLevel(Application.loadedLevel);
        }
        if (newVehicle)
        {
            // Written as a negated >= so that a NaN height also counts as a fall and triggers the
            // reset.
            if (!(newVehicle.transform.position.y >= fallLimit))
            {
                newVehicle.rigidbody.MovePosition(spawnPoint);
                newVehicle.rigidbody.MoveRotation(Quaternion.LookRotation(spawnRot, Vector3.up));
                // Clearing both velocities stops the vehicle from carrying its fall speed or spin
                // into the respawn.
                newVehicle.rigidbody.velocity = Vector3.zero;
                newVehicle.rigidbody.angularVelocity = Vector3.zero;
            }
        }
        // With no menu, nothing in this file spawns a vehicle, so the HUD waits until the camera
        // has a target and then follows it.
        if (hud && noMenu && !noHud)
        {
            if (!hud.gameObject.activeSelf)
            {
                if (camScript.target)
                {
                    hud.gameObject.SetActive(true);
                    hudScript.target = camScript.target;
                    hudScript.Start();
                }
            }
        }
    }

    public virtual void FixedUpdate() => fixedDelta = Time.fixedDeltaTime * 100;

    /// <summary>
    /// Setting vehicleIndex here is what lets OnGUI spawn the vehicle.
    /// </summary>
    virtual public void StartGame()
    {
        isStartGame = true;
        vehicleIndex=SelectedVehicle;
    }

    /// <summary>
    /// Race the bus
    /// </summary>
    /// <param name="raceInput"></param>
    public virtual void RaceClick(float raceInput) => newVehicleScript.RaceController(raceInput);

    /// <summary>
    /// Break and reverse the bus
    /// </summary>
    /// <param name="raceInput"></param>
    public virtual void BreaknReverseClick(float raceInput) => newVehicleScript.BreaknReverseController(raceInput);

    public virtual void ArrowSteeringClick(float aInput) => newVehicleScript.SteeringControl(aInput);

    public virtual void ArrowVerticalClick(float aInput) => newVehicleScript.VerticalInputControl(aInput);

    /// <summary>
    /// Check if the break button is pressed or not and perform accordingly
    /// </summary>
    public virtual void HandBreakFunction()
    {
        // Toggles the handbrake, so each press flips the state: the first press turns the button
        // red and sends input 1 with the button held, the second restores the saved color and
        // sends 0 with it released.
        if (!ishandBreakSelected)
        {
            ishandBreakSelected = true;
            handBreak.color = Color.red;
            HandBreakDownEI(1);
            HandBreakEB(true);
        }
        else
        {
            handBreak.color = handBreakButtonColor;
            ishandBreakSelected = false;
            HandBreakDownEI(0);
            HandBreakEB(false);
        }
    }

    /// <summary>
    /// Performs the EbrakeInput Function
    /// </summary>
    /// <param name="ebrakeInput"></param>
    public virtual void HandBreakDownEI(float ebrakeInput) => newVehicleScript.HandBreakEbrakeInput(ebrakeInput);

    /// <summary>
    /// Used for perform the break press operation 
    /// </summary>
    /// <param name="pressed"></param>
    public virtual void HandBreakEB(bool pressed) => newVehicleScript.HandBreakEbrakeButton(pressed);

    /// <summary>
    /// Used for performing EB button down function
    /// </summary>
    /// <param name="pressed"></param>
    public virtual void HandBreakEBD(bool pressed) => newVehicleScript.HandBreakEbrakeButtonDown(pressed);

    /// <summary>
    /// Performs the boostButton press operation
    /// </summary>
    /// <param name="pressed"></param>
    public virtual void BBPress(bool pressed) => newVehicleScript.boostButtonPress(pressed);

    /// <summary>
    /// Performs the boostButtonDownPress
    /// </summary>
    /// <param name="pressed"></param>
    public virtual void BBDPress(bool pressed) => newVehicleScript.boostButtonDownPress(pressed);

    /// <summary>
    /// Performs the boostButtonUpPress
    /// </summary>
    /// <param name="pressed"></param>
    public virtual void BBUPress(bool pressed) => newVehicleScript.boostButtonUpPress(pressed);

    public virtual void BoostRaceClick(float raceInput) { }

    virtual public void OnGUI()
    {
        // Ties the physics step to the time scale; at timeScale 0.5 the step becomes 0.005 s,
        // which makes fixedDelta 0.5.
        if (!noHud) Time.fixedDeltaTime = Time.timeScale * .01f;
	    // vehicle is assigned when the spawn happens, so this block runs until a vehicle exists
	    // and then stops, which limits spawning to one vehicle.
	    if (!vehicle && !noMenu) {
            // Copies the menu choices on every call while nothing has spawned, so they are applied
            // just before the spawn.
            if (isStartGame)
            {
                vehicleIndex = SelectedVehicle;
                automaticShift = isAutomaticShift;
                boostType = boostTypeNum;
                QualitySettings.SetQualityLevel(qualityLevelZeroOrOne);
                metricUnits = isMetricUnit;
            }
            if (vehicleIndex != -1) {
		        vehicle = vehicles[vehicleIndex];
		        newVehicle = Instantiate(vehicle, spawnPointSet[GameConstants.LevelNo], Quaternion.LookRotation(spawnRotation[GameConstants.LevelNo], Vector3.up)) as GameObject;
		        newVehicleScript = newVehicle.GetComponent(typeof(VehicleParent)) as VehicleParent;
		        newVehicleScript.autoShift = automaticShift;
		        newVehicleScript.boostType = boostType;
                // Only raises the vehicle's own values, never lowers them; with boost type 2, a
                // burn rate of 2 becomes 5 and a power of 1.2 stays 1.2.
                if (setBoostPower) {
			        if (boostType == 2) {
				        newVehicleScript.boostBurnRate = Mathf.Max(5, newVehicleScript.boostBurnRate);
				        newVehicleScript.boostPower = Mathf.Max(0.8f, newVehicleScript.boostPower);
			        }
			        if (boostType == 3) {
				        newVehicleScript.boostBurnRate = Mathf.Max(3, newVehicleScript.boostBurnRate);
			        }
			        if (boostType == 4) {
				        newVehicleScript.boostBurnRate = Mathf.Max(3, newVehicleScript.boostBurnRate);
				        newVehicleScript.boostPower = Mathf.Max(2, newVehicleScript.boostPower);
			        }
		        }
		        // The camera and HUD Start methods are called again so they set themselves up
		        // around the new target.
		        camScript.target = newVehicle.transform;
		        camScript.Start();
		        if (hud && !noHud) {
			        hud.gameObject.SetActive(true);
			        hudScript.target = newVehicle.transform;
			        hudScript.Start();
		        }
                if (title) title.SetActive(false);
	        }
        }
        
    }

    public virtual void Main()
    {

    }
}
