/*
 * Tests of board editing in the main window: the empty start state, entering and deleting givens
 * with the keyboard and the candidate updates, undo and redo, clearing after confirmation, and
 * pasting a question string. UI helpers send keys, open menus and pump messages. UI.Answering
 * collects the titles of alerts raised during an action, or handles a dialog through the callback.
 */
using System.Linq;
using System.Windows.Forms;
using NumberPlaceMakerForm;
using NumberPlaceMakerForm.Surface;
using Xunit;

/// <summary>The main window, entering givens, the edit menu.</summary>
public class BoardTests
{
    [Fact]
    public void Start_ShowsAnEmptyNineByNineBoard()
    {
        var DW = UI.Start();
        Assert.Equal(9, DW.BS.nSize);
        Assert.Equal(new System.Drawing.Size(9, 9), DW.BS.SurfaceSize);
        Assert.Equal(new string('0', 81), UI.Answers(DW));
        Assert.Equal(FormState.Default, DW.CurrentFormState);
        // 9 cells of 40 pixels plus 10 gives a 370-pixel-wide image.
        Assert.Equal(9 * 40 + 10, DW.GetOutputSystem().Image.Width);
        DW.Close();
    }

    [Fact]
    public void Givens_AreEnteredInTheSelectedCellMovedWithArrowsAndDeleted()
    {
        var DW = UI.Start();
        var BS = DW.BS;
        BS.SelectButton(0, 0);
        UI.Key(DW, Keys.D4);
        // arrButton is indexed [x, y]. A 4 at (0,0) removes candidate 4 from (8,0) in the same row
        // and from (2,2) in the same box, but not from (8,8).
        Assert.Equal(4, BS.arrButton[0, 0].nQuestion);
        Assert.False(BS.arrButton[8, 0].IsExist(4));
        Assert.False(BS.arrButton[2, 2].IsExist(4));
        Assert.True(BS.arrButton[8, 8].IsExist(4));
        UI.Key(DW, Keys.Right);
        Assert.Equal(1, BS.SelectedButton.pAbsoluteLocation.X);

        // 4 is already in the row: refused with an alert
        InputResult refused = InputResult.Success;
        // InputOutSide enters into the selected cell (1,0) without a key press. The second 4 in
        // row 0 is refused.
        var alerts = UI.Answering(() => refused = BS.InputOutSide(4));
        Assert.Equal(InputResult.Error, refused);
        Assert.Equal(new[] { "入力エラー" }, alerts);
        Assert.Equal(0, BS.arrButton[1, 0].nQuestion);

        // Number pad keys enter digits like the top row. 7 goes into (1,0), then Left and D0 clear
        // (0,0), which brings candidate 4 back in the row.
        UI.Key(DW, Keys.NumPad7);
        UI.Key(DW, Keys.Left);
        UI.Key(DW, Keys.D0);   // 消
        Assert.Equal(0, BS.arrButton[0, 0].nQuestion);
        Assert.Equal(7, BS.arrButton[1, 0].nQuestion);
        Assert.True(BS.arrButton[8, 0].IsExist(4));

        UI.Key(DW, Keys.Escape);
        Assert.Null(BS.SelectedButton);
        DW.Close();
    }

    [Fact]
    public void UndoAndRedo_StepThroughTheEnteredGivens()
    {
        var DW = UI.Start();
        var BS = DW.BS;
        BS.SelectButton(0, 0);
        BS.InputOutSide(4);
        BS.SelectButton(1, 0);
        BS.InputOutSide(7);

        // Undo reverts only the last given, the 7 at (1,0). Redo reapplies it and leaves nothing
        // further to redo.
        Assert.NotEqual(InputResult.Error, BS.Undo());
        Assert.Equal(4, BS.arrButton[0, 0].nQuestion);
        Assert.Equal(0, BS.arrButton[1, 0].nQuestion);
        Assert.True(BS.IsOperationRedoPossible);

        BS.Redo();
        Assert.Equal(7, BS.arrButton[1, 0].nQuestion);
        Assert.False(BS.IsOperationRedoPossible);
        DW.Close();
    }

    [Fact]
    public void ClearAll_AsksFirstThenEmptiesTheBoardAndItsHistory()
    {
        var DW = UI.Solved(UI.LockedCandidatePuzzle);
        // Cancelling the confirmation leaves the solved board untouched.
        UI.Answering(() => UI.Menu(DW, "編集", "盤面の初期化"), f => UI.Find<Button>(f, "Cancel").PerformClick());
        Assert.Equal(UI.LockedCandidateAnswer, UI.Answers(DW));

        var asked = UI.Answering(() =>
        {
            UI.Menu(DW, "編集", "盤面の初期化");
            // The clear finishes asynchronously, so the test pumps messages until the window is
            // back to Default.
            UI.PumpUntil(() => DW.CurrentFormState == FormState.Default);
        }, f => UI.Find<Button>(f, "OK").PerformClick());
        Assert.Equal(new[] { "確認" }, asked);
        Assert.Equal(new string('0', 81), UI.Answers(DW));
        // Clearing also empties the history, so no undo remains.
        Assert.False(DW.BS.IsOperationUndoPossible);
        DW.Close();
    }

    [Fact]
    public void Clipboard_CopiedQuestionIsPastedOntoAnotherBoardAndSolved()
    {
        var source = UI.Solved(UI.LockedCandidatePuzzle);
        // The question string is taken from a solved board, and the paste window counts its
        // nonzero digits as givens.
        string text = source.BS.GetQuestionString();
        source.Close();

        var DW = UI.Start();
        var paste = new PasetFromClipBoardWindow(DW, text);
        Assert.Equal(UI.LockedCandidatePuzzle.Count(c => c != '0'), paste.nQuestionCount);
        paste.Show();
        UI.Find<Button>(paste, "OK").PerformClick();
        // Pasting also solves, so the test waits until the window is back to Default and the board
        // is solved.
        UI.PumpUntil(() => DW.CurrentFormState == FormState.Default && DW.BS.bSolved);
        Assert.Equal(UI.LockedCandidatePuzzle, UI.Givens(DW));
        Assert.Equal(UI.LockedCandidateAnswer, UI.Answers(DW));

        // givens that break the rules (a second 4 in the first row) are refused and leave an empty board
        var broken = new PasetFromClipBoardWindow(DW, "44" + UI.LockedCandidatePuzzle.Substring(2));
        broken.Show();
        var alerts = UI.Answering(() =>
        {
            UI.Find<Button>(broken, "OK").PerformClick();
            UI.PumpUntil(() => DW.CurrentFormState == FormState.Default);
        });
        Assert.Equal(new[] { "与条件設定エラー" }, alerts);
        // The refused paste leaves an empty board.
        Assert.Equal(new string('0', 81), UI.Answers(DW));
        DW.Close();
    }
}
