using UnityEngine;

/// <summary>
/// Keeps the level's tallies of people, e.g. CurrentPickPeople 2 of NoOfPickPeoples 4. It sits on
/// ControlScript's object, and each ParkingController adds to it.
/// </summary>
[System.Serializable]
public class GameController : MonoBehaviour
{
    public int CurrentPickPeople;
    public int NoOfPickPeoples;
    public int CurrentDropPeople;
    public int NoOfDropPeoples;
}
