using UnityEngine;

/// <summary>
/// Follows target from behind and above, e.g. 10 behind and 4 above a bus facing forward. With no
/// target it does nothing.
/// </summary>
[System.Serializable]
public class CameraScript : MonoBehaviour
{
    public Transform target;
    public float distance = 10;
    public float height = 4;

    /// <summary>
    /// ControlScript calls this again when it gives the camera a new target.
    /// </summary>
    public virtual void Start() => LateUpdate();

    public virtual void LateUpdate()
    {
        if (!target) return;
        transform.position = target.position - target.forward * distance + Vector3.up * height;
        transform.LookAt(target);
    }
}
