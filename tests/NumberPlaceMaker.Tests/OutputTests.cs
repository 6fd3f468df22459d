/*
 * Tests the program's file output: HTML pages with their stylesheet, the board image, and XML save
 * and open, including drag and drop of a file. Menu actions open modal dialogs that UI.Answering
 * answers, file dialogs by UI.ChooseFile. Every test writes into a fresh folder under the
 * temporary path. Failing writes and foreign files must show one error window and leave the board
 * as it was.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NumberPlaceMakerForm;
using NumberPlaceMakerForm.Surface;
using Xunit;

/// <summary>出力 (HTML, image) and ファイル (XML).</summary>
public class OutputTests
{
    static string TempDir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    /// <summary>ファイル > 保存 into a new folder; returns the file.</summary>
    static string SaveXml(DefaultWindow DW)
    {
        // A random folder per save keeps a file from an earlier run from satisfying the wait.
        string file = Path.Combine(TempDir(), "board.xml");
        UI.Answering(() =>
        {
            UI.Menu(DW, "ファイル", "保存");
            // Saving runs asynchronously, so the test waits for the file and for the form to
            // return to Default.
            UI.PumpUntil(() => File.Exists(file) && DW.CurrentFormState == FormState.Default);
        }, f => UI.ChooseFile(f, file));
        return file;
    }

    [Fact]
    public void Html_WritesQuestionAnswerScriptAndTheDesignedStylesheetBesideThem()
    {
        var DW = UI.Solved(UI.LockedCandidatePuzzle);
        string dir = TempDir();
        UI.Answering(() => UI.Menu(DW, "出力", "HTMLファイル", "デザイン設定"), f =>
        {
            // The border thickness typed into the design dialog must reach the stylesheet written
            // beside the pages.
            f.Controls.Find("BorderThick", true)[0].Text = "5";
            UI.Find<Button>(f, "OK").PerformClick();
        });
        foreach (var item in new[] { "問題のみ", "解答のみ", "JavaScript" })
        {
            UI.Answering(() => UI.Menu(DW, "出力", "HTMLファイル", item), f => UI.ChooseFile(f, Path.Combine(dir, item + ".htm")));
        }

        string question = File.ReadAllText(Path.Combine(dir, "問題のみ.htm"));
        Assert.Contains("<title>ナンプレ問題</title>", question);
        // Splitting on the tag yields one piece more than its occurrences; the count must equal
        // the nonzero givens.
        Assert.Equal(UI.LockedCandidatePuzzle.Count(c => c != '0'), question.Split(new[] { "<span class=\"Question\">" }, System.StringSplitOptions.None).Length - 1);
        Assert.DoesNotContain("class=\"Answer\"", question);
        Assert.Contains("class=\"Answer\"", File.ReadAllText(Path.Combine(dir, "解答のみ.htm")));
        Assert.Contains("採点", File.ReadAllText(Path.Combine(dir, "JavaScript.htm")));
        Assert.Contains("border-top: 5px solid", File.ReadAllText(Path.Combine(dir, "NumberPlaceDesign.css")));
        DW.Close();
    }

    [Fact]
    public void SaveImage_WritesTheBoardInTheFormatOfTheExtension()
    {
        var DW = UI.Solved(UI.LockedCandidatePuzzle);
        string file = Path.Combine(TempDir(), "board.jpg");
        UI.Answering(() => UI.Menu(DW, "出力", "現在の画像を出力"), f => UI.ChooseFile(f, file));

        // The .jpg extension alone selects JPEG; FF D8 is its start-of-image marker.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(file).Take(2));
        using (var image = Image.FromFile(file))
        {
            Assert.Equal(DW.GetOutputSystem().Image.Size, image.Size);
        }
        DW.Close();
    }

    [Fact]
    public void Xml_SavedBoardOpensOnAnotherBoardAndIsSolved()
    {
        var DW = UI.Solved(UI.LockedCandidatePuzzle);
        string file = SaveXml(DW);
        DW.Close();

        var other = UI.Start();
        UI.Answering(() =>
        {
            UI.Menu(other, "ファイル", "開く");
            UI.PumpUntil(() => other.BS.bSolved && other.CurrentFormState == FormState.Default);
        }, f => UI.ChooseFile(f, file));
        Assert.Equal(UI.LockedCandidatePuzzle, UI.Givens(other));
        Assert.Equal(UI.LockedCandidateAnswer, UI.Answers(other));

        // a save that cannot be written (the name is a folder's) is reported, and the window is usable again
        var save = typeof(DefaultWindow).GetMethod("SaveFileFunc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        // A folder path passed to SaveFileFunc cannot be written as a file, so exactly one error
        // window must appear.
        Assert.Equal(new[] { "エラー" }, UI.Answering(() =>
        {
            save.Invoke(other, new object[] { TempDir() });
            UI.PumpUntil(() => other.CurrentFormState == FormState.Default);
        }));
        other.Close();
    }

    [Fact]
    public void Drop_OpensASavedBoardOfAnotherShape()
    {
        var DW = UI.Start();
        UI.Answering(() => UI.Menu(DW, "設定", "盤面形状設定"), f =>
        {
            // Index 2 is the 6x6 shape, as in the settings tests.
            UI.Find<ComboBox>(f).SelectedIndex = 2;   // 6x6
            UI.Find<Button>(f, "OK").PerformClick();
        });
        DW.BS.SelectButton(0, 0);
        DW.BS.InputOutSide(6);
        string givens = UI.Givens(DW);
        string file = SaveXml(DW);
        DW.Close();

        var other = UI.Start();
        UI.Drop(other, file);
        // The dropped file carries its own shape, so the fresh 9x9 window becomes 6x6.
        Assert.Equal(new Size(6, 6), other.BS.SurfaceSize);
        Assert.Equal(givens, UI.Givens(other));
        // The panel is 6 cells of 40 plus 15, sized to the new board.
        Assert.Equal(new Size(6 * 40 + 15, 6 * 40 + 15), UI.Find<Panel>(other).Size);   // the frame fits the new board

        // a file that is no board is reported and leaves the board as it was
        string page = Path.Combine(TempDir(), "page.xml");
        // Well-formed XML that is not a saved board.
        File.WriteAllText(page, "<html/>");
        Assert.Equal(new[] { "エラー" }, UI.Answering(() => UI.Drop(other, page)));
        Assert.Equal(givens, UI.Givens(other));
        other.Close();
    }
}
