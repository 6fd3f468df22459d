using System.Drawing;
using System.IO;
using System.Linq;
using NumberPlaceMakerForm;
using Xunit;

/// <summary>出力 (HTML, image) and ファイル (XML).</summary>
public class OutputTests
{
    static string TempDir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    [Fact]
    public void Html_WritesQuestionAnswerScriptAndTheStylesheetBesideThem()
    {
        var DW = UI.Solved(UI.LockedCandidatePuzzle);
        string dir = TempDir();
        DW.BS.CreateHTML(0, true, false, Path.Combine(dir, "q.htm"));
        DW.BS.CreateHTML(0, false, true, Path.Combine(dir, "a.htm"));
        DW.BS.CreateScript(Path.Combine(dir, "s.htm"), 0);
        DW.HtmlDesignWindow.CreateCss(dir);

        string question = File.ReadAllText(Path.Combine(dir, "q.htm"));
        Assert.Contains("<title>ナンプレ問題</title>", question);
        Assert.Equal(UI.LockedCandidatePuzzle.Count(c => c != '0'), question.Split(new[] { "<span class=\"Question\">" }, System.StringSplitOptions.None).Length - 1);
        Assert.DoesNotContain("class=\"Answer\"", question);
        Assert.Contains("class=\"Answer\"", File.ReadAllText(Path.Combine(dir, "a.htm")));
        Assert.Contains("採点", File.ReadAllText(Path.Combine(dir, "s.htm")));
        Assert.Contains("td.TdAll", File.ReadAllText(Path.Combine(dir, "NumberPlaceDesign.css")));
        DW.Close();
    }

    [Fact]
    public void SaveImage_WritesTheBoardInTheFormatOfTheExtension()
    {
        var DW = UI.Solved(UI.LockedCandidatePuzzle);
        string file = Path.Combine(TempDir(), "board.jpg");
        UI.Answering(() => UI.Menu(DW, "出力", "現在の画像を出力"), f => UI.ChooseFile(f, file));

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
        string file = Path.Combine(TempDir(), "board.xml");
        UI.Answering(() =>
        {
            UI.Menu(DW, "ファイル", "保存");
            UI.PumpUntil(() => File.Exists(file) && DW.CurrentFormState == FormState.Default);
        }, f => UI.ChooseFile(f, file));
        DW.Close();

        var other = UI.Start();
        UI.Answering(() =>
        {
            UI.Menu(other, "ファイル", "開く");
            UI.PumpUntil(() => other.BS.bSolved && other.CurrentFormState == FormState.Default);
        }, f => UI.ChooseFile(f, file));
        Assert.Equal(UI.LockedCandidatePuzzle, UI.Givens(other));
        Assert.Equal(UI.LockedCandidateAnswer, UI.Answers(other));
        other.Close();
    }
}
