using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A test for each thing the game does, on level 0 as the start builds it.
/// </summary>
public class GameTests
{
    static ControlScript Control => Level0.Control;
    static VehicleParent Bus => Control.newVehicleScript;
    /// <summary>
    /// Signed speed along the heading, so reversing reads negative, unlike the velocity's
    /// magnitude.
    /// </summary>
    static float Speed => Vector3.Dot(Bus.rigidbody.velocity, Bus.transform.forward);

    /// <summary>
    /// Time's fields are static and some tests change them; a fixedDeltaTime left at 0 would skip
    /// every physics step in the frame loop, so both are reset before the level loads.
    /// </summary>
    public GameTests()
    {
        (Time.timeScale, Time.fixedDeltaTime) = (1, 0.02f);
        Level0.Load();
    }

    static void Run(float seconds) => Level0.Run(seconds);

    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{expected} is not {actual}");

    /// <summary>
    /// From the spawn: race to 10 m/s, coast, then brake to a halt, e.g. coasting 1 s stops the bus at
    /// z 25, inside the pick-up stop.
    /// </summary>
    static void DriveAndStop(float coastSeconds)
    {
        Run(1);
        Control.RaceClick(1);
        // Two seconds at accel 5 reach 10 m/s after about 10 m; coasting adds 10 m a second, and
        // braking at 10 m/s² stops the bus about 5 m on, so DriveAndStop(6) ends near z 75, inside
        // the drop-off trigger from z 72 to 88.
        Run(2);
        Control.RaceClick(0);
        Run(coastSeconds);
        Control.BreaknReverseClick(1);
        Run(1.1f);
    }

    /// <summary>
    /// Each row gives the menu's boost type, the prefab's burn rate and power, and the values the
    /// spawned copy must carry; type 3 leaves the prefab's values as they are.
    /// </summary>
    [Theory]
    [InlineData(2, 1, 0.5f, 5, 0.8f)]
    [InlineData(2, 7, 1, 7, 1)]
    [InlineData(3, 1, 0.5f, 3, 0.5f)]
    [InlineData(4, 4, 0.5f, 4, 2)]
    public void StartSpawnsTheChosenBusWithTheMenuChoices(int boostType, float burnRate, float power, float expectedBurnRate, float expectedPower)
    {
        var prefab = Control.vehicles[0].GetComponent<VehicleParent>();
        (prefab.boostBurnRate, prefab.boostPower) = (burnRate, power);
        (Control.spawnPointSet[0], Control.spawnRotation[0]) = (new Vector3(5, 0, 0), new Vector3(1, 0, 0));
        (Control.isAutomaticShift, Control.boostTypeNum, Control.qualityLevelZeroOrOne, Control.isMetricUnit) = (false, boostType, 1, true);
        // No bus exists at 0.4 s but one does at 0.6 s, so the spawn falls due in between.
        Run(0.4f);
        Assert.Null(Bus);
        Run(0.2f);
        // The bus is a copy made by Instantiate, whose remapping makes the copy's gates children
        // of the copy, not of the prefab.
        Assert.NotSame(prefab, Bus);
        Assert.Same(Bus.transform, Bus.Gate1.transform.parent);
        Near(new Vector3(5, 0, 0), Bus.transform.position);
        Near(new Vector3(1, 0, 0), Bus.transform.forward);
        Assert.Equal((false, boostType, expectedBurnRate, expectedPower), (Bus.autoShift, Bus.boostType, Bus.boostBurnRate, Bus.boostPower));
        Assert.Equal((1, true), (QualitySettings.GetQualityLevel(), ControlScript.metricUnits));
        Assert.Same(Bus.transform, ControlScript.camScript.target);
        Assert.True(Control.hud.gameObject.activeSelf);
        Assert.False(Control.title.activeSelf);
        Assert.Equal(("Restart", 100), (ControlScript.restartButtonStatic, ControlScript.tireMarkLength));
    }

    [Fact]
    public void FrameTimingFollowsTheTimeScale()
    {
        Time.timeScale = 0.5f;
        Run(0.04f);
        Assert.Equal((10f, 20f, 0.005f, 0.5f), (ControlScript.delta, ControlScript.frameDelta, Time.fixedDeltaTime, ControlScript.fixedDelta));
        Time.timeScale = 0;
        Run(0.02f);
        Assert.Equal((0f, 20f), (ControlScript.delta, ControlScript.frameDelta));
        (Control.noHud, Time.timeScale) = (true, 1);
        // With noHud the expected fixedDeltaTime is 0, which stops all physics steps in the frame
        // loop until the constructor restores it.
        Run(0.02f);
        Assert.Equal(0f, Time.fixedDeltaTime);
    }

