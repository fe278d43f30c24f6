using UnityEngine;

/// <summary>
/// A person at a stop. ParkingController sets isBusReachedAtPoint to walk them into the bus, or
/// isBusStopAtPoint to walk them from the bus back to where they stood.
/// </summary>
[System.Serializable]
public class MoveToBus : MonoBehaviour
{
    public Transform busDoor;
    public float speed = 2;
    public bool isBusReachedAtPoint;
    public bool isBusStopAtPoint;
    public bool isPoliceInBus;
    public bool isPoliceOutBus;
    Vector3 standPosition;

    public virtual void Start() => standPosition = transform.position;

    public virtual void Update()
    {
        if (isBusReachedAtPoint && !isPoliceInBus && Walk(busDoor.position))
        {
            isPoliceInBus = true;
            gameObject.SetActive(false);
        }
        if (isBusStopAtPoint && !isPoliceOutBus) isPoliceOutBus = Walk(standPosition);
    }

    /// <summary>
    /// Steps towards to in game time, e.g. 2 m in a second at speed 2 and none while paused, and
    /// tells whether it is there.
    /// </summary>
    public virtual bool Walk(Vector3 to)
    {
        Vector3 next = Vector3.MoveTowards(transform.position, to, speed * Time.deltaTime * Time.timeScale);
        transform.position = next;
        return next.Equals(to);
    }

    /// <summary>
    /// Puts the person at the bus door.
    /// </summary>
    public virtual void ResetPosition() => transform.position = busDoor.position;
}
