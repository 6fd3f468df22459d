/*
 * Tests play mode, in which the user fills the blank cells through a number pad window opened from
 * the menu. While it is open the main window's input system is hidden and its form state is
 * PlayMode; closing the pad restores both and re-enables the menu. Digits go to nPlayModeAnswer of
 * the selected cell, never to givens. A message window appears only when the last blank receives
 * its correct digit.
 */
using System.Linq;
using System.Windows.Forms;
using NumberPlaceMakerForm;
using NumberPlaceMakerForm.PlayMode;
using Xunit;

/// <summary>プレイモード > 開始: the user solves the board with a number pad.</summary>
public class PlayModeTests
{
    static PlayModeInputForm Start(DefaultWindow DW)
    {
        UI.Menu(DW, "プレイモード", "開始");
        // The pad is modeless, so it is found among the open forms rather than answered by
        // UI.Answering.
        return Application.OpenForms.OfType<PlayModeInputForm>().Single();
    }

    [Fact]
    public void PlayMode_EntersAndClearsNumbersInEmptyCellsOnly()
    {
        var DW = UI.Solved(UI.LockedCandidatePuzzle);
        var pad = Start(DW);
        Assert.Equal(FormState.PlayMode, DW.CurrentFormState);
        Assert.False(DW.GetInputSystem().Visible);

        var cell = DW.BS.arrButton[1, 0];   // empty, its answer is 1
        DW.BS.SelectButton(1, 0);
        pad.InputAnswer(2);
        Assert.Equal(2, cell.nPlayModeAnswer);
        pad.InputAnswer(1);
        Assert.Equal(1, cell.nPlayModeAnswer);
        // Zero clears the entry.
        pad.InputAnswer(0);
        Assert.Equal(0, cell.nPlayModeAnswer);

        DW.BS.SelectButton(0, 0);           // a given
        pad.InputAnswer(5);
        // Input on a given is ignored, leaving its play answer at 0.
        Assert.Equal(0, DW.BS.arrButton[0, 0].nPlayModeAnswer);

        pad.Close();
        Assert.Equal(FormState.Default, DW.CurrentFormState);
        Assert.True(DW.GetInputSystem().Visible);
        Assert.True(DW.Controls.OfType<MenuStrip>().Single().Items.Cast<ToolStripItem>().All(i => i.Enabled));
        DW.Close();
    }

    [Fact]
    public void PlayMode_SaysSoWhenEveryCellHoldsItsAnswer()
    {
        var DW = UI.Solved(UI.LockedCandidatePuzzle);
        var pad = Start(DW);
        var empty = Enumerable.Range(0, 81).Where(i => UI.LockedCandidatePuzzle[i] == '0').ToList();
        var messages = UI.Answering(() =>
        {
            // All blanks but the first are filled correctly, and no message must appear while one
            // blank is left.
            foreach (int i in empty.Skip(1))
            {
                DW.BS.SelectButton(i % 9, i / 9);
                pad.InputAnswer(UI.LockedCandidateAnswer[i] - '0');
            }
        });
        Assert.Empty(messages);

        int last = empty[0];
        DW.BS.SelectButton(last % 9, last / 9);
        messages = UI.Answering(() => pad.InputAnswer(UI.LockedCandidateAnswer[last] - '0'));
        // Only the last correct digit produces a message, with the caption プレイモード.
        Assert.Equal(new[] { "プレイモード" }, messages);
        pad.Close();
        DW.Close();
    }
}