    [Fact]
    public void RestartLoadsTheLevelAgain()
    {
        Run(1);
        var oldBus = Control.newVehicle;
        Time.timeScale = 0.5f;
        Input.pressed.Add("Restart");
        Run(0.02f);
        Assert.Equal(1f, Time.timeScale);
        // The press lasts one frame, and LoadLevel empties the scene, so the old bus leaves
        // Host.objects.
        Assert.DoesNotContain(oldBus, Host.objects);
        Run(1);
        Assert.NotNull(Bus);
    }

    [Theory]
    [InlineData(-301f)]
    [InlineData(float.NaN)]
    public void AFallenBusRespawns(float height)
    {
        Run(1);
        Bus.transform.position = new Vector3(3, height, 3);
        Bus.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
        Bus.rigidbody.velocity = new Vector3(0, -10, 0);
        Run(0.02f);
        Near(Vector3.zero, Bus.transform.position);
        Near(Vector3.forward, Bus.transform.forward);
        Assert.Equal(Vector3.zero, Bus.rigidbody.velocity);
    }

    [Fact]
    public void WithoutTheMenuTheHudFollowsTheCameraTarget()
    {
        Control.noMenu = true;
        Run(1);
        // With noMenu no bus spawns and the HUD stays hidden until the camera has a target.
        Assert.Null(Bus);
        Assert.False(Control.hud.gameObject.activeSelf);
        var target = new GameObject();
        // HUDScript.Start reads the target's rigidbody and Update its velocity, so the target
        // needs one.
        target.AddComponent<Rigidbody>();
        ControlScript.camScript.target = target.transform;
        Run(0.02f);
        Assert.True(Control.hud.gameObject.activeSelf);
        Assert.Same(target.transform, Control.hud.GetComponent<HUDScript>().target);
    }

    [Fact]
    public void ButtonsDriveTheBus()
    {
        Run(1);
        Control.RaceClick(1);
        Run(1);
        Assert.Equal(5, Speed, 1);
        Control.RaceClick(0);
        Control.ArrowSteeringClick(1);
        // At full steering and 5 m/s each step turns 3 × 5 × 0.02 = 0.3°, 7.5° in 0.5 s, so
        // forward.x is about sin 7.5° ≈ 0.13.
        Run(0.5f);
        Assert.True(Bus.transform.forward.x > 0.1f);
        Control.ArrowSteeringClick(0);
        Control.BreaknReverseClick(1);
        // The brake takes 25 steps of 0.2 m/s to reach 0, then the other 25 steps reverse at 0.1
        // m/s each, ending at -2.5 m/s.
        Run(1);
        Assert.Equal(-2.5f, Speed, 1);
        Control.BreaknReverseClick(0);
        // Vertical up races from -2.5 to 2.5 in the second; vertical down then brakes 10 × 0.2 = 2
        // m/s off, leaving 0.5.
        Control.ArrowVerticalClick(1);
        Run(1);
        Assert.Equal(2.5f, Speed, 1);
        Control.ArrowVerticalClick(-1);
        Run(0.2f);
        Assert.Equal(0.5f, Speed, 1);
        Control.ArrowVerticalClick(0);
        // A reserve of 0.5 burnt at 1 a second lasts 25 steps, each adding 5 × 0.5 × 0.02 = 0.05
        // m/s, so 1.25 on top of 0.5.
        Bus.boostReserve = 0.5f;
        Control.BBPress(true);
        Run(1);
        Assert.Equal(1.75f, Speed, 1);
        Bus.transform.rotation = Quaternion.AngleAxis(30, new Vector3(1, 0, 0)) * Bus.transform.rotation;
        Control.ReSETClick();
        Assert.Equal(0, Bus.transform.forward.y, 3);
        Assert.Equal(Vector3.zero, Bus.rigidbody.velocity);
    }

    [Fact]
    public void TheHandbrakeButtonHoldsTheBus()
    {
        Run(1);
        Color colour = Control.handBreak.color;
        Control.RaceClick(1);
        Control.HandBreakFunction();
        Run(0.5f);
        Assert.Equal((Color.red, 0f), (Control.handBreak.color, Speed));
        Control.HandBreakFunction();
        Run(0.5f);
        Assert.Equal(colour, Control.handBreak.color);
        Assert.True(Speed > 0);
        Control.HandBreakEBD(true);
        Run(0.5f);
        Assert.Equal(0f, Speed);
    }

