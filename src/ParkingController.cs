/*
 * Runs a bus stop from a trigger volume. One second after Start it copies the vehicle and its gate
 * objects and cameras from controllerScript. When the bus sits almost still inside the trigger, it
 * applies the handbrake, snaps the bus to one of two poses, switches to a gate camera and starts
 * people boarding or leaving through their MoveToBus components. FixedUpdate then polls those
 * components until every person is done, adds the count to gameController and, a second later,
 * EveryBodyFinish restores driving, disables this stop and advances ArrowHandler to the next
 * station.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;

[Serializable]
public class ParkingController : MonoBehaviour
{
	[HideInInspector]
	public GameObject Bus;
	public bool isReachedAtStop = false;
	public ControlScript controllerScript;
	public GameObject[] People;
	public SoundController GameSounds;
	public Camera MainCamera;
	public GameObject Shade;
	[HideInInspector]public GameObject G1Camera;
	[HideInInspector]public GameObject G2Camera;
	[HideInInspector]public GameObject G1;
	[HideInInspector]public GameObject G2;
	public bool isCheckingStart = false;
	public GameObject point;
	public bool isPickPeople = true;
	public bool isDropPeople = false;
	public GameController gameController;
	public GameObject UpperMenuController;
	public GameObject DriveController;
	public ArrowController ArrowHandler;
	public Transform BusPosition1;
	public Transform BusPosition2;

	public virtual void Start ()
	{
		// Bus and the gate fields stay unset until this delayed call runs, so OnTriggerStay relies
		// on it having happened first.
		Invoke("InitValues",1);
	}
	
public virtual void InitValues ()
{
	DriveController.SetActive(true);
	UpperMenuController.SetActive(true);
	Bus = controllerScript.newVehicle;
	G1Camera = controllerScript.newVehicleScript.Gate1Camera;
	G2Camera = controllerScript.newVehicleScript.Gate2Camera;
	G1 = controllerScript.newVehicleScript.Gate1;
	G2 = controllerScript.newVehicleScript.Gate2;
	for (int i = 0; i < People.Length; i++) {
		// At a drop stop people start hidden; ManageDropPeople shows them again when the bus
		// arrives.
		if (isDropPeople) People[i].SetActive(false);
		else People[i].SetActive(true);
	}
}

public virtual void OnTriggerStay (Collider other) {
	// The dot product is the bus's signed speed along its own forward axis.
	float dot = Vector3.Dot (Bus.rigidbody.velocity, Bus.transform.forward);
	// Counts as stopped when that speed lies in [-0.1, 0.1): 0.05 passes, 0.2 does not.
	// isReachedAtStop latches so this block runs once per arrival.
	if (!(dot >= 0.1f || dot < -0.1f) && !isReachedAtStop) {
		controllerScript.HandBreakDownEI(1);
		controllerScript.HandBreakEB(true);
		isReachedAtStop = true;
		controllerScript.RaceClick(0);
		controllerScript.BreaknReverseClick(0);
		float d1 = Vector3.Distance (point.transform.position ,G1.transform.position);
		float d2 = Vector3.Distance (point.transform.position, G2.transform.position);
		if(GameSounds.GateAudioSource) GameSounds.GateAudioSource.Play();
		// The gate nearer to point picks camera and pose; if both distances are equal, the second
		// gate is used.
		if(d1 < d2)
		{
			Debug.Log("right ");
			MainCamera.enabled = false;
			G1Camera.SetActive(true);
			Bus.transform.position = BusPosition1.position;
			Bus.transform.rotation = BusPosition1.rotation;
		}
		else{
			Debug.Log("Wrong ");
			MainCamera.enabled = false;
			G2Camera.SetActive(true);
			Bus.transform.position = BusPosition2.position;
			Bus.transform.rotation = BusPosition2.rotation;
		}
		if(isPickPeople) ManagePickPeople();
		if(isDropPeople) ManageDropPeople();
		Shade.SetActive(false);
		// Removing the collider after a second stops the trigger from firing again for this stop.
		Destroy(this.gameObject.collider,1);
		DriveController.SetActive(false);
		UpperMenuController.SetActive(false);
	}
}
public virtual void FixedUpdate () {
	// isCheckingStart is set by ManagePickPeople or ManageDropPeople and cleared once everyone has
	// finished.
	if (isCheckingStart && isPickPeople)
		PickPeopleChecking();
	if (isCheckingStart && isDropPeople)
		DropPeopleChecking();
}

public virtual void ManagePickPeople () {
	isCheckingStart = true;
	for (int i = 0; i < People.Length; i++) {
		MoveToBus MTB = People[i].GetComponent<MoveToBus>();
		MTB.isBusReachedAtPoint = true;
	}
}

public virtual void PickPeopleChecking () {
	int count = 0;
	for (int i = 0; i < People.Length; i++) {
		MoveToBus MTB = People[i].GetComponent<MoveToBus>();
		if (MTB.isPoliceInBus) {
			count++;
				Debug.Log("count "+count+"People.Length "+People.Length);
			// count can equal People.Length only when every person's flag is set, which happens at
			// the last index.
			if (count==People.Length) {
				// Clearing the flag first stops FixedUpdate from polling again and scheduling
				// EveryBodyFinish twice.
				isCheckingStart = false;
				gameController.CurrentPickPeople = gameController.CurrentPickPeople+People.Length;
				// Clamped to the goal: with 8 current, 4 people and a goal of 10, 12 becomes 10.
				if(gameController.CurrentPickPeople >= gameController.NoOfPickPeoples)
					gameController.CurrentPickPeople = gameController.NoOfPickPeoples;
				Invoke("EveryBodyFinish",1);
			}
		}
	}
}
public virtual void EveryBodyFinish () {
	Debug.Log("EveryBody up ....");
	MainCamera.enabled = true;
	G1Camera.SetActive(false);
	G2Camera.SetActive(false);
	controllerScript.HandBreakDownEI(0);
	controllerScript.HandBreakEB(false);
	// Deactivating this stop's object takes it out of play after the bus is released.
	gameObject.SetActive(false);
	isCheckingStart = false;
	isReachedAtStop = false;
	DriveController.SetActive(true);
	UpperMenuController.SetActive(true);
	ArrowHandler.stationNo = ArrowHandler.stationNo + 1;
	// Keeps stationNo on the last index: with 5 stations, 5 becomes 4.
	if(ArrowHandler.stationNo >= ArrowHandler.stationArr.Length-1)
		ArrowHandler.stationNo = ArrowHandler.stationArr.Length-1;
	ArrowHandler.ResetArrow();
}

public virtual void ManageDropPeople () {
	isCheckingStart = true;
	for (int i = 0; i < People.Length; i++) {
		People[i].SetActive(true);
		MoveToBus MTB = People[i].GetComponent<MoveToBus>();
		// Positions are reset before isBusStopAtPoint is set, so walking out starts from the reset
		// spot.
		MTB.ResetPosition();
		MTB.isBusStopAtPoint = true;
	}
}

public virtual void DropPeopleChecking () {
	int count = 0;
	for (int i = 0; i < People.Length; i++) {
		MoveToBus MTB = People[i].GetComponent<MoveToBus>();
		if (MTB.isPoliceOutBus) {
			count++;
				Debug.Log("count "+count+"People.Length "+People.Length);
			if (count==People.Length) {
				isCheckingStart = false;
				// Same completion rule as pickup, with the clamp applied against NoOfDropPeoples.
				gameController.CurrentDropPeople = gameController.CurrentDropPeople+People.Length;
				if(gameController.CurrentDropPeople >= gameController.NoOfDropPeoples)
					gameController.CurrentDropPeople = gameController.NoOfDropPeoples;
				Invoke("EveryBodyFinish",1);
			}
		}
	}
}
}
