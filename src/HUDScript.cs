using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the target's speed, e.g. 10 m/s as "36 km/h" with ControlScript.metricUnits, else "22 mph".
/// </summary>
[System.Serializable]
public class HUDScript : MonoBehaviour
{
    public Transform target;
    Rigidbody targetBody;
    Text speedText;

    /// <summary>
    /// ControlScript calls this again when it gives the HUD a new target.
    /// </summary>
    public virtual void Start()
    {
        targetBody = target.rigidbody;
        speedText = GetComponent<Text>();
    }

    public virtual void Update()
    {
        float speed = targetBody.velocity.magnitude;
        speedText.text = ControlScript.metricUnits ? (speed * 3.6f).ToString("0") + " km/h" : (speed * 2.23694f).ToString("0") + " mph";
    }
}
