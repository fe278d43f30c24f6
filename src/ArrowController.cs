using UnityEngine;

/// <summary>
/// The arrow that shows the way to the next station; ParkingController moves stationNo on.
/// </summary>
[System.Serializable]
public class ArrowController : MonoBehaviour
{
    public GameObject[] stationArr;
    public int stationNo;

    /// <summary>
    /// Turns the arrow to point at stationArr[stationNo].
    /// </summary>
    public virtual void ResetArrow() => transform.LookAt(stationArr[stationNo].transform);
}
