/*
 * Tests the solving navigation on three levels: stepping through the on-screen navigation window,
 * running single navigation data sets by hand, and writing the whole navigation as an HTML file
 * with images. Each test builds its own main window through UI, mostly one already solved by 通常解析,
 * and closes it at the end. The on-screen test advances with NavigationShowNext2 until it returns
 * NotChanged, then ends the navigation. The HTML test also runs the export through the menu, where
 * a folder occupying an image's file name makes the write fail.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NumberPlaceMakerForm;
using NumberPlaceMakerForm.Surface;
using NumberPlaceMakerForm.Surface.Navigation;
using Xunit;

/// <summary>解析 > ナビゲーション: on screen and as an HTML file, and the data sets that replay each step.</summary>
public class NavigationTests
{
    [Fact]
    public void Navigation_ExplainsEachStepUntilTheAnswer()
    {
        // The board is solved first, so the navigation has a result to explain step by step.
        var DW = UI.Solved(UI.LockedCandidatePuzzle);
        DW.NavigationNext();
        // NavigationNext starts the navigation window asynchronously, so the test pumps messages
        // until the form state switches before looking for that window.
        UI.PumpUntil(() => DW.CurrentFormState == FormState.Navigation);
        var NW = Application.OpenForms.OfType<NavigationWindow>().Single();
        Assert.Equal("LockedCandidate", NW.CurrentND.sTitle);
        Assert.Contains("[r2c1,r3c1]", NW.CurrentND.sContent);
        Assert.NotNull(NW.CurrentND.BigBitmap);
        // Opening the navigation resets the answers to the givens, so the board shows the puzzle
        // again.
        Assert.Equal(UI.LockedCandidatePuzzle, UI.Answers(DW));

        // hovering a cell shows its candidates on the number buttons
        var pad = DW.GetInputSystem();
        // Snapshot of the number pad's image, taken before the hover, so any repaint shows up as a
        // different string.
        string before = Pixels(pad);
        var OS = DW.GetOutputSystem();
        // Steps 5 in, across one 40-wide cell and half of the next, giving x = 65 and y = 25,
        // inside the cell at column 1 of row 0, which is blank in this puzzle.
        Cursor.Position = OS.PointToScreen(new System.Drawing.Point(5 + 40 * 1 + 20, 5 + 20));
        // OnMouseMove is protected, so reflection raises it; its arguments carry no position, so
        // the test relies on the cursor placed above.
        typeof(Control).GetMethod("OnMouseMove", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(OS, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0) });
        Assert.NotEqual(before, Pixels(pad));

        UI.Find<Button>(NW, "詳細表示").PerformClick();
        // 詳細表示 splits the current step into two detail pages; two more NavigationShowNext2 calls
        // pass through page 2/2 and back to the plain step title.
        Assert.Equal("LockedCandidate(詳細解説1/2)", NW.CurrentND.sTitle);
        DW.BS.NavigationShowNext2(NW);
        Assert.Equal("LockedCandidate(詳細解説2/2)", NW.CurrentND.sTitle);
        DW.BS.NavigationShowNext2(NW);
        Assert.Equal("LockedCandidate", NW.CurrentND.sTitle);

        var titles = new List<string>();
        InputResult result;
        // NavigationShowNext2 returns Success for each step it shows and NotChanged once there is
        // nothing left, which ends the loop.
        while ((result = DW.BS.NavigationShowNext2(NW)) == InputResult.Success)
        {
            titles.Add(NW.CurrentND.sTitle);
        }
        Assert.Equal(InputResult.NotChanged, result);
        // Every blank of the puzzle is filled by exactly one 基本解法 step after the locked candidate,
        // so the counts match.
        Assert.Equal(UI.LockedCandidatePuzzle.Count(c => c == '0'), titles.Count(t => t.StartsWith("基本解法")));
        Assert.Equal(UI.LockedCandidateAnswer, UI.Answers(DW));

        // ナビ中断
        NW.EndNavigationProcess();
        Assert.Equal(FormState.Default, DW.CurrentFormState);
        Assert.True(NW.IsDisposed);
        DW.Close();
    }

    /// <summary>
    /// Encodes every pixel, row by row, as hex ARGB, so two images compare as equal strings only
    /// when each pixel matches.
    /// </summary>
    static string Pixels(PictureBox box)
    {
        var bmp = (System.Drawing.Bitmap)box.Image;
        return string.Concat(Enumerable.Range(0, bmp.Width * bmp.Height).Select(i => bmp.GetPixel(i % bmp.Width, i / bmp.Width).ToArgb().ToString("x")));
    }

    [Fact]
    public void NavigationDataSet_ReplaysItsOrdersAndKeepsItsReasons()
    {
        var DW = UI.Start();
        var BS = DW.BS;
        // Indexes are [column, row, digit - 1], so these are the candidates 1 and 2 of the top
        // left cell.
        PossibilityObject one = BS.arrPossibilityObject[0, 0, 0], two = BS.arrPossibilityObject[0, 0, 1];

        var delete = new NavigationDataSet(BS);
        delete.AddEO(new DeletePossibilityEditOrder(new List<PossibilityBase> { one, two }));
        // The first run removes both candidates; running the same set again changes nothing and
        // returns NotChanged.
        Assert.Equal(InputResult.Success, delete.ExecuteEO());
        Assert.False(one.bPossible);
        Assert.Equal(InputResult.NotChanged, delete.ExecuteEO());

        // an order that fails stops the set, after the ones before it
        var failing = new NavigationDataSet(BS);
        // Orders run in sequence: candidate 1 at (1,0) becomes the answer, the order on the
        // removed candidate fails, and the third never runs.
        failing.AddEO(new SetAnswerEditOrder(BS.arrPossibilityObject[1, 0, 0]));
        failing.AddEO(new SetAnswerEditOrder(one));
        failing.AddEO(new SetAnswerEditOrder(BS.arrPossibilityObject[2, 0, 1]));
        Assert.Equal(InputResult.Error, failing.ExecuteEO());
        Assert.Equal(1, BS.arrButton[1, 0].nAnswer);
        Assert.Equal(0, BS.arrButton[2, 0].nAnswer);

        var reasons = new List<NavigationDataSet> { delete };
        // Clearing the list afterwards leaves YieldNDSList unchanged, so AddYieldNDS keeps its own
        // copy of the reasons.
        failing.AddYieldNDS(reasons);
        reasons.Clear();
        Assert.Equal(new[] { delete }, failing.YieldNDSList);

        // The data sets stay registered on the board until ClearNDS.
        BS.ClearNDS();
        DW.Close();
    }

    [Fact]
    public void NavigationHTML_WritesEveryStepWithItsImageAsSet()
    {
        // Zeroing five cells of a known answer gives a puzzle whose navigation has five steps.
        int[] blanks = { 1, 13, 40, 57, 80 };
        string puzzle = new string(UI.LockedCandidateAnswer.Select((c, i) => blanks.Contains(i) ? '0' : c).ToArray());
        var DW = UI.Solved(puzzle);

        var setting = new SaveNavigationSetting();
        setting.Show();
        // The first combo box sets where the text goes relative to the image, the second the image
        // format.
        var combos = setting.Controls.OfType<ComboBox>().ToList();
        combos[0].SelectedItem = "画像の左";
        combos[1].SelectedItem = "JPEG";
        setting.Close();

        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        new NavigationHTML(setting, Path.Combine(dir, "navi.htm"), DW);

        string html = File.ReadAllText(Path.Combine(dir, "navi.htm"));
        for (int n = 1; n <= blanks.Length; n++)
        {
            Assert.Contains(n + ". 基本解法", html);
        }
        Assert.Contains("ナンプレの解が得られました。", html);
        Assert.True(File.Exists(Path.Combine(dir, "NumberPlaceDesign.css")));
        var images = Directory.GetFiles(dir, "navi_*.jpg").OrderBy(f => f).ToList();
        // The export writes two more images than there are steps.
        Assert.Equal(blanks.Length + 2, images.Count);
        // FF D8 is the JPEG start-of-image marker, proving the format chosen in the settings was
        // used.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(images[0]).Take(2));
        string row = html.Split('\n').First(l => l.Contains("navi_001.jpg"));
        // The text paragraph comes before the image in the row, as 画像の左 asks.
        Assert.True(row.IndexOf("<p class") < row.IndexOf("<img"), row);

        Assert.Equal(UI.LockedCandidateAnswer, UI.Answers(DW));
        Assert.Equal(FormState.Default, DW.CurrentFormState);
        DW.Close();

        // through the menu: an image that cannot be written (its name is a folder's) is reported, and the window is usable again
        var other = UI.Solved(puzzle);
        // A folder with the name of the first image blocks that file from being written; its .png
        // extension marks PNG as the format on this second run.
        Directory.CreateDirectory(Path.Combine(dir, "again_000.png"));
        var seen = UI.Answering(() =>
        {
            UI.Menu(other, "解析", "ナビゲーション", "HTMLファイルに出力");
            UI.PumpUntil(() => other.CurrentFormState == FormState.Default);
        }, f => { if (f.Text == "エラー") f.Close(); else UI.ChooseFile(f, Path.Combine(dir, "again.htm")); });
        Assert.Equal("エラー", seen.Last());
        // The failed export still leaves the givens as they were.
        Assert.Equal(puzzle, UI.Givens(other));
        other.Close();
    }
}
