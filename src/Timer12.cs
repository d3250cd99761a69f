/*
 * Drives a 12-hour digital clock built from separate text meshes for each hour and minute digit, a
 * separator and AM/PM labels. Awake detects an iPhone or iPad from the device model. Start then
 * scales and repositions the Hour, Minute and Separator children once for that device, and Update
 * rewrites every digit from the system clock each frame. A glow keyword on the digits' font
 * materials is switched on at night and off during the day, with the first hour digit's material
 * holding the current state.
 */
using System;
using TMPro;
using UnityEngine;

public class Timer12 : MonoBehaviour
{
    [SerializeField] TextMeshPro firstMinute;
    [SerializeField] TextMeshPro secondMinute;
    [SerializeField] TextMeshPro firstHour;
    [SerializeField] TextMeshPro secondHour;
    [SerializeField] TextMeshPro seperator;
    [SerializeField] TextMeshPro amText;
    [SerializeField] TextMeshPro pmText;

    DateTime currentTime;

    private bool isIphone = false;
    private bool isIpad = false;

    void Awake()
    {
        //  判断设备类型：     iPhone  或者 iPad 或者 PC
        // 获取当前设备型号，.Contains()意味着是否包含
        string deviceModel = SystemInfo.deviceModel;

        // The two checks are independent; if a model string contained both words, Start would
        // treat the device as an iPhone.
        if (deviceModel.Contains("iPhone")) { isIphone = true; }
        if (deviceModel.Contains("iPad")) { isIpad = true; }
    }


    void Start()
    {
        currentTime = DateTime.Now; // 获取当前的DateTime 类型的时间
        if (isIphone) { iphoneAdaptation(); } // 根据设备类型，适配对应装置
        else if (isIpad) { ipadAdaptation(); }
        else { pcAdaptation(); }
    }

    private void iphoneAdaptation()
    {
        //先全体缩小为原先的 0.45
        const float factor = 0.45f;
        // 目标位置
        const float halfX = 4.5f;
        const float Y = 3.5f;

        //缩放本物体
        Transform thisTransform = base.transform;
        Vector3 thisScale = thisTransform.localScale;
        thisScale.x *= factor;
        thisScale.y *= factor;
        thisScale.z *= factor;
        // The factor multiplies the scale the object already has, so a scene scale of 1 ends at
        // 0.45.
        transform.localScale = thisScale;

        //缩放后
        Transform hour = thisTransform.Find("Hour");
        Transform minute = thisTransform.Find("Minute");
        Transform separator = thisTransform.Find("Separator");
        // Find returns null for a missing child name, which would throw here. After scaling, the
        // hour, separator and minute are placed at world x = -6.5, -5.5 and -4.5, all at y = 3.5,
        // each keeping its own z.
        hour.position = new Vector3(-1 * halfX - 2, Y, hour.position.z);
        minute.position = new Vector3(-1 * halfX, Y, minute.position.z);
        separator.position = new Vector3(-1 * halfX - 1, Y, separator.position.z);
    }

    private void ipadAdaptation()
    {
        //先全体放大为原先的 1.1
        const float factor = 1.1f;
        // 目标位置
        const float X = 2.5f;
        const float Y = 4.9f;

        //缩放本物体
        Transform thisTransform = base.transform;
        Vector3 thisScale = base.transform.localScale;
        thisScale.x *= factor;
        thisScale.y *= factor;
        thisScale.z *= factor;
        base.transform.localScale = thisScale;

        //缩放后
        Transform hour = thisTransform.Find("Hour");
        Transform minute = thisTransform.Find("Minute");
        Transform separator = thisTransform.Find("Separator");
        // Hour and minute sit symmetrically at x = -2.5 and 2.5, and the separator sits just left
        // of centre at -0.25.
        hour.position = new Vector3(-1 * X, Y, hour.position.z);
        minute.position = new Vector3(X, Y, minute.position.z);
        separator.position = new Vector3(-0.25f, Y, separator.position.z);
    }