    [Theory]
    [InlineData(false, 0, 2)]
    [InlineData(true, 4, 5)]
    public void APickUpStopParksTheBusAndPeopleBoard(bool tie, int tally, int expectedTally)
    {
        var stop = Level0.PickStop;
        (Level0.Game.CurrentPickPeople, Level0.Game.NoOfPickPeoples) = (tally, 5);
        // With the arrow at (80, 0, 80), facing the drop-off stop at (0, 0, 80) gives forward (-1,
        // 0, 0), proof that it turned to station 1.
        Level0.Arrow.transform.position = new Vector3(80, 0, 80);
        Run(1);
        if (tie) Bus.Gate2.transform.position = Bus.Gate1.transform.position;
        DriveAndStop(1);
        var parkedAt = tie ? stop.BusPosition2 : stop.BusPosition1;
        Assert.Equal((!tie, tie), (Bus.Gate1Camera.activeSelf, Bus.Gate2Camera.activeSelf));
        Assert.False(stop.MainCamera.enabled || stop.Shade.activeSelf || stop.DriveController.activeSelf);
        Assert.True(Level0.Sounds.GateAudioSource.isPlaying);
        Run(1);
        // With the trigger collider gone, the frame loop sends the stop no more OnTriggerStay
        // calls.
        Assert.Null(stop.gameObject.collider);
        Near(parkedAt.position, Bus.transform.position);
        // Each person stands 5 m from the door, (6, 0, 0) or (6, 0, 6) against (2, 0, 3) in the
        // stop's frame, so at speed 2 the walk takes 2.5 s.
        Run(1.9f);
        Assert.All(stop.People, person => Assert.False(person.activeSelf));
        Assert.Equal(expectedTally, Level0.Game.CurrentPickPeople);
        Assert.False(stop.MainCamera.enabled);
        Run(1);
        Assert.True(stop.MainCamera.enabled && stop.DriveController.activeSelf && !Bus.Gate1Camera.activeSelf);
        Assert.False(stop.gameObject.activeSelf);
        Assert.Equal(1, Level0.Arrow.stationNo);
        Near(new Vector3(-1, 0, 0), Level0.Arrow.transform.forward);
        Control.RaceClick(1);
        Run(0.5f);
        Assert.True(Speed > 0);
    }

    [Theory]
    [InlineData(0, 0, 2, true)]
    [InlineData(1, 4, 5, false)]
    public void ADropOffStopLetsPeopleOut(int station, int tally, int expectedTally, bool gateClip)
    {
        var people = Level0.DropStop.People;
        if (!gateClip) Level0.Sounds.GateAudioClip = null;
        Vector3 standing = people[0].transform.position;
        (Level0.Arrow.stationNo, Level0.Game.CurrentDropPeople, Level0.Game.NoOfDropPeoples) = (station, tally, 5);
        Run(1.5f);
        Assert.False(people[0].activeSelf);
        DriveAndStop(6);
        // The bus passed the pick-up stop at speed, so that stop did not take it.
        Assert.Equal(0, Level0.Game.CurrentPickPeople);
        Assert.True(people[0].activeSelf);
        Run(4);
        Near(standing, people[0].transform.position);
        Assert.Equal(expectedTally, Level0.Game.CurrentDropPeople);
        Assert.Equal(1, Level0.Arrow.stationNo);
    }

    [Fact]
    public void SoundsGetASourceForEachClip()
    {
        var sounds = Level0.Sounds;
        var kept = sounds.GateAudioSource = sounds.gameObject.AddComponent<AudioSource>();
        sounds.GateAudioClip = null;
        Run(0.02f);
        Assert.Same(sounds.ButtonAudioClip, sounds.ButtonAudioSource.clip);
        Assert.Same(sounds.gameObject, sounds.HornAudioSource.gameObject);
        Assert.Equal((0.3f, true), (sounds.policeSirenAudioSource.volume, sounds.policeSirenAudioSource.loop));
        Assert.Same(kept, sounds.GateAudioSource);
    }

    [Fact]
    public void TheHudShowsTheSpeedInTheChosenUnits()
    {
        Run(1);
        // FixedUpdate rebuilds the velocity from its part along the heading; the bus faces +z, so
        // the 10 m/s set here lasts through every physics step.
        Bus.rigidbody.velocity = new Vector3(0, 0, 10);
        Run(0.02f);
        Assert.Equal("22 mph", Control.hud.GetComponent<UnityEngine.UI.Text>().text);
        ControlScript.metricUnits = true;
        Run(0.02f);
        Assert.Equal("36 km/h", Control.hud.GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void ViewportPositionTurnsIntoPixels()
    {
        (Screen.width, Screen.height) = (1920, 1080);
        Vector2 pixels = ViewportConverter.NormalViewPos(new Vector2(0.5f, 0.25f));
        Assert.Equal((960f, 270f), (pixels.x, pixels.y));
    }
}
