/*
 * Multiplies the object's local scale on all three axes by ScreenHelper's screen factor once at
 * Start, so factor 1.2 turns scale 1 into 1.2.
 */
using UnityEngine;

public class ObjectScaling : MonoBehaviour
{
    private void Start()
    {
        this.objectTransform = base.transform;
        float scale = ScreenHelper.GetObjectScale();
        Vector3 localScale = this.objectTransform.localScale;
        localScale.x *= scale;
        localScale.y *= scale;
        localScale.z *= scale;
        this.objectTransform.localScale = localScale;
    }

    private Transform objectTransform;
}
