/*
 * Saves the flags of the display, language, window-size and fish managers as JSON text files under
 * the application's persistent data path, with one file per manager. Each data class copies its
 * manager's flags in its constructor. SaveSystem pairs a save method that writes the whole file
 * with a load method that returns the parsed data or null. Callers treat null as "no saved
 * settings" and choose their own defaults.
 */
using System;
using System.IO;
using UnityEngine;

[System.Serializable]   //使可序列化
public class DisplayManagerData
{
    public bool isTime24;
    public bool isDisplayClock;

    /// <summary>
    /// Takes a snapshot of the manager's bool flags at the moment of saving; later changes to the
    /// manager do not affect this object.
    /// </summary>
    public DisplayManagerData(Manager_Display displayManager)
    {
        isDisplayClock = displayManager.isDisplayClock;
        isTime24 = displayManager.isTime24;
    }
}

[System.Serializable]
public class FishManagerData
{
    public bool isGreyFish;
    public bool isCranberryFish;
    public bool isGoldFish;
    public bool isWhiteFish;
    public bool isPurpleFish;
    public bool isOrangeFish;

    public FishManagerData(Manager_Fish fishManager)
    {
        isGreyFish = fishManager.isGreyFish;
        isCranberryFish = fishManager.isCranberryFish;
        isGoldFish = fishManager.isGoldFish;
        isWhiteFish = fishManager.isWhiteFish;
        isPurpleFish = fishManager.isPurpleFish;
        isOrangeFish = fishManager.isOrangeFish;
    }
}

[System.Serializable]
public class LanguageManagerData
{
    public bool isChinese;

    public LanguageManagerData(Manager_Language languageManager)
    {
        // The stored value comes from the manager's isChineseToSave field, and it is written under
        // the JSON key isChinese, which is what loading reads back.
        isChinese = languageManager.isChineseToSave;
    }
}

public class SaveSystem
{
    public static void SaveDisplayManager(Manager_Display displayManager)
    {
        string path = Application.persistentDataPath + "/displayManager.data";
        DisplayManagerData data = new DisplayManagerData(displayManager);
        // WriteAllText creates or overwrites the file, so each save replaces the previous settings
        // for this manager entirely.
        File.WriteAllText(path, JsonUtility.ToJson(data));  // 将 data （类的信息，里面的变量们的信息）以 JSON 文本存到文件里
    }

    public static DisplayManagerData LoadDisplayManager()
    {
        string path = Application.persistentDataPath + "/displayManager.data";
        // A missing file, and JSON that JsonUtility rejects with an ArgumentException, both yield
        // null; other exceptions, such as I/O errors, reach the caller.
        if (File.Exists(path))
        {
            try
            {
                return JsonUtility.FromJson<DisplayManagerData>(File.ReadAllText(path));     // 读取的是 JSON 文本格式
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    // 语言选择持久化
    public static void SaveLanguageManager(Manager_Language languageManager)
    {
        string path = Application.persistentDataPath + "/languageManager.data";
        LanguageManagerData data = new LanguageManagerData(languageManager);
        File.WriteAllText(path, JsonUtility.ToJson(data));  // 将 data （类的信息，里面的变量们的信息）以 JSON 文本存到文件里
    }

    public static LanguageManagerData LoadLanguageManager()
    {
        string path = Application.persistentDataPath + "/languageManager.data";
        if (File.Exists(path))
        {
            try
            {
                return JsonUtility.FromJson<LanguageManagerData>(File.ReadAllText(path));     // 读取的是 JSON 文本格式
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    // 窗口大小选择持久化
    public static void SaveWindowSizeManager(Manager_WindowSize windowSizeManager)
    {
        string path = Application.persistentDataPath + "/windowSizeManager.data";
        WindowManagerData data = new WindowManagerData(windowSizeManager);
        File.WriteAllText(path, JsonUtility.ToJson(data));  // 将 data （类的信息，里面的变量们的信息）以 JSON 文本存到文件里
    }

    /// <summary>
    /// Manager_WindowSize.Start calls this, and a null result makes it fall back to the medium
    /// size.
    /// </summary>
    public static WindowManagerData LoadWindowSizeManager()
    {
        string path = Application.persistentDataPath + "/windowSizeManager.data";
        if (File.Exists(path))
        {
            try
            {
                return JsonUtility.FromJson<WindowManagerData>(File.ReadAllText(path));     // 读取的是 JSON 文本格式
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    // 鱼状态持久化
    public static void SaveFishManager(Manager_Fish fishManager)
    {
        // Each manager has its own file name, so saving one group of settings never touches
        // another group's file.
        string path = Application.persistentDataPath + "/fishManager.data";
        FishManagerData data = new FishManagerData(fishManager);
        File.WriteAllText(path, JsonUtility.ToJson(data));  // 将 data （类的信息，里面的变量们的信息）以 JSON 文本存到文件里
    }

    public static FishManagerData LoadFishManager()
    {
        string path = Application.persistentDataPath + "/fishManager.data";
        if (File.Exists(path))
        {
            try
            {
                return JsonUtility.FromJson<FishManagerData>(File.ReadAllText(path));     // 读取的是 JSON 文本格式
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
        else
        {
            return null;
        }
    }
}
