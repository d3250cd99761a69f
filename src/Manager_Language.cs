/*
 * Holds the chosen language in the static isChinese, which Manager_Display reads through
 * CurrentLanguageIsChinese. Start loads it from SaveSystem (default Chinese) and wires the two
 * toggles to switch it. Every frame, Update pushes the flags into the toggles and rewrites all
 * setting labels in that language. On quit, the static flag is copied into an instance field and
 * this component is passed to SaveSystem.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Manager_Language : MonoBehaviour
{
    public Toggle ChineseToggle;
    public Toggle EnglishToggle;

    /// <summary>
    /// Static, so one value is shared by every instance and can be read without a reference to this
    /// component.
    /// </summary>
    public static bool isChinese;
    /// <summary>
    /// Filled from isChinese only in OnApplicationQuit, just before this instance is saved.
    /// </summary>
    public bool isChineseToSave;
    /// <summary>
    /// Kept as the opposite of isChinese; the Set methods always assign both together.
    /// </summary>
    private bool isEnglish;

    public GameObject SettingText;
    public GameObject DialogueExplainationText;
    public GameObject ClockText;
    public GameObject DisplayText;
    public GameObject LanguageText;
    public GameObject HideText;
    public GameObject SmallText;
    public GameObject MediumText;
    public GameObject LargeText;
    public GameObject HourText;
    public GameObject FishText;
    public GameObject QuitText;
    public GameObject CloseText;

    void Start()
    {
        LanguageManagerData saveData = SaveSystem.LoadLanguageManager();
        if (saveData != null) 
        { 
            isChinese = saveData.isChinese;
        }
        else 
        {
            isChinese = true;
        }
        
        isEnglish = isChinese ? false : true;

        // The listeners ignore the new value: any change event on the Chinese toggle selects
        // Chinese, and any change event on the English toggle selects English.
        ChineseToggle.onValueChanged.AddListener(delegate (bool value)
        {
            SetChineseLanguage();
        });

        EnglishToggle.onValueChanged.AddListener(delegate (bool value)
        {
            SetEnglishLanguage();
        });

    }

    /// <summary>
    /// Labels are rewritten every frame without checking for a change, so a switch shows on the
    /// next frame.
    /// </summary>
    void Update()
    {
        CheckMarkChange();
        if (isChinese) { SetAllWordsToChinese(); }
        else { SetAllWordsToEnglish(); }
    }

    /// <summary>
    /// Re-asserts the checkmarks each frame from the flags, overriding any toggle state that
    /// disagrees with them.
    /// </summary>
    private void CheckMarkChange()
    {
        ChineseToggle.isOn = isChinese;
        EnglishToggle.isOn = isEnglish;
    }

    void SetChineseLanguage()
    {
        isEnglish = false;
        isChinese = true;
    }

    void SetEnglishLanguage()
    {
        isChinese = false;
        isEnglish = true;
    }

    void SetAllWordsToChinese()
    {
        SettingText.GetComponent<TMP_Text>().text = "设置";
        DialogueExplainationText.GetComponent<TMP_Text>().text = "* 鱼缸偶尔显示摸鱼语录, [点击屏幕] 返回时钟";
        ClockText.GetComponent<TMP_Text>().text = "时钟";
        DisplayText.GetComponent<TMP_Text>().text = "显示";
        LanguageText.GetComponent<TMP_Text>().text = "语言";
        HideText.GetComponent<TMP_Text>().text = "隐藏";
        SmallText.GetComponent<TMP_Text>().text = "小";
        MediumText.GetComponent<TMP_Text>().text = "中";
        LargeText.GetComponent<TMP_Text>().text = "大";
        QuitText.GetComponent<TMP_Text>().text = "退出";
        CloseText.GetComponent<TMP_Text>().text = "返回";
        HourText.GetComponent<TMP_Text>().text = "12小时";
        FishText.GetComponent<TMP_Text>().text = "小鱼";
    }

    void SetAllWordsToEnglish() 
    {
        SettingText.GetComponent<TMP_Text>().text = "SETTING";
        DialogueExplainationText.GetComponent<TMP_Text>().text = "* Fish tank sometimes show quotes, [click on screen] return to clock";
        ClockText.GetComponent<TMP_Text>().text = "CLOCK";
        DisplayText.GetComponent<TMP_Text>().text = "DISPLAY";
        LanguageText.GetComponent<TMP_Text>().text = "LANGUAGE";
        HideText.GetComponent<TMP_Text>().text = "HIDE";
        SmallText.GetComponent<TMP_Text>().text = "SMALL";
        MediumText.GetComponent<TMP_Text>().text = "HALF";
        LargeText.GetComponent<TMP_Text>().text = "LARGE";
        QuitText.GetComponent<TMP_Text>().text = "QUIT";
        CloseText.GetComponent<TMP_Text>().text = "RETURN";
        HourText.GetComponent<TMP_Text>().text = "12-HOUR";
        FishText.GetComponent<TMP_Text>().text = "FISH";
    }

    /// <summary>
    /// SettingText gets a fixed 80 whatever the argument, and only the other four labels use
    /// fontsize; the English version fixes it at 60.
    /// </summary>
    void SetCNFontSize(int fontsize)
    {
        SettingText.GetComponent<TMP_Text>().fontSize = 80;
        ClockText.GetComponent<TMP_Text>().fontSize = fontsize;
        DisplayText.GetComponent<TMP_Text>().fontSize = fontsize;
        LanguageText.GetComponent<TMP_Text>().fontSize = fontsize;
        FishText.GetComponent<TMP_Text>().fontSize = fontsize;
    }

    void SetENFontSize(int fontsize)
    {
        SettingText.GetComponent<TMP_Text>().fontSize = 60;
        ClockText.GetComponent<TMP_Text>().fontSize = fontsize;
        DisplayText.GetComponent<TMP_Text>().fontSize = fontsize;
        LanguageText.GetComponent<TMP_Text>().fontSize = fontsize;
        FishText.GetComponent<TMP_Text>().fontSize = fontsize;
    }

    /// <summary>
    /// The static flag is copied into the instance field first, since only this instance is passed
    /// to SaveSystem.
    /// </summary>
    private void OnApplicationQuit()
    {
        isChineseToSave = isChinese;
        SaveSystem.SaveLanguageManager(this);
    }

    public static bool CurrentLanguageIsChinese() { return isChinese; }
}
