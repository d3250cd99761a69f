/*
 * Drives day and night lighting from the clock hour using TimerHelper. Start snaps the three 2D
 * lights, the grass tint and the day or night background to the current period. FixedUpdate ramps
 * everything over lightChangePeriod seconds whenever the hour's period disagrees with the stone
 * light. The stone light's intensity (0 by day, 0.8 by night) marks which state is in place. When
 * a ramp ends, the backgrounds are swapped.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class Manager_Light : MonoBehaviour
{
    public Light2D lightGlobal;
    public Light2D StoneLayerLight;
    public Light2D FishLayerLight;

    public GameObject grassBackground;
    private SpriteRenderer grassSprite;

    /// <summary>
    /// Ramp length in seconds; the Lerp fraction is currentTime divided by this value.
    /// </summary>
    private float lightChangePeriod = 60f;
    /// <summary>
    /// Grass tint per channel: 0.667 grey at night and full white (1) by day.
    /// </summary>
    private float nightLightRGB = 0.667f;
    private float dayLightRGB = 255f / 255f;

    /// <summary>
    /// Elapsed ramp seconds, shared by both ramps and reset to 0 when either one finishes.
    /// </summary>
    private float currentTime;
    private DateTime currentDayTime;

    public GameObject dayBackground;
    public GameObject nightBackground;

    private DateTime timeNow;
    private int hour;

    void Start()
    {
        timeNow = DateTime.Now;
        hour = timeNow.Hour;

        grassSprite = grassBackground.GetComponent<SpriteRenderer>();

        // For hours 0–23 exactly one of these two tests holds, so only one branch runs.
        if (TimerHelper.IsDayTime(hour))
        {
            lightGlobal.intensity = 0.7f;
            StoneLayerLight.intensity = 0f;
            FishLayerLight.intensity = 0f;
            grassSprite.color = new Color(dayLightRGB, dayLightRGB, dayLightRGB, 1f);
            dayBackground.SetActive(true);
            nightBackground.SetActive(false);
        }

        if (TimerHelper.IsNightTime(hour))
        {
            lightGlobal.intensity = 0.1f;
            StoneLayerLight.intensity = 0.8f;
            FishLayerLight.intensity = 0.3f;
            grassSprite.color = new Color(nightLightRGB, nightLightRGB, nightLightRGB, 1f);
            nightBackground.SetActive(true);
            dayBackground.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        timeNow = DateTime.Now;
        hour = timeNow.Hour;

        // night
        if (TimerHelper.IsNightTime(hour) && StoneLayerLight.intensity != 0.8f)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step. Starting at night leaves
            // the stone light at 0.8 from Start, so no ramp runs.
            currentTime += Time.deltaTime;
            float newStoneLight = Mathf.Lerp(0f, 0.8f, currentTime / lightChangePeriod);
            float newFishLight = Mathf.Lerp(0f, 0.3f, currentTime / lightChangePeriod);
            StoneLayerLight.intensity = newStoneLight;
            FishLayerLight.intensity = newFishLight;
            // Mathf.Lerp clamps its fraction to 0–1. At currentTime 30 the values are halfway
            // (global 0.4, stone 0.4, fish 0.15, grass about 0.83), and past 60 they hold at the
            // night targets.
            lightGlobal.intensity = Mathf.Lerp(0.7f, 0.1f, currentTime / lightChangePeriod);

            float currentRGBValue = Mathf.Lerp(dayLightRGB, nightLightRGB, currentTime / lightChangePeriod);
            grassSprite.color = new Color(currentRGBValue, currentRGBValue, currentRGBValue, 1f);

            // Once every value reaches its night target, the timer resets; with the stone light at
            // 0.8, this branch then stops running.
            if (NightLightChangeFinish(currentRGBValue))
            {
                currentTime = 0;
                dayBackground.SetActive(false);
                nightBackground.SetActive(true);
            }
        }

        // day
        if (TimerHelper.IsDayTime(hour) && StoneLayerLight.intensity != 0f)
        {
            currentTime += Time.deltaTime;
            float newStoneLight = Mathf.Lerp(0.8f, 0f, currentTime / lightChangePeriod);
            float newFishLight = Mathf.Lerp(0.3f, 0f, currentTime / lightChangePeriod);
            StoneLayerLight.intensity = newStoneLight;
            FishLayerLight.intensity = newFishLight;
            // Mirrors the night ramp: global goes from 0.1 to 0.7, stone and fish drop to 0, and
            // the grass returns to white.
            lightGlobal.intensity = Mathf.Lerp(0.1f, 0.7f, currentTime / lightChangePeriod);

            float currentRGBValue = Mathf.Lerp(nightLightRGB, dayLightRGB, currentTime / lightChangePeriod);
            grassSprite.color = new Color(currentRGBValue, currentRGBValue, currentRGBValue, 1f);

            // Finishing the day ramp leaves the stone light at 0, which keeps this branch from
            // running again until night.
            if (DayLightChangeFinish(currentRGBValue))
            {
                currentTime = 0;
                dayBackground.SetActive(true);
                nightBackground.SetActive(false);
            }
        }
    }

    /// <summary>
    /// True once all three lights and the grass value reach the night targets. The global light
    /// and the grass land a rounding step off theirs, so those two are compared approximately.
    /// </summary>
    bool NightLightChangeFinish(float currentRGBValue)
    {
        bool globalLightBool = Mathf.Approximately(lightGlobal.intensity, 0.1f);
        bool stoneLayerLightBool = StoneLayerLight.intensity == 0.8f;
        bool fishLayerLightBool = FishLayerLight.intensity == 0.3f;
        bool currentRGBValueBool = Mathf.Approximately(currentRGBValue, nightLightRGB);
        return globalLightBool && stoneLayerLightBool && fishLayerLightBool && currentRGBValueBool;
    }

    bool DayLightChangeFinish(float currentRGBValue)
    {
        bool globalLightBool = lightGlobal.intensity == 0.7f;
        bool stoneLayerLightBool = StoneLayerLight.intensity == 0;
        bool fishLayerLightBool = FishLayerLight.intensity == 0;
        bool currentRGBValueBool = currentRGBValue == 1f;
        return globalLightBool && stoneLayerLightBool && fishLayerLightBool && currentRGBValueBool;
    }

    private bool IsNightTime()
    {
        return currentDayTime.Hour >= 18 && currentDayTime.Hour <= 24 || currentDayTime.Hour >= 0 && currentDayTime.Hour < 6;
    }

    private bool IsDayTime()
    {
        return currentDayTime.Hour > 6 && currentDayTime.Hour < 18;
    }
}
