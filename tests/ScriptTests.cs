/*
 * Checks the static helpers without a scene: quote lines, date text, hour periods and saving. The
 * assembly attribute below turns off parallel test runs for the whole assembly, which both test
 * classes need because they change static state such as the TimerHelper bounds, Screen, Input, the
 * data folder and the DEVICE_MODEL variable.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.PlayerLoop;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    [Fact]
    public void ConstructLineQuotesTheTextAndAddsTheAttribution()
    {
        // The text before the dash is quoted, and the text after it follows " - " as the
        // attribution; an empty attribution leaves only the quoted text.
        Assert.Equal("\"May the force be with you\" - Star Wars", DialoguesOnly.constructLine("May the force be with you-Star Wars"));
        Assert.Equal("\"Live in the moment\"", DialoguesOnly.constructLine("Live in the moment-"));
        // Input without exactly one dash gives an error line with code 106; when there are several
        // dashes, only the first piece is shown.
        Assert.Equal("PickEnglishWord ERROR - 106: no dash", DialoguesOnly.constructLine("no dash"));
        Assert.Equal("PickEnglishWord ERROR - 106: a", DialoguesOnly.constructLine("a-b-c"));
    }

    [Fact]
    public void PickedWordsAreQuotedLinesFromTheirLanguage()
    {
        string english = DialoguesOnly.PickEnglishWord();
        string chinese = DialoguesOnly.PickChineseWord();
        // Each picked line must be quoted, free of errors and in its own language, told apart by
        // the CJK ideograph range.
        Assert.StartsWith("\"", english);
        Assert.DoesNotContain("ERROR", english);
        Assert.DoesNotMatch("[\u4e00-\u9fff]", english);
        Assert.StartsWith("\"", chinese);
        Assert.Matches("[\u4e00-\u9fff]", chinese);
    }

    [Fact]
    public void MonthAndDayArePaddedToFourDigits()
    {
        // Month and day are each zero-padded to two digits.
        Assert.Equal("0307", DateHelper.MonthAndDayToString(3, 7));
        Assert.Equal("1225", DateHelper.MonthAndDayToString(12, 25));
    }

    [Fact]
    public void DayAndNightSplitAtSixAndEighteen()
    {
        // Day runs from 6 up to but not including 18; every other hour, 0 and 23 included, is
        // night.
        Assert.True(TimerHelper.IsNightTime(5) && !TimerHelper.IsDayTime(5));
        Assert.True(TimerHelper.IsDayTime(6) && !TimerHelper.IsNightTime(6));
        Assert.True(TimerHelper.IsDayTime(17) && !TimerHelper.IsNightTime(17));
        Assert.True(TimerHelper.IsNightTime(18) && !TimerHelper.IsDayTime(18));
        Assert.True(TimerHelper.IsNightTime(0) && TimerHelper.IsNightTime(23));
    }

    [Fact]
    public void OtherPeriodsIncludeBothBounds()
    {
        // Unlike day and night, these periods include both ends, and evening also accepts 24.
        Assert.True(TimerHelper.IsLunchTime(11) && TimerHelper.IsLunchTime(13) && !TimerHelper.IsLunchTime(14));
        Assert.True(TimerHelper.IsDinnerTime(17) && TimerHelper.IsDinnerTime(19) && !TimerHelper.IsDinnerTime(16));
        Assert.True(TimerHelper.IsMorningTime(6) && TimerHelper.IsMorningTime(12) && !TimerHelper.IsMorningTime(5));
        Assert.True(TimerHelper.IsAfternoonTime(13) && TimerHelper.IsAfternoonTime(18) && !TimerHelper.IsAfternoonTime(12));
        Assert.True(TimerHelper.IsEveningTime(19) && TimerHelper.IsEveningTime(24) && !TimerHelper.IsEveningTime(18));
        Assert.True(TimerHelper.IsGoodNightTime(0) && TimerHelper.IsGoodNightTime(5) && !TimerHelper.IsGoodNightTime(6));
    }

    [Fact]
    public void SavedFlagsLoadBackAndBadOrMissingFilesLoadAsNull()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Loop.NewScene();
        Manager_WindowSize manager = new GameObject("Manager").AddComponent<Manager_WindowSize>();
        // The folder is new and nothing has been saved yet, so a missing file loads as null.
        Assert.Null(SaveSystem.LoadWindowSizeManager());

        manager.isSmallWindow = true;
        // Only the small flag is set, so after the round trip the other two flags come back false.
        SaveSystem.SaveWindowSizeManager(manager);
        WindowManagerData loaded = SaveSystem.LoadWindowSizeManager();
        Assert.True(loaded.isSmallWindow);
        Assert.False(loaded.isMediumWindow || loaded.isLargeWindow);

        // A file that is not JSON must load as null rather than let the parse error through.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "windowSizeManager.data"), "not json");
        Assert.Null(SaveSystem.LoadWindowSizeManager());
    }
}
