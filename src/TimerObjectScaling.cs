/*
 * Multiplies this object's scale on all three axes by one factor from
 * ScreenHelper.GetTimerObjectScale at start, keeping its proportions; a factor of 0.5 turns
 * (2,2,1) into (1,1,0.5).
 */
using UnityEngine;

public class TimerObjectScaling : MonoBehaviour
{
    private Transform objectTransform;

    void Start()
    {
        objectTransform = this.transform;
        float scale = ScreenHelper.GetTimerObjectScale();
        Vector3 newScale = objectTransform.localScale;
        newScale.x *= scale;
        newScale.y *= scale;
        newScale.z *= scale;
        objectTransform.localScale = newScale;
    }
}
