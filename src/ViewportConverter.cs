/*
 * Converts a 0–1 viewport position into pixel coordinates using the current screen size.
 */
using UnityEngine;

[System.Serializable]
public class ViewportConverter : MonoBehaviour
{

    public static Vector2 NormalViewPos(Vector2 pos)
    {
        return new Vector2(pos.x * Screen.width, pos.y * Screen.height);
    }

    public virtual void Main()
    {
        
    }
}
