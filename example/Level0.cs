// The host's part for level 0: the engine's stand-in runs the scripts, and this builds the level as
// its scene would hold it, then plays typed commands (see README).
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Level0
{
    public static ControlScript Control;
    public static GameController Game;
    public static SoundController Sounds;
    public static ArrowController Arrow;
    public static ParkingController PickStop, DropStop;
    static GameObject driveControls, upperMenu;

    /// <summary>
    /// Registers level 0 with the engine and loads it.
    /// </summary>
    public static void Load()
    {
        Application.levels[0] = Build;
        Application.LoadLevel(0);
    }

    /// <summary>
    /// The scene: the inspector's values, the scripts do the rest. The bus spawns at the origin
    /// facing +z, the pick-up stop is at z 30 and the drop-off stop at z 80.
    /// </summary>
    public static void Build()
    {
        var control = new GameObject();
        Control = control.AddComponent<ControlScript>();
        Game = control.AddComponent<GameController>();
        (Game.NoOfPickPeoples, Game.NoOfDropPeoples) = (2, 2);
        Control.spawnPointSet = new[] { Vector3.zero };
        Control.spawnRotation = new[] { Vector3.forward };
        Control.SelectedVehicle = 0;
        Control.handBreak = new GameObject().AddComponent<Image>();
        Control.handBreak.color = new Color(1, 1, 1, 1);
        Control.title = new GameObject();
        var hud = new GameObject();
        hud.AddComponent<HUDScript>();
        hud.AddComponent<Text>();
        hud.SetActive(false);
        Control.hud = hud.transform;
        var camera = new GameObject();
        camera.AddComponent<CameraScript>();
        var mainCamera = camera.AddComponent<Camera>();
        Control.mainCam = camera.transform;

        var bus = new GameObject();
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<Collider>().size = new Vector3(2.5f, 3, 10);
        var vehicle = bus.AddComponent<VehicleParent>();
        vehicle.Gate1 = Place(bus, new Vector3(1.25f, 0, 3));
        vehicle.Gate2 = Place(bus, new Vector3(1.25f, 0, -2));
        vehicle.Gate1Camera = Place(vehicle.Gate1, new Vector3(2, 2, 0));
        vehicle.Gate2Camera = Place(vehicle.Gate2, new Vector3(2, 2, 0));
        vehicle.Gate1Camera.AddComponent<Camera>();
        vehicle.Gate2Camera.AddComponent<Camera>();
        vehicle.Gate1Camera.SetActive(false);
        vehicle.Gate2Camera.SetActive(false);
        Host.Prefab(bus);
        Control.vehicles = new[] { bus };

        Sounds = new GameObject().AddComponent<SoundController>();
        (Sounds.ButtonAudioClip, Sounds.policeSirenAudioClip, Sounds.GateAudioClip, Sounds.HornAudioClip) = (new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip());
        Arrow = new GameObject().AddComponent<ArrowController>();
        (driveControls, upperMenu) = (new GameObject(), new GameObject());
        PickStop = Stop(30, mainCamera);
        DropStop = Stop(80, mainCamera);
        DropStop.isPickPeople = false;
        DropStop.isDropPeople = true;
        Arrow.stationArr = new[] { PickStop.gameObject, DropStop.gameObject };
    }

    static GameObject Place(GameObject parent, Vector3 localPosition)
    {
        var child = new GameObject();
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// A stop at z on the right of the road: its trigger covers the lane from z - 8 to z + 8, and its
    /// point is by the front door of a bus parked at BusPosition1.
    /// </summary>
    static ParkingController Stop(float z, Camera mainCamera)
    {
        var stop = new GameObject();
        stop.transform.position = new Vector3(0, 0, z);
        var box = stop.AddComponent<Collider>();
        (box.isTrigger, box.size) = (true, new Vector3(4, 4, 16));
        var parking = stop.AddComponent<ParkingController>();
        parking.controllerScript = Control;
        parking.gameController = Game;
        parking.GameSounds = Sounds;
        parking.ArrowHandler = Arrow;
        parking.MainCamera = mainCamera;
        parking.point = Place(stop, new Vector3(4, 0, 3));
        parking.BusPosition1 = Place(stop, Vector3.zero).transform;
        parking.BusPosition2 = Place(stop, new Vector3(0, 0, 5)).transform;
        parking.Shade = Place(stop, new Vector3(5, 0, 0));
        parking.UpperMenuController = upperMenu;
        parking.DriveController = driveControls;
        var door = Place(stop, new Vector3(2, 0, 3)).transform;
        parking.People = new[] { Person(stop, door, 0), Person(stop, door, 6) };
        return parking;
    }

    static GameObject Person(GameObject stop, Transform door, float z)
    {
        var person = Place(stop, new Vector3(6, 0, z));
        person.AddComponent<MoveToBus>().busDoor = door;
        return person;
    }

    /// <summary>
    /// Reads a command a line until input ends: NAME [VALUE] calls ControlScript's method or sets its
    /// field, "press BUTTON" presses an input button for the next frame, "wait SECONDS" runs frames
    /// for that long and prints the state.
    /// </summary>
    public static void Main()
    {
        Load();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0) Run(words[0], words.Length > 1 ? words[1] : null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(line + ": " + (e.InnerException ?? e).Message);
            }
        }
    }

    static void Run(string name, string value)
    {
        object Value(Type type) => Convert.ChangeType(value ?? throw new ArgumentException("a value is missing"), type, CultureInfo.InvariantCulture);
        MethodInfo method = typeof(ControlScript).GetMethod(name);
        FieldInfo field = typeof(ControlScript).GetField(name);
        if (name == "press") Input.pressed.Add(value ?? throw new ArgumentException("a button is missing"));
        else if (name == "wait") Wait((float)Value(typeof(float)));
        else if (method != null) method.Invoke(Control, Array.ConvertAll(method.GetParameters(), p => Value(p.ParameterType)));
        else if (field != null && !field.IsStatic) field.SetValue(Control, Value(field.FieldType));
        else throw new ArgumentException("unknown command");
    }

    /// <summary>
    /// Runs frames of 0.02 s for seconds, e.g. 50 frames for 1 s.
    /// </summary>
    public static void Run(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds / 0.02f); frame++) Host.Frame(0.02f);
    }

    static void Wait(float seconds)
    {
        Run(seconds);
        var bus = Control.newVehicle;
        Console.WriteLine(FormattableString.Invariant($"t {Time.time:F2} bus {(bus ? bus.transform.position + " speed " + bus.rigidbody.velocity.magnitude.ToString("F1", CultureInfo.InvariantCulture) : "none")} hud \"{Control.hud.GetComponent<Text>().text}\" picked {Game.CurrentPickPeople} dropped {Game.CurrentDropPeople} station {Arrow.stationNo}"));
    }
}
