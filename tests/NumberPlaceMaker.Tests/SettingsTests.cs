/*
 * Tests the board shape settings and the display modes of the output image. The shape dialog
 * replaces the board, and each given then removes its digit from the cells of its row, its column
 * and its region on the new shape. The second test builds two overlapping surfaces, one with
 * diagonals and one from a zigzag template, then creates and solves a question on them. The last
 * test cycles the toolbar's three display modes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NumberPlaceMakerForm;
using NumberPlaceMakerForm.Surface;
using Xunit;

/// <summary>設定 > 盤面形状設定 and the display modes.</summary>
public class SettingsTests
{
    [Fact]
    public void SurfaceSetting_ReplacesTheBoardWithTheChosenShapeInTheChosenDisplay()
    {
        // The display is set to question-only before the shape change, to prove the new board
        // keeps it.
        var DW = UI.Start();
        UI.Menu(DW, "表示", "問題のみ表示");
        UI.Answering(() => UI.Menu(DW, "設定", "盤面形状設定"), f =>
        {
            UI.Find<ComboBox>(f).SelectedIndex = 2;   // 6x6
            UI.Find<Button>(f, "OK").PerformClick();
        });
        Assert.Equal(6, DW.BS.nSize);
        Assert.Equal(new Size(6, 6), DW.BS.SurfaceSize);
        var OS = DW.GetOutputSystem();
        // Six cells of 40 plus 10.
        Assert.Equal(6 * 40 + 10, OS.Width);
        Assert.Equal(OutputMode.QuestionOnly, OS.Mode);
        // In question-only mode no blue candidate is drawn.
        Assert.False(HasCandidates(OS.Image));

        // a given of the new board rules out its row, its column and its zigzag region
        DW.BS.SelectButton(0, 0);
        DW.BS.InputOutSide(6);
        Assert.False(DW.BS.arrButton[5, 0].IsExist(6));
        Assert.False(DW.BS.arrButton[0, 5].IsExist(6));
        // (1,1) shares the zigzag region of (0,0), while (2,2) does not.
        Assert.False(DW.BS.arrButton[1, 1].IsExist(6));
        Assert.True(DW.BS.arrButton[2, 2].IsExist(6));
        UI.Menu(DW, "表示", "可能性表示");
        Assert.True(HasCandidates(OS.Image));
        DW.Close();
    }

    /// <summary>Candidates are drawn in blue; givens and answers are not.</summary>
    static bool HasCandidates(Image image)
    {
        // Only an exact match of Color.Blue counts as a candidate pixel.
        var bmp = (Bitmap)image;
        for (int x = 0; x < bmp.Width; x++)
            for (int y = 0; y < bmp.Height; y++)
                if (bmp.GetPixel(x, y).ToArgb() == Color.Blue.ToArgb()) return true;
        return false;
    }

    [Fact]
    public void SurfaceSetting_TwoSurfacesWithDiagonalsAndAZigzagTemplateTakeAQuestionThatExamineSolves()
    {
        var DW = UI.Start();
        int nDetail = 0;
        // each dialog is answered after the timer's tick, so that the dialog it opens is answered in turn
        UI.Answering(() => UI.Menu(DW, "設定", "盤面形状設定"), f => f.BeginInvoke((Action)(() =>
        {
            switch (f.Text)
            {
                case "盤面形状設定":
                    var list = UI.Find<ListBox>(f);
                    UI.Find<Button>(f, "盤面の追加").PerformClick();
                    list.SelectedIndex = 0;
                    UI.Find<Button>(f, "盤面の詳細").PerformClick();
                    list.SelectedIndex = 1;
                    UI.Find<Button>(f, "盤面の詳細").PerformClick();
                    break;
                case "部分盤面設定":
                    // The first 部分盤面設定 belongs to the first surface and gets the diagonal rule;
                    // the second gets position 7,7 and a template.
                    if (nDetail++ == 0)
                    {
                        UI.Find<CheckBox>(f).Checked = true;   // 対角線ルール
                    }
                    else
                    {
                        f.Controls.Find("textBox1", true)[0].Text = "7";
                        f.Controls.Find("textBox2", true)[0].Text = "7";
                        UI.Find<Button>(f, "テンプレート").PerformClick();
                    }
                    break;
                case "テンプレートから選択":
                    UI.Find<Button>(f, "次へ").PerformClick();
                    break;
            }
            // Every dialog, whichever case handled it, is closed with OK.
            UI.Find<Button>(f, "OK").PerformClick();
        })));
        var BS = DW.BS;
        Assert.Equal(new Size(15, 15), BS.SurfaceSize);
        // The two surfaces leave (0,14) uncovered, so that cell does not exist.
        Assert.Null(BS.arrButton[0, 14]);

        BS.SelectButton(0, 0);
        BS.InputOutSide(5);
        // (8,8) lies on the diagonal through (0,0) on the first surface, so 5 is removed there.
        Assert.False(BS.arrButton[8, 8].IsExist(5));   // the first surface's diagonal
        Assert.True(BS.arrButton[14, 14].IsExist(5));  // the second has none
        BS.SelectButton(10, 8);
        BS.InputOutSide(3);
        Assert.False(BS.arrButton[6, 6].IsExist(3));   // the same zigzag region of the second surface
        Assert.True(BS.arrButton[11, 7].IsExist(3));   // the same 3x3 box, another region

        // Question creation waits until the board reports its pattern ready.
        UI.PumpUntil(() => BS.bPatternReady);
        Assert.Equal(InputResult.Success, BS.CreateAnswer());
        Assert.Equal(InputResult.Success, BS.CreateQuestion());
        string question = UI.Givens(DW), answer = UI.Answers(DW);
        Assert.DoesNotContain('0', answer);
        UI.Menu(DW, "解析", "未解析状態に戻す");
        // Resetting the analysis leaves only the question's digits as answers.
        Assert.Equal(question, UI.Answers(DW));
        BS.Examine(false, false);
        Assert.Equal(answer, UI.Answers(DW));
        DW.Close();
    }

    [Fact]
    public void OutputMode_ToolbarButtonCyclesTheThreeDisplays()
    {
        var DW = UI.Solved(UI.LockedCandidatePuzzle);
        var OS = DW.GetOutputSystem();
        Assert.Equal(OutputMode.Possibility, OS.Mode);
        // Image compares by reference, so after four adds a count of 3 means one image object is
        // seen twice among them.
        var images = new System.Collections.Generic.HashSet<Image> { OS.Image };
        foreach (var next in new[] { OutputMode.QuestionAndAnswer, OutputMode.QuestionOnly, OutputMode.Possibility })
        {
            // Each click moves the mode one step, from Possibility through QuestionAndAnswer and
            // QuestionOnly back to Possibility.
            DW.ChangeOutputMode_Click(DW, EventArgs.Empty);
            Assert.Equal(next, OS.Mode);
            images.Add(OS.Image);
        }
        Assert.Equal(3, images.Count);
        DW.Close();
    }
}
