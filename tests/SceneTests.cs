/*
 * Drives the whole tank scene frame by frame and checks what a user would see: clock texts,
 * toggles, lights, window size, fish and the quote box. Each test builds a TankScene through
 * Start, which points saving at a folder owned by this test instance and then steps the loop in
 * 0.02 s frames. UI changes go through toggle setters or button events, clicks go through Input,
 * and the time of day is set through the static TimerHelper bounds. Persistence tests quit and
 * call Start again on the same folder, so the second scene must load what the first one saved. The
 * last test runs the built program as a separate process over stdin and stdout.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    /// <summary>
    /// xUnit makes a new class instance for each test, so each test gets its own empty temp folder
    /// and saved files do not carry over between tests.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// A scene that saves into this test's own folder, run for its first frames.
    /// </summary>
    private TankScene Start()
    {
        // Set before the scene is built, because a second scene started on the same folder reads
        // the settings saved there.
        Application.persistentDataPath = folder;
        TankScene scene = new TankScene();
        // These frames let start-up logic and the first clock update run before any assertion.
        Frames(0.1f);
        return scene;
    }

    private static void Frames(float seconds)
    {
        // Steps of 0.02 s until the summed time reaches seconds; float rounding can add or drop
        // one step at the end, and 0.02 gives exactly one step.
        for (float passed = 0f; passed < seconds; passed += 0.02f)
        {
            Loop.Step(0.02f);
        }
    }

    private static void Click(TankScene scene, string toggle)
    {
        // Flipping always differs from the current value, so the Toggle setter always fires
        // onValueChanged, as a real click would.
        scene.Get<Toggle>(toggle).isOn = !scene.Get<Toggle>(toggle).isOn;
        Frames(0.1f);
    }

    private static void Press(TankScene scene, string button)
    {
        // Calls the listeners directly, with no mouse position involved; the frames that follow
        // let the scene react.
        scene.Get<Button>(button).onClick.Invoke();
        Frames(0.1f);
    }

    private static string Shown(TankScene scene, string clock)
    {
        TextMeshPro[] texts = scene.ClockTexts(clock);
        // Joins the first five texts; in the start test, Time24 must read as HH:mm.
        return texts[0].text + texts[1].text + texts[2].text + texts[3].text + texts[4].text;
    }

    private static void Quote(TankScene scene)
    {
        // Sets the private frozenPoint to the current minute through reflection; the tests rely on
        // this making the display manager show a quote within the following frames.
        typeof(Manager_Display).GetField("frozenPoint", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(scene.Manager.GetComponent<Manager_Display>(), DateTime.Now.Minute);
        Frames(0.1f);
    }

    /// <summary>
    /// Runs the test with the current hour counted as day or as night, then restores the bounds.
    /// </summary>
    internal static void AtHour(bool day, Action test)
    {
        try
        {
            // With DAY_HOUR at 0 and NIGHT_HOUR at 24, every hour from 0 to 23 counts as day; with
            // both at 24, no hour does, so the current hour is night.
            TimerHelper.DAY_HOUR = day ? 0 : 24;
            TimerHelper.NIGHT_HOUR = 24;
            test();
        }
        finally
        {
            // Restores the 6 and 18 bounds that ScriptTests checks; TimerHelper is static and
            // tests run one at a time, so a leftover value would change every later test.
            TimerHelper.DAY_HOUR = 6;
            TimerHelper.NIGHT_HOUR = 18;
        }
    }

    [Fact]
    public void StartKeepsTheScreenAwakeShowsTheTimeAndScales()
    {
        TankScene scene = Start();
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // The minute may turn between the scene's frames and this line, so the previous minute is
        // accepted as well.
        Assert.Contains(Shown(scene, "Time24"), new[] { DateTime.Now.ToString("HH:mm"), DateTime.Now.AddMinutes(-1).ToString("HH:mm") });
        Assert.True(scene.Get<ParticleSystem>("Bubbles").isPlaying);
        // Scales come from float arithmetic, so they are compared to four decimals; the fish's x
        // scale may be negative, so only its magnitude is checked.
        Assert.Equal(0.8f * ScreenHelper.GetTimerObjectScale(), scene.Find("Time24").transform.localScale.y, 4);
        Assert.Equal(ScreenHelper.GetObjectScale(), Math.Abs(scene.Find("GoldFish").transform.localScale.x), 4);
    }

    [Fact]
    public void ClockTogglesSwitchToTwelveHoursAndHideTheClockAndAreSaved()
    {
        TankScene scene = Start();
        // Opens the settings panel first, following the user's path to the toggles.
        Press(scene, "SettingButton");
        Click(scene, "Time12ModeToggle");
        Assert.False(scene.Find("Time24").activeSelf);
        Assert.True(scene.Find("Time12").activeSelf);
        // Texts 5 and 6 of Time12 together hold the AM or PM marker.
        Assert.Equal(DateTime.Now.Hour < 12 ? "AM" : "PM", scene.ClockTexts("Time12")[5].text + scene.ClockTexts("Time12")[6].text);
        Click(scene, "HideClockToggle");
        Assert.False(scene.Find("Time24").activeSelf || scene.Find("Time12").activeSelf);
        // Quitting saves the settings; the next Start reads them back from the same folder.
        Application.Quit();

        scene = Start();
        Assert.True(scene.Get<Toggle>("Time12ModeToggle").isOn && scene.Get<Toggle>("HideClockToggle").isOn);
        Assert.False(scene.Find("Time24").activeSelf || scene.Find("Time12").activeSelf);
    }

    [Fact]
    public void QuoteTakesTheClocksPlaceUntilAClick()
    {
        TankScene scene = Start();
        Quote(scene);
        Assert.False(scene.Find("Time24").activeSelf);
        // The quote must start with a quotation mark and contain a CJK ideograph, since Chinese is
        // the default language.
        Assert.Matches("^\".*[\u4e00-\u9fff]", scene.Get<TMP_Text>("DialogueTextBox").text);
        // The click is queued and only counts as pressed on the next frame, so frames must run
        // before the clock comes back.
        Input.Click(10f, 10f);
        Frames(0.1f);
        Assert.True(scene.Find("Time24").activeSelf);
        Assert.Equal("", scene.Get<TMP_Text>("DialogueTextBox").text);
    }

    [Fact]
    public void EnglishRewritesLabelsAndQuotesAndIsSaved()
    {
        TankScene scene = Start();
        // Before any toggle is touched, the labels are in Chinese.
        Assert.Equal("设置", scene.Get<TMP_Text>("SettingText").text);
        Press(scene, "SettingButton");
        Click(scene, "EnglishToggle");
        Assert.Equal("SETTING", scene.Get<TMP_Text>("SettingText").text);
        // A second label is checked to show that more than one text is rewritten.
        Assert.Equal("HALF", scene.Get<TMP_Text>("MediumText").text);
        Quote(scene);
        // With English chosen, the quote has no CJK ideograph but still starts with a quotation
        // mark.
        Assert.DoesNotMatch("[\u4e00-\u9fff]", scene.Get<TMP_Text>("DialogueTextBox").text);
        Assert.StartsWith("\"", scene.Get<TMP_Text>("DialogueTextBox").text);
        Application.Quit();

        scene = Start();
        Assert.True(scene.Get<Toggle>("EnglishToggle").isOn);
        // After loading, the two language toggles still exclude each other.
        Assert.False(scene.Get<Toggle>("ChineseToggle").isOn);
        Assert.Equal("SETTING", scene.Get<TMP_Text>("SettingText").text);
    }

    [Fact]
    public void FishToggledOffIsHiddenAndStaysHidden()
    {
        TankScene scene = Start();
        Press(scene, "SettingButton");
        Click(scene, "GoldFishToggle");
        Assert.False(scene.Find("GoldFish").activeSelf);
        // Only the clicked fish is hidden; the other one stays active.
        Assert.True(scene.Find("GreyFish").activeSelf);
        Application.Quit();

        scene = Start();
        Assert.False(scene.Find("GoldFish").activeSelf);
        Assert.False(scene.Get<Toggle>("GoldFishToggle").isOn);
        Assert.True(scene.Find("GreyFish").activeSelf);
    }

    [Fact]
    public void WindowTogglesSetAQuarterHalfOrAllOfTheDisplayAndAreSaved()
    {
        TankScene scene = Start();
        // The starting window is half of the 1920x1080 display on each side.
        Assert.Equal((960, 540), (Screen.width, Screen.height));
        Press(scene, "SettingButton");
        Click(scene, "LargeWindowToggle");
        // Large fills the display as a full-screen window; small is a quarter on each side and
        // windowed again.
        Assert.Equal((1920, 1080, FullScreenMode.FullScreenWindow), (Screen.width, Screen.height, Screen.fullScreenMode));
        Click(scene, "SmallWindowToggle");
        Assert.Equal((480, 270, FullScreenMode.Windowed), (Screen.width, Screen.height, Screen.fullScreenMode));
        // Choosing one size turns the other two size toggles off.
        Assert.False(scene.Get<Toggle>("MiddleWindowToggle").isOn || scene.Get<Toggle>("LargeWindowToggle").isOn);
        Application.Quit();

        scene = Start();
        Assert.Equal((480, 270), (Screen.width, Screen.height));
        Assert.True(scene.Get<Toggle>("SmallWindowToggle").isOn);
    }

    [Fact]
    public void SettingsPanelOpensClosesAndQuitSavesEverything()
    {
        TankScene scene = Start();
        Assert.False(scene.Find("PauseMenuUIContent").activeSelf);
        Press(scene, "SettingButton");
        Assert.True(scene.Find("PauseMenuUIContent").activeSelf);
        // The Animator's clicked flag follows the panel: true while it is open and false after it
        // closes.
        Assert.True(scene.Get<Animator>("PauseMenuUI").GetBool("clicked"));
        Assert.False(scene.Find("SettingButton").activeSelf);
        Press(scene, "CloseButton");
        Assert.False(scene.Find("PauseMenuUIContent").activeSelf);
        Assert.False(scene.Get<Animator>("PauseMenuUI").GetBool("clicked"));
        Press(scene, "QuitApplicationButton");
        Assert.True(Loop.quitting);
        // Quitting writes one .data file for each saved manager, four in all for this scene.
        Assert.Equal(4, Directory.GetFiles(folder, "*.data").Length);
    }

    [Fact]
    public void LightsStartWithTheDayOrNightValues()
    {
        AtHour(true, () =>
        {
            TankScene scene = Start();
            // Day values are a global light of 0.7, stone and fish layer lights at 0 and grass at
            // full red; night dims the global light to 0.1, sets the layer lights to 0.8 and 0.3,
            // and darkens the grass to 0.667.
            Assert.Equal((0.7f, 0f, 0f, 1f), (scene.Get<Light2D>("lightGlobal").intensity, scene.Get<Light2D>("StoneLayerLight").intensity, scene.Get<Light2D>("FishLayerLight").intensity, scene.Get<SpriteRenderer>("grassBackground").color.r));
            Assert.True(scene.Find("dayBackground").activeSelf && !scene.Find("nightBackground").activeSelf);
            // The glow keyword on the clock font is off by day and on at night.
            Assert.False(scene.ClockTexts("Time24")[0].fontMaterial.IsKeywordEnabled("GLOW_ON"));
        });
        AtHour(false, () =>
        {
            TankScene scene = Start();
            Assert.Equal((0.1f, 0.8f, 0.3f, 0.667f), (scene.Get<Light2D>("lightGlobal").intensity, scene.Get<Light2D>("StoneLayerLight").intensity, scene.Get<Light2D>("FishLayerLight").intensity, scene.Get<SpriteRenderer>("grassBackground").color.r));
            Assert.True(scene.Find("nightBackground").activeSelf && !scene.Find("dayBackground").activeSelf);
            Assert.True(scene.ClockTexts("Time24")[0].fontMaterial.IsKeywordEnabled("GLOW_ON"));
        });
    }

    [Fact]
    public void ClickedFishDartsAway()
    {
        TankScene scene = Start();
        Transform fish = scene.Find("GoldFish").transform;
        Vector3 before = fish.position;
        // The same camera that turns click pixels back into world space converts the fish's
        // position here, so the click lands on the fish.
        Vector3 pixel = Camera.main.WorldToScreenPoint(before);
        Input.Click(pixel.x, pixel.y);
        Frames(3.04f);
        // After about three seconds of frames, the fish must have moved at least 3.9 units along
        // x, in either direction.
        Assert.True(Math.Abs(fish.position.x - before.x) >= 3.9f);
    }

    [Fact]
    public void FishTakeTheDayPauseChanceByDayAndTheNightOneWhenNightComes()
    {
        AtHour(true, () =>
        {
            TankScene scene = Start();
            // By day, every fish has a frozenProb of 50.
            Assert.All(TankScene.FishNames, name => Assert.Equal(50, scene.Get<FishControl>(name).frozenProb));
            // This makes the current hour night at once; a single frame later every fish must have
            // switched to 70.
            TimerHelper.DAY_HOUR = 24;
            Frames(0.02f);
            Assert.All(TankScene.FishNames, name => Assert.Equal(70, scene.Get<FishControl>(name).frozenProb));
        });
    }

    [Fact]
    public void LightsRampToNightAndBackToDayWithTheirBackgrounds()
    {
        AtHour(true, () =>
        {
            TankScene scene = Start();
            // Night begins now, and the light ramp must finish within 60.5 s of frames.
            TimerHelper.DAY_HOUR = 24;
            Frames(60.5f);
            // The global light ends after a ramp, so it is compared to five decimals, while the
            // layer lights are compared exactly.
            Assert.Equal(0.1f, scene.Get<Light2D>("lightGlobal").intensity, 5);
            Assert.Equal((0.8f, 0.3f), (scene.Get<Light2D>("StoneLayerLight").intensity, scene.Get<Light2D>("FishLayerLight").intensity));
            Assert.Equal(0.667f, scene.Get<SpriteRenderer>("grassBackground").color.r, 5);
            Assert.True(scene.Find("nightBackground").activeSelf && !scene.Find("dayBackground").activeSelf);

            // Day again: the same span of frames must bring back every day value and the day
            // background.
            TimerHelper.DAY_HOUR = 0;
            Frames(60.5f);
            Assert.Equal((0.7f, 0f, 0f, 1f), (scene.Get<Light2D>("lightGlobal").intensity, scene.Get<Light2D>("StoneLayerLight").intensity, scene.Get<Light2D>("FishLayerLight").intensity, scene.Get<SpriteRenderer>("grassBackground").color.r));
            Assert.True(scene.Find("dayBackground").activeSelf && !scene.Find("nightBackground").activeSelf);
        });
    }

    [Fact]
    public void QuoteBoxAndClockTakeTheIphoneOrIpadLayout()
    {
        try
        {
            // SystemInfo.deviceModel reads this variable, so this phone model string gives a
            // left-aligned quote box and a clock near the top-left.
            Environment.SetEnvironmentVariable("DEVICE_MODEL", "iPhone15,2");
            TankScene scene = Start();
            TMP_Text box = scene.Get<TMP_Text>("DialogueTextBox");
            Assert.Equal((7f, TextAlignmentOptions.Left, new Vector3(-1.7f, 2f, 0f)), (box.fontSize, box.alignment, scene.Find("Dialogue").transform.position));
            Assert.Equal(new Vector3(-6.5f, 3.5f, 0f), scene.Find("Time24").transform.Find("Hour").position);

            // This tablet model string centres the quote box and moves the clock.
            Environment.SetEnvironmentVariable("DEVICE_MODEL", "iPad13,1");
            scene = Start();
            box = scene.Get<TMP_Text>("DialogueTextBox");
            Assert.Equal((7f, TextAlignmentOptions.Center, new Vector3(0f, 2f, 0f)), (box.fontSize, box.alignment, scene.Find("Dialogue").transform.position));
            Assert.Equal(new Vector3(-2.5f, 4.9f, 0f), scene.Find("Time24").transform.Find("Hour").position);
        }
        finally
        {
            // Cleared even on failure, so later tests fall back to the default PC model.
            Environment.SetEnvironmentVariable("DEVICE_MODEL", null);
        }
    }

    [Fact]
    public void TitleBarButtonsAndTextSentToTheHostReachTheirNativeStandIns()
    {
        // Runs the built program from the test output folder as a child process, with stdin and
        // stdout redirected.
        ProcessStartInfo start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "FishTankClock")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        // On Unix, .NET takes the user profile from HOME, so the program saves into this test's
        // folder.
        start.Environment["HOME"] = folder;
        using Process program = Process.Start(start);
        // One command per line: open settings, show and then hide the title bar, send text to the
        // host, and quit.
        program.StandardInput.Write("button SettingButton\nbutton ShowTitleBarButton\nbutton HideTitleBarButton\nsend hello fish\nquit\n");
        program.StandardInput.Close();
        // Reading all output before WaitForExit keeps a full pipe from blocking the child process.
        string output = program.StandardOutput.ReadToEnd();
        program.WaitForExit();
        Assert.Equal(0, program.ExitCode);
        // (?s) lets .* cross lines; the lines must appear in this order, with one hidden line
        // before the shown one.
        Assert.Matches("(?s)title bar hidden.*title bar shown.*title bar hidden.*host received: hello fish", output);
    }
}