    private void pcAdaptation()
    {
        //先全体缩小为原先的 0.8
        const float factor = 0.8f;
        // 目标位置
        const float X = 2.5f;
        const float Y = 4.0f;

        //缩放本物体
        Transform thisTransform = base.transform;
        Vector3 thisScale = base.transform.localScale;
        thisScale.x *= factor;
        thisScale.y *= factor;
        thisScale.z *= factor;
        base.transform.localScale = thisScale;

        //缩放后
        Transform hour = thisTransform.Find("Hour");
        Transform minute = thisTransform.Find("Minute");
        Transform separator = thisTransform.Find("Separator");
        hour.position = new Vector3(-1 * X, Y, hour.position.z);
        minute.position = new Vector3(X, Y, minute.position.z);
        separator.position = new Vector3(-0.25f, Y, separator.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        currentTime = DateTime.Now; // 获取当前的DateTime 类型的时间

        int currentHour = currentTime.Hour;
        // Afternoon hours drop by 12, so 15 becomes 3, while 12 stays 12 and midnight stays 0; the
        // midnight case is handled below.
        int currentHourIn12 = currentHour > 12 ? currentHour - 12 : currentHour;  // 12小时制
        int currentMinute = currentTime.Minute;
        string hourstring = currentHourIn12.ToString();
        bool isAM = currentHour < 12;
        string minutestring = currentMinute.ToString();

        // Midnight (hour 0) is shown as 12 by writing both digits directly.
        if (currentHourIn12 == 0)
        {
            firstHour.text = "1";
            secondHour.text = "2";
        }
        else if (currentHourIn12 / 10 == 0)
        {
            // Single-digit hours are zero-padded, so 9 shows as 0 and 9.
            firstHour.text = "0";
            secondHour.text = hourstring[0].ToString();
        }
        else
        {
            firstHour.text = hourstring[0].ToString();
            secondHour.text = hourstring[1].ToString();
        }


        // Minutes use the same padding, so 5 becomes 0 and 5, and 42 becomes 4 and 2.
        if (currentMinute / 10 == 0)
        {
            firstMinute.text = "0";
            secondMinute.text = minutestring[0].ToString();
        }
        else
        {
            firstMinute.text = minutestring[0].ToString();
            secondMinute.text = minutestring[1].ToString();
        }

        // isAM is based on the 24-hour value, so 12:xx counts as PM and 0:xx as AM.
        if (isAM)
        {
            pmText.text = "";
            amText.text = "AM";
        }
        else
        {
            amText.text = "";
            pmText.text = "PM";
        }

        // 判断是否白天并亮起
        if (IsLightUp() == false && TimerHelper.IsNightTime(currentHour)) { LightUpTheTimer(); }
        // Checking IsLightUp first means the keyword changes only when the glow state disagrees
        // with TimerHelper's reading of the hour, not on every frame.
        if (IsLightUp() == true && TimerHelper.IsDayTime(currentHour)) { DarkenTheTimer(); }
    }
    private bool IsLightUp()
    {
        // Only the first hour digit's material is queried; the two methods below always switch all
        // five digit materials together, but not the AM/PM labels.
        return firstHour.fontMaterial.IsKeywordEnabled("GLOW_ON");
    }

    private void LightUpTheTimer()
    {
        firstHour.fontMaterial.EnableKeyword("GLOW_ON");
        secondHour.fontMaterial.EnableKeyword("GLOW_ON");
        firstMinute.fontMaterial.EnableKeyword("GLOW_ON");
        secondMinute.fontMaterial.EnableKeyword("GLOW_ON");
        seperator.fontMaterial.EnableKeyword("GLOW_ON");
    }

    private void DarkenTheTimer()
    {
        firstHour.fontMaterial.DisableKeyword("GLOW_ON");
        secondHour.fontMaterial.DisableKeyword("GLOW_ON");
        firstMinute.fontMaterial.DisableKeyword("GLOW_ON");
        secondMinute.fontMaterial.DisableKeyword("GLOW_ON");
        seperator.fontMaterial.DisableKeyword("GLOW_ON");
    }
}
