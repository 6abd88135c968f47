/*
 * Runs the example host in a separate dotnet process for each scenario, feeds it a script of
 * commands on standard input, and asserts on what it prints. Run turns the ';'-separated script
 * into lines. It points UNITY_PERSISTENT_DATA_PATH at a fresh temp folder unless a test passes
 * one, and adds NAME=value settings to the environment, which is how the ad stub is switched.
 * Shows cuts the output into one piece per dump, and each test matches those pieces with
 * substrings and regular expressions. Tests that reuse a data path start a second run to check
 * what the first one saved.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Each test plays the example host as a player would and reads what it prints.
public class GameTests
{
    /// <summary>
    /// The twelve cells of colour 1 (#E53935). Together with Colour2And3 they paint every cell the
    /// picture needs.
    /// </summary>
    const string Colour1 = "tap 1 4;tap 4 4;tap 0 3;tap 2 3;tap 3 3;tap 5 3;tap 0 2;tap 5 2;tap 1 1;tap 4 1;tap 2 0;tap 3 0;";
    /// <summary>
    /// Six cells of colour 2 (#FFCDD2), then two of colour 3 (#3E2723). That makes 12 + 6 + 2 = 20
    /// cells, which matches the 0.05 progress that one painted cell reports.
    /// </summary>
    const string Colour2And3 = "click ColorBtn 2;tap 1 2;tap 2 2;tap 3 2;tap 4 2;tap 2 1;tap 3 1;click ColorBtn 3;tap 1 3;tap 4 3;";

    /// <summary>
    /// Each call is its own process on level heart, so the data path is the only state carried from
    /// one run to the next.
    /// </summary>
    static string Run(string commands, string dataPath = null, params string[] settings)
    {
        var start = new ProcessStartInfo("dotnet", "Example.dll heart")
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        // A fresh folder by default keeps one test's saved paint out of another. Passing the same
        // path to two runs is how restoring is checked.
        start.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataPath ?? NewDataPath();
        foreach (string setting in settings)
            start.Environment[setting.Split('=')[0]] = setting.Split('=')[1];
        using Process process = Process.Start(start);
        // Closing input ends the script. ReadToEnd below returns only once the host closes its
        // output, so the host has to stop when its input runs out.
        process.StandardInput.Write(commands.Replace(';', '\n'));
        process.StandardInput.Close();
        // Output is drained before waiting, so the host is not left blocked on a full output pipe.
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        // A non-zero exit fails the test and shows the host's error output as the message.
        Assert.True(process.ExitCode == 0, process.StandardError.ReadToEnd());
        return output;
    }

    /// <summary>
    /// The GUID makes a new folder each call, so no earlier run's PlayerPrefs file is found there.
    /// </summary>
    static string NewDataPath() => Path.Combine(Path.GetTempPath(), "GameTests", Guid.NewGuid().ToString());

    // The output cut where each `show` begins: [0] is what came before the first.
    static string[] Shows(string output) => Regex.Split(output, @"\n(?=GamePanel\n|MainPanel\n)");

    /// <summary>
    /// Matches the ColorBtn line for that colour, an optional Painting line (present when it is the
    /// selected colour), and then a Complete line. For example, "ColorBtn #E53935 size 70x70\n
    /// Painting\n  Complete" matches #E53935.
    /// </summary>
    static bool Complete(string show, string colour) => Regex.IsMatch(show, "ColorBtn " + colour + @"[^\n]*\n\s+(Painting\n\s+)?Complete");

    [Fact]
    public void OpeningShowsThePaletteAndPickingMovesTheSelection()
    {
        // shows[0] holds the start-up log before any dump. shows[1] is the first dump plus
        // whatever the pick prints, and shows[2] is the second dump.
        string[] shows = Shows(Run("wait 0.2;show;click ColorBtn 2;wait 0.2;show"));
        foreach (string line in new[] { "TJGA.T08: heart", "TJGA.Event: love_type", "Umeng.StartLevel: heart", "Push: icon hidden", "WeChat: icon hidden", "Gift: icon hidden" })
            Assert.Contains(line, shows[0]);
        Assert.DoesNotContain("banner", shows[0]);
        // The selected colour's button is 70x70 and has a Painting child. After picking colour 2
        // it drops to 61x61 and the Painting mark moves to #FFCDD2.
        Assert.Matches(@"ColorBtn #E53935 size 70x70\n\s+Painting\n\s+ColorNum ""1"" #000000\n", shows[1]);
        Assert.Contains("ColorNum \"2\" #000000\n", shows[1]);
        Assert.Contains("ColorNum \"3\"\n", shows[1]);
        Assert.Contains("EraserTip sprite 3\n", shows[1]);
        // Grey #808080 marks unpainted cells of the selected colour. With colour 1 selected, row 3
        // greys cells 0, 2, 3 and 5, which are the row-3 cells in Colour1.
        Assert.Contains("cells 3: #808080 #FFFFFF #808080 #808080 #FFFFFF #808080", shows[1]);
        Assert.Matches(@"ColorBtn #E53935 size 61x61\n\s+ColorNum", shows[2]);
        Assert.Matches(@"ColorBtn #FFCDD2 size 70x70\n\s+Painting", shows[2]);
        // After the pick, row 2 greys cells 1 to 4 instead, which are colour 2's cells in
        // Colour2And3.
        Assert.Contains("cells 2: #FFFFFF #808080 #808080 #808080 #808080 #FFFFFF", shows[2]);
    }

    [Fact]
    public void QuittingSavesThePaintAndTheNextRunRestoresItWithTheBanner()
    {
        string data = NewDataPath();
        string first = Run("click ColorBtn 2;click ColorBtn 2;tap 2 1;tap 2 1;click QuitBtn;wait 0.1;show", data);
        Assert.Contains("TJGA.T0U: quit\n", first);
        // One painted cell of twenty gives 0.05. Tapping 2 1 twice still counts paint:1, and
        // picking colour 2 twice gives the trailing 1. The photo test, with no picks, prints 0
        // there.
        Assert.Contains("TJGA.T09: 0.05 paint:1,erase:0 1\n", first);
        Assert.EndsWith("\nMainPanel\n  LoopScroll2\n", first);
        Assert.DoesNotContain("banner", first);
        string second = Run("show", data);
        // Only the second run on the same data path closes and reshows the banner. The first run
        // prints no banner at all.
        Assert.Contains("Ad: banner closed\nAd: banner shown\n", second);
        // In the restored row, cell 2 1 keeps colour 2, and colour 1's cells in that row are grey
        // again because colour 1 is selected anew.
        Assert.Contains("cells 1: #FFFFFF #808080 #FFCDD2 #FFFFFF #808080 #FFFFFF", second);
    }

    [Fact]
    public void PaintingReachesEachMilestoneOnceAndMarksTheColourItCompletes()
    {
        // Trace: five colour-1 taps, then the sixth correct cell (tap 5 3) reaches 6/20 = 30%.
        // Erasing and repainting it gives no second toast. The twelfth colour-1 cell completes
        // colour 1, and the two colour-3 taps reach 14/20 = 70%. Repainting colour 3's cell 1 3
        // with colour 1 then clears colour 3's Complete mark.
        string output = Run("show;tap 1 4;tap 4 4;tap 0 3;tap 2 3;tap 3 3;show;tap 5 3;click EraserBtn;tap 5 3;click ColorBtn 1;tap 5 3;"
            + "tap 0 2;tap 5 2;tap 1 1;tap 4 1;tap 2 0;tap 3 0;show;click ColorBtn 3;tap 1 3;tap 4 3;show;click ColorBtn 1;tap 1 3;show");
        string[] shows = Shows(output);
        Assert.DoesNotContain("PlayAniBtnRoot", shows[1]);
        Assert.Contains("PlayAniBtnRoot", shows[2]);
        Assert.Contains("cells 4: #FFFFFF #E53935 #FFFFFF #FFFFFF #E53935 #FFFFFF", shows[2]);
        // A piece runs from one dump to the next, so a toast printed by the taps after a show
        // lands in that show's piece. That is why the 30% toast is found in shows[2] and the 70%
        // toast in shows[3].
        Assert.Single(Regex.Matches(output, "百分之30"));
        Assert.Contains("Ad: insert shown\nToast: 恭喜完成了百分之30", shows[2]);
        Assert.Single(Regex.Matches(output, "百分之70"));
        Assert.Contains("Ad: insert shown\nToast: 恭喜完成了百分之70", shows[3]);
        Assert.True(Complete(shows[3], "#E53935") && !Complete(shows[3], "#FFCDD2"));
        Assert.True(Complete(shows[4], "#3E2723"));
        Assert.False(Complete(shows[5], "#3E2723"));
    }

    [Fact]
    public void AFinishedPictureCongratulatesOnceAndTipsTheWrongCell()
    {
        string data = NewDataPath();
        // Tap 0 4 paints a cell that is in no colour's set. The picture still finishes, and only
        // then is a WrongTip shown for that cell; it stays until the eraser clears the cell.
        string[] shows = Shows(Run("tap 0 4;show;" + Colour1 + Colour2And3 + "show;click CloseCongratulation;tap 2 4;show;wait 1;click EraserBtn;tap 0 4;zoom 9;show;zoom -9;click QuitBtn", data));
        Assert.DoesNotContain("WrongTip", shows[1]);
        Assert.Contains("CongratulationImage sprite 6x5: #E53935 #E53935 #FFFFFF #FFFFFF #E53935 #FFFFFF / #E53935 #3E2723 #E53935", shows[2]);
        Assert.Contains("WrongTip at -177.92,142.33\n", shows[2]);
        Assert.DoesNotContain("Congratulation", shows[3]);
        Assert.Contains("cells 4: #E53935 #E53935 #FFFFFF", shows[3]);
        Assert.DoesNotContain("WrongTip", shows[4]);
        // shows[4] is dumped while zoomed in by 9, which hides QuitBtn. Yet PlayAniBtn is listed,
        // unlike on the unfinished picture in the zoom test.
        Assert.DoesNotContain("QuitBtn", shows[4]);
        Assert.Matches(@"PlayAniBtn\b", shows[4]);
        // Once the congratulation has been closed, it does not come back in the next run on the
        // same data path.
        Assert.DoesNotContain("Congratulation", Run("show", data));
    }

    [Fact]
    public void TheEraserCountsDownOnePressAPickAndAnAdRefillsIt()
    {
        // Eraser presses count only once per pick: the second press before a pick does not count.
        // The fourth counted press finds none left, so the ad refills three and that press takes
        // one, leaving sprite 2. The fifth press leaves 1.
        const string erasing = "tap 1 4;click EraserBtn;click EraserBtn;tap 1 4;click ColorBtn 1;click EraserBtn;click ColorBtn 1;click EraserBtn;click ColorBtn 1;click EraserBtn;show;click ColorBtn 1;click EraserBtn;show";
        string filled = Run(erasing);
        Assert.Single(Regex.Matches(filled, "已经用了1次"));
        Assert.Contains("已经用了3次", filled);
        Assert.Contains("Ad: insert shown\nToast: 已经看广告获得3次", filled);
        Assert.Matches(@"EraserTip sprite 2\n(.|\n)*EraserTip sprite 1\n", filled);
        Assert.Contains("cells 4: #FFFFFF #FFFFFF #FFFFFF", filled);
        // TJSDK_AD_FILL=0 makes the stub report no fill, so the fourth press gets no refill and
        // the count stays at 0.
        string unfilled = Run(erasing, null, "TJSDK_AD_FILL=0");
        Assert.Contains("Ad: insert not filled\nToast: 暂无广告", unfilled);
        Assert.Contains("EraserTip sprite 0\n", unfilled);
    }

    [Fact]
    public void WithoutAdsTheEraserHasNoLimit()
    {
        // With the ad location closed, four rounds of painting and erasing cell 1 4 show no count
        // and no toast. Each repaint after an erase counts again, giving paint:4.
        string output = Run(string.Concat(Enumerable.Repeat("click ColorBtn 1;tap 1 4;click EraserBtn;tap 1 4;", 4)) + "show;click QuitBtn", null, "TJSDK_AD_STATE=Close");
        Assert.DoesNotContain("EraserTipGund", output);
        Assert.DoesNotContain("Toast", output);
        Assert.Contains("paint:4,erase:4", output);
    }

    [Fact]
    public void ZoomHidesTheButtonsAndHoldingShowsTheMagnifier()
    {
        // zoom 9 hides QuitBtn and PlayAniBtn, and zoom -5 brings them back, dumped with 0.51
        // after the colour. Holding cell 1 4 shows EnlargeImage only until release.
        string[] shows = Shows(Run("tap 1 4;zoom 9;show;zoom -5;show;hold 1 4;show;release;show"));
        Assert.DoesNotContain("QuitBtn", shows[1]);
        Assert.DoesNotMatch(@"PlayAniBtn\b", shows[1]);
        Assert.Contains("QuitBtn #FFFFFF 0.51\n", shows[2]);
        Assert.Contains("PlayAniBtn #FFFFFF 0.51\n", shows[2]);
        Assert.Contains("EnlargeImage at -177.92,77\n", shows[3]);
        Assert.DoesNotContain("EnlargeImage", shows[4]);
    }

    [Fact]
    public void TheReplayDrawsTheHistoryAndTheVideoIsSavedAfterIt()
    {
        // Timeline: at 0.5 s the replay shows cell 1 4 and no close button yet. By 2 s the close,
        // MainMenu and QuitBtn buttons and WaitingRoot are shown. SuccessRoot has replaced
        // WaitingRoot by 7 s and is gone by 9 s. ReplayBtn restarts the drawing, and the close
        // button returns between 9.5 s and 10.1 s.
        string output = Run("tap 1 4;tap 4 4;click PlayAniBtn;click Vedio;wait 0.5;show;wait 1.5;show;wait 5;show;wait 2;show;"
            + "click ReplayBtn;show;wait 9.5;show;wait 0.6;show;click CloseAniRootBtn;show");
        string[] shows = Shows(output);
        Assert.Contains("TJGA.T0U: commit\n", output);
        Assert.Contains("Ad: insert shown\n", shows[0]);
        Assert.Contains("AniImage sprite 6x5: #FFFFFF #E53935 #FFFFFF", shows[1]);
        Assert.DoesNotContain("CloseAniRootBtn", shows[1]);
        Assert.Contains("CloseAniRootBtn", shows[2]);
        Assert.Contains("MainMenu", shows[2]);
        Assert.Contains("QuitBtn", shows[2]);
        Assert.Contains("WaitingRoot", shows[2]);
        Assert.DoesNotContain("WaitingRoot", shows[3]);
        Assert.Contains("SuccessRoot", shows[3]);
        Assert.DoesNotContain("SuccessRoot", shows[4]);
        // Just after the replay restarts, cell 1 4 may be any colour, while cell 4 4 must still be
        // white.
        Assert.Matches(@"AniImage sprite 6x5: #FFFFFF #[0-9A-F]{6} #FFFFFF #FFFFFF #FFFFFF", shows[5]);
        Assert.DoesNotContain("CloseAniRootBtn", shows[5] + shows[6]);
        Assert.Contains("CloseAniRootBtn", shows[7]);
        Assert.DoesNotContain("AniRoot", shows[8]);
        Assert.Contains("ColorRootContent", shows[8]);
        Assert.Contains("PlayAniBtnRoot", shows[8]);
    }

    [Fact]
    public void APhotoIsSavedOnAndroidAndIOSAndTheReplayLeadsBack()
    {
        // On Android, the photo path is read from the output. The PNG signature bytes are checked
        // in the file and again in the dump, and the file is then deleted.
        string output = Run("tap 1 4;click PlayAniBtn;click Photo;wait 0.1;show;wait 2;show;click QuitBtn;show;click PlayAniBtn;wait 2;click MainMenu;wait 0.1;show",
            null, "UNITY_PLATFORM=Android");
        string[] shows = Shows(output);
        string photo = Regex.Match(output, @"/mnt/sdcard/DCIM/img\d+\.png").Value;
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(photo).Take(4));
        File.Delete(photo);
        Assert.Contains("89-50-4E-47", output);
        Assert.Contains("SuccessRoot", shows[1]);
        Assert.DoesNotContain("SuccessRoot", shows[2]);
        // QuitBtn in the replay returns to painting. MainMenu then logs back_main and T09 before
        // the MainPanel dump in shows[4].
        Assert.DoesNotContain("AniRoot", shows[3]);
        Assert.Contains("ColorRootContent", shows[3]);
        Assert.Contains("Analyze: back_main\n", shows[3]);
        Assert.Contains("TJGA.T09: 0.05 paint:1,erase:0 0", shows[3]);
        Assert.StartsWith("MainPanel\n", shows[4]);
        string documents = Path.Combine(NewDataPath(), "Documents");
        // On IPhonePlayer the photo is written into the data path itself, and exactly one img*.png
        // must appear there.
        Run("tap 1 4;click PlayAniBtn;click Photo;wait 0.1", documents, "UNITY_PLATFORM=IPhonePlayer");
        Assert.Equal(0x89, File.ReadAllBytes(Directory.GetFiles(documents, "img*.png").Single())[0]);
    }
}
