/*
 * Derives world-space screen size and movement ranges from the main camera, relative to a 10-high
 * 16:9 reference view. The static fields are computed once, on first access, from Camera.main and
 * the current resolution. For orthographic size 5 at 1920×1080, the height is 10 and the width
 * 17.78, so xSlopeRange is 3, ySlopeRange is 1 and the object scale is 1.
 */
using UnityEngine;

public static class ScreenHelper
{
    /// <summary>
    /// Needs a main camera at first access. Later camera or resolution changes are not picked up by
    /// these stored values.
    /// </summary>
    public static float orthographicSize = Camera.main.orthographicSize;

    public static float screenHeight = ScreenHelper.orthographicSize * 2f;

    public static float screenWidth = ScreenHelper.orthographicSize * 2f * Screen.width / Screen.height;

    public static float ratio_16_9 = 1.7777778f;

    public static float originHeight = 10f;

    public static float originWidth = ScreenHelper.originHeight * ScreenHelper.ratio_16_9;

    public static float GetScreenHight()
    {
        return screenHeight;
    }

    public static float GetScreenWidth()
    {
        return screenWidth;
    }

    public static float GetXSlopeRange()
    {
        return screenWidth * (3f / originWidth);
    }

    public static float GetYSlopeRange()
    {
        return screenHeight * (1f / originHeight);
    }

    public static float GetXShockedMaxSlopeRange()
    {
        // The reference width cancels out, so this always returns 6, and the minimum below always
        // returns 4, whatever the screen size.
        return originWidth * (6f / originWidth);
    }

    public static float GetXShockedMinSlopeRange()
    {
        return originWidth * (4f / originWidth);
    }

    public static float GetObjectScale()
    {
        // Using the smaller dimension keeps objects in proportion on both wide and tall screens.
        return Mathf.Min(screenHeight, screenWidth) * (1f / originHeight);
    }

    public static float GetTimerObjectScale()
    {
        return screenWidth * (1.2f / originWidth);
    }
}
