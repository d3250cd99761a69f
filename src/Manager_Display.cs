/*
 * Swaps the clock for an occasional quote. Start loads the 24-hour and show-clock flags from
 * SaveSystem (both default to true), syncs the two toggles, and wires them to flip those flags.
 * Each frame Update reads the time; when the minute reaches frozenPoint, both clock objects hide
 * and a quote shows until a click or about frozenTime seconds. Then Time24 or Time12 returns. The
 * flags are saved on quit.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Manager_Display : MonoBehaviour
{
    public static string chosenWord = "";

    public GameObject dialogue;
    public GameObject dialogueTextBox;

    private bool isChinese;

    public GameObject Time24;
    public GameObject Time12;

    public Toggle Time12ModeToggle;
    public Toggle HideClockToggle;

    [NonSerialized]
    public bool isDisplayClock;
    [NonSerialized]
    public bool isTime24;
    
    private DateTime currentTime;
    private int hour;
    private int prevhour;
    private int minute;
    private int prevminute;

    private bool isIphone;
    private bool isIpad;

    /// <summary>
    /// Seconds the current quote has been on screen, summed from Time.deltaTime and reset to 0 when
    /// the clock returns.
    /// </summary>
    private float dialogueTimer;
    private bool currentDisplayClock = true;
    /// <summary>
    /// Minute of the hour (0–59) at which the next quote appears.
    /// </summary>
    private int frozenPoint;
    private float frozenTime = 30;


    void Start()
    {
        currentTime = DateTime.Now;
        hour = currentTime.Hour;
        minute = currentTime.Minute;
        prevhour = hour;
        prevminute = minute;

        DisplayManagerData loadData = SaveSystem.LoadDisplayManager();
        if (loadData != null)
        {
            isTime24 = loadData.isTime24;
            isDisplayClock = loadData.isDisplayClock;
        }
        else
        {
            isTime24 = true;
            isDisplayClock = true;
        }

        dialogueTextBox.GetComponent<TMP_Text>().text = "";

        // Range(1, 6) on ints yields 1–5, so the first quote comes 1–5 minutes after start,
        // wrapping past the hour: minute 58 plus 4 gives minute 2.
        frozenPoint = (minute + UnityEngine.Random.Range(1, 6)) % 60;

        // The toggles are set before the listeners below are added, so this initial sync cannot
        // fire them and flip the flags.
        CheckMarkChange();
        isIphone = SystemInfo.deviceModel.Contains("iPhone");
        isIpad = SystemInfo.deviceModel.Contains("iPad");
        if (isIphone)
        {
            iphoneAdaptation();
        }
        else if (isIpad)
        {
            ipadAdaptation();
        }
        else
        {
            pcAdaptation();
        }

        Time12ModeToggle.onValueChanged.AddListener(delegate (bool value)
        {
            Set12HourMode();
        });

        HideClockToggle.onValueChanged.AddListener(delegate (bool value)
        {
            SetDisplayMode();
        });
    }

    private void iphoneAdaptation()
    {
        dialogue.transform.position = new Vector3(-1.7f, 2f, 0f);
        dialogueTextBox.GetComponent<TMP_Text>().fontSize = 7f ;
        dialogueTextBox.GetComponent<TMP_Text>().alignment = TextAlignmentOptions.Left;
        dialogueTextBox.GetComponent<RectTransform>().sizeDelta = new Vector2(12f, 2f);
    }

    private void ipadAdaptation()
    {
        dialogue.transform.position = new Vector3(0, 2f, 0f);
        dialogueTextBox.GetComponent<TMP_Text>().fontSize = 7f;
        dialogueTextBox.GetComponent<TMP_Text>().alignment = TextAlignmentOptions.Center;
        dialogueTextBox.GetComponent<RectTransform>().sizeDelta = new Vector2(12f, 2f);
    }

    private void pcAdaptation()
    {
        dialogue.transform.position = new Vector3(0, 2f, 0f);
        dialogueTextBox.GetComponent<TMP_Text>().fontSize = 6f;
        dialogueTextBox.GetComponent<TMP_Text>().alignment = TextAlignmentOptions.Center;
        dialogueTextBox.GetComponent<RectTransform>().sizeDelta = new Vector2(13f, 2f);
    }

    private void CheckMarkChange()
    {
        // Both mappings are inverted: the 12-hour toggle is on when isTime24 is false, and the
        // hide toggle is on when isDisplayClock is false.
        Time12ModeToggle.isOn = isTime24 ? false : true;
        HideClockToggle.isOn = isDisplayClock ? false : true;
    }

    void Update()
    {
        isChinese = Manager_Language.CurrentLanguageIsChinese();

        currentTime = DateTime.Now;
        hour = currentTime.Hour;
        minute = currentTime.Minute;

        if (isDisplayClock)
        {
            if(currentDisplayClock)
            {
                bool isFrozenTime = minuteTimer();
                
                // Once minuteTimer reports the quote minute, the rest of this frame is skipped and
                // the quote branch takes over on the next frame.
                if (isFrozenTime)
                {
                    currentDisplayClock = false;
                    return;
                }

                // Clearing the text here lets the quote branch find an empty box and pick a fresh
                // quote next time.
                dialogueTextBox.GetComponent<TMP_Text>().text = "";
                if (isTime24)
                {
                    SetDisplayTime24();
                }
                else
                {
                    SetDisplayTime12();
                }
            }
            else
            {
                // Flooring makes the timeout fire on the first frame whose total lies in [30, 31);
                // a click ends the quote at any time.
                if (Input.GetMouseButtonDown(0) || Mathf.Floor(dialogueTimer) == frozenTime)
                {
                    dialogueTimer = 0;
                    currentDisplayClock = true;
                    return;
                }
                    
                SetHideClock();

                // Only an empty box gets a quote, so one quote is chosen per quote period rather
                // than one per frame.
                if (dialogueTextBox.GetComponent<TMP_Text>().text.Length == 0)
                {
                    dialogueTextBox.GetComponent<TMP_Text>().text = PickWords();
                }
                dialogueTimer += Time.deltaTime;
            }
            
        }
        else
        {
            SetHideClock();
        }

    }

    private bool hourTimer()
    {
        if (prevhour != hour)
        {
            prevhour = hour;
            return true;
        }
        return false;
    }

    private bool minuteTimer()
    {
        bool isFrozenTime = minute == frozenPoint;
        // Moving frozenPoint at once makes this true on only one frame of the matching minute.
        // Range(15, 26) adds 15–25 minutes, so from minute 50 plus 20 the next quote comes at
        // minute 10.
        if (isFrozenTime) frozenPoint = (minute + UnityEngine.Random.Range(15, 26)) % 60;
        return isFrozenTime;
    }

    public void SetDisplayMode()
    {
        isDisplayClock = !isDisplayClock;
    }

    public void Set12HourMode()
    {
        isTime24 = !isTime24;
    }

    private void SetHideClock()
    {
        if(Time12.activeSelf) { Time12.SetActive(false); }
        if(Time24.activeSelf) { Time24.SetActive(false); }
    }

    private void SetDisplayTime24()
    {
        if (Time12.activeSelf) { Time12.SetActive(false); }
        if (!Time24.activeSelf) { Time24.SetActive(true); }
    }

    private void SetDisplayTime12()
    {
        if (Time24.activeSelf) { Time24.SetActive(false); }
        if (!Time12.activeSelf) { Time12.SetActive(true); }
    }

    /// <summary>
    /// Both languages are drawn from on every call; if the pick for the current language is empty,
    /// the fixed English quote below is used.
    /// </summary>
    private string PickWords()
    {
        string pickedChineseWord = DialoguesOnly.PickChineseWord();
        string pickedEnglishWord = DialoguesOnly.PickEnglishWord();
        
        if (isChinese && pickedChineseWord.Length > 0) { return pickedChineseWord; }
        else if (!isChinese && pickedEnglishWord.Length > 0) { return pickedEnglishWord; }
        return "\"Yesterday you said tomorrow.\"";
    }

    private void OnApplicationQuit()
    {
        SaveSystem.SaveDisplayManager(this);
    }
}
