/*
 * Keeps one of three window-size choices and restores it from the save system at start. It applies
 * the choice as a fraction of the main display's resolution, mirrors it onto three UI toggles
 * every frame, and saves it when the application quits. Start must run before any Set method,
 * because the display width and height it reads are what the Set methods scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Manager_WindowSize : MonoBehaviour
{
    public Toggle SmallWindowToggle;
    public Toggle MiddleWindowToggle;
    public Toggle LargeWindowToggle;

    public bool isSmallWindow;
    public bool isMediumWindow;
    public bool isLargeWindow;
    // 存储主屏幕的宽高
    private float playerScreenWidth;
    private float playerScreenHeight;
    DisplayInfo mainWindowInfo;

    void Start()
    {
        // A null result means there is no save file or it could not be parsed, so the medium
        // default below is used.
        WindowManagerData data = SaveSystem.LoadWindowSizeManager();

        if (data != null)
        {
            isLargeWindow = data.isLargeWindow;
            isMediumWindow = data.isMediumWindow;
            isSmallWindow = data.isSmallWindow;
        }
        else
        {
            // 默认设为中等
            isLargeWindow = false;
            isMediumWindow = true;
            isSmallWindow = false;
        }

        mainWindowInfo = Screen.mainWindowDisplayInfo; // 获取当前设备主窗口（显示器）的显示信息
        playerScreenHeight = mainWindowInfo.height;
        playerScreenWidth = mainWindowInfo.width;

        CheckMarkChange();  // 设置 checkmark 的可见性
        // Loaded flags are not checked for having exactly one true value; small wins over large,
        // and medium is used when neither is set.
        if (isSmallWindow) { SetSmallWindow(); }
        else if (isLargeWindow) { SetLargeWindow(); }
        else { SetMediumWindow(); }
    }

    void Update()
    {
        // The toggles are overwritten from the flags every frame, so a toggle change that does not
        // go through a Set method is undone on the next frame.
        CheckMarkChange();
    }

    private void CheckMarkChange()
    {
        // 设置每个的 checkmark 的可见性

        SmallWindowToggle.isOn = isSmallWindow;
        MiddleWindowToggle.isOn = isMediumWindow;
        LargeWindowToggle.isOn = isLargeWindow;
    }

    public void SetSmallWindow()
    {
        isSmallWindow = true;
        isMediumWindow = false;
        isLargeWindow = false;
        // On a 1920x1080 display this gives 480x270; the integer casts drop any fraction.
        Screen.SetResolution((int)(playerScreenWidth / 4), (int)(playerScreenHeight / 4), FullScreenMode.Windowed);    // 设置分辨率为原来的 1/4（高宽均缩小为1/4）
    }

    public void SetMediumWindow()
    {
        isSmallWindow = false;
        isMediumWindow = true;
        isLargeWindow = false;
        Screen.SetResolution((int)(playerScreenWidth / 2), (int)(playerScreenHeight / 2), FullScreenMode.Windowed);    // 设置分辨率为原来的 1/2（高宽均缩小为1/2）
    }

    public void SetLargeWindow()
    {
        isSmallWindow = false;
        isMediumWindow = false;
        isLargeWindow = true;
        // Large uses the display's full resolution in full-screen window mode rather than windowed
        // mode.
        Screen.SetResolution((int)playerScreenWidth, (int)playerScreenHeight, FullScreenMode.FullScreenWindow);   // 设置分辨率为设备分辨率
    }

    private void OnApplicationQuit()
    {
        SaveSystem.SaveWindowSizeManager(this);
    }
}
