/*
 * xUnit tests of the analysis features through the real main window: ordinary Examine, the
 * technique setting dialog, brute-force CheckAll and going back to the givens. Each test starts a
 * window with UI.Start or UI.Solved and loads an 81-character puzzle string of digits with 0 for a
 * blank. Each test closes its window at the end. IsValidSolution is also used by the creation
 * tests to check a full grid.
 */
using System.Linq;
using NumberPlaceMakerForm;
using NumberPlaceMakerForm.Surface;
using Xunit;

/// <summary>解析: 通常解析, 完全解析, 未解析状態に戻す, 解析条件設定.</summary>
public class AnalysisTests
{
    /// <summary>Neither singles nor the default techniques get past its first step.</summary>
    const string Hard = "000000039000001005003050800008090006070002000100400000009080050020000600400700000";

    [Fact]
    public void Examine_SolvesAPuzzleThatNeedsALockedCandidate()
    {
        var DW = UI.Start();
        DW.BS.SetQuestionArray(UI.Parse(UI.LockedCandidatePuzzle));
        // Success here comes with a fully filled board equal to the known answer.
        Assert.Equal(InputResult.Success, DW.BS.Examine(false, false));
        Assert.Equal(UI.LockedCandidateAnswer, UI.Answers(DW));
        DW.Close();
    }

    [Fact]
    public void TechniqueSetting_DecidesWhatExamineCanSolve()
    {
        var DW = UI.Start();
        // Leaving only the basic techniques in the dialog makes Examine stop with NotChanged on
        // the same puzzle, unsolved.
        UI.Answering(() => UI.Menu(DW, "設定", "解析条件設定"), f =>
        {
            UI.Find<System.Windows.Forms.Button>(f, "基本解法以外削除").PerformClick();
            UI.Find<System.Windows.Forms.Button>(f, "OK").PerformClick();
        });
        DW.BS.SetQuestionArray(UI.Parse(UI.LockedCandidatePuzzle));
        Assert.Equal(InputResult.NotChanged, DW.BS.Examine(false, false));
        Assert.False(DW.BS.bSolved);

        // Adding every technique back lets the same puzzle be solved again.
        UI.Answering(() => UI.Menu(DW, "設定", "解析条件設定"), f =>
        {
            UI.Find<System.Windows.Forms.Button>(f, "全て追加").PerformClick();
            UI.Find<System.Windows.Forms.Button>(f, "OK").PerformClick();
        });
        DW.BS.SetQuestionArray(UI.Parse(UI.LockedCandidatePuzzle));
        DW.BS.Examine(false, false);
        Assert.Equal(UI.LockedCandidateAnswer, UI.Answers(DW));
        DW.Close();
    }

    [Fact]
    public void CheckAll_SolvesWhatTheTechniquesCannot()
    {
        var DW = UI.Start();
        DW.BS.SetQuestionArray(UI.Parse(Hard));
        Assert.Equal(InputResult.NotChanged, DW.BS.Examine(false, false));

        // The test doesn't fix which solution CheckAll finds. The grid must only keep every given
        // and be valid.
        Assert.Equal(InputResult.Success, DW.BS.CheckAll());
        string answer = UI.Answers(DW);
        Assert.All(Enumerable.Range(0, 81).Where(i => Hard[i] != '0'), i => Assert.Equal(Hard[i], answer[i]));
        Assert.True(IsValidSolution(answer));
        DW.Close();
    }

    [Fact]
    public void CheckAll_RefusesTooFewGivensAndSaysWhenThereAreSeveralSolutions()
    {
        var DW = UI.Start();
        // With only two givens CheckAll returns NotChanged and raises a single エラー alert.
        DW.BS.SetQuestionArray(UI.Parse("000000039" + new string('0', 72)));
        Assert.Equal(new[] { "エラー" }, UI.Answering(() => Assert.Equal(InputResult.NotChanged, DW.BS.CheckAll())));

        // the answer with a rectangle blanked whose two digits can be swapped: two solutions
        var cells = new[] { 1, 3, 10, 12 };
        // Blanks cells 1, 3, 10 and 12, that is columns 1 and 3 of rows 0 and 1, in the known
        // answer.
        string several = new string(UI.LockedCandidateAnswer.Select((c, i) => cells.Contains(i) ? '0' : c).ToArray());
        DW.BS.SetQuestionArray(UI.Parse(several));
        // Several solutions raise one 通知 alert and leave the board at the question, with nothing
        // filled in.
        Assert.Equal(new[] { "通知" }, UI.Answering(() => DW.BS.CheckAll()));
        Assert.Equal(several, UI.Answers(DW));
        DW.Close();
    }

    [Fact]
    public void UnExamine_LeavesOnlyTheGivens()
    {
        var DW = UI.Solved(UI.LockedCandidatePuzzle);
        // The menu command clears everything analysis added, so only the givens remain.
        UI.Menu(DW, "解析", "未解析状態に戻す");
        Assert.Equal(UI.LockedCandidatePuzzle, UI.Answers(DW));
        DW.Close();
    }

    public static bool IsValidSolution(string s)
    {
        // Builds 27 units: row i, column i and box i for each i. Box i starts at row i/3*3 and
        // column i%3*3. For i = 5 and j = 4 this is row 4, column 7, index 43.
        var units = Enumerable.Range(0, 9).SelectMany(i => new[]
        {
            Enumerable.Range(0, 9).Select(j => s[i * 9 + j]),
            Enumerable.Range(0, 9).Select(j => s[j * 9 + i]),
            Enumerable.Range(0, 9).Select(j => s[(i / 3 * 3 + j / 3) * 9 + i % 3 * 3 + j % 3]),
        });
        // A unit passes only if its sorted characters are exactly 1 to 9, so a 0 or a repeated
        // digit fails.
        return units.All(u => new string(u.OrderBy(c => c).ToArray()) == "123456789");
    }
}
