using NumberPlaceMakerForm;
using NumberPlaceMakerForm.Surface;
using Xunit;

/// <summary>設定 > 盤面形状設定 and the display modes.</summary>
public class SettingsTests
{
    [Fact]
    public void SurfaceSetting_ReplacesTheBoardWithTheChosenShape()
    {
        var DW = UI.Start();
        UI.Answering(() => UI.Menu(DW, "設定", "盤面形状設定"), f =>
        {
            UI.Find<System.Windows.Forms.ComboBox>(f).SelectedIndex = 2;   // 6x6
            UI.Find<System.Windows.Forms.Button>(f, "OK").PerformClick();
        });
        Assert.Equal(6, DW.BS.nSize);
        Assert.Equal(new System.Drawing.Size(6, 6), DW.BS.SurfaceSize);
        Assert.Equal(6 * 40 + 10, DW.GetOutputSystem().Width);

        // a given of the new board rules out its row and column
        DW.BS.SelectButton(0, 0);
        DW.BS.InputOutSide(6);
        Assert.False(DW.BS.arrButton[5, 0].IsExist(6));
        Assert.False(DW.BS.arrButton[0, 5].IsExist(6));
        Assert.True(DW.BS.arrButton[5, 5].IsExist(6));
        DW.Close();
    }

    [Fact]
    public void OutputMode_ToolbarButtonCyclesTheThreeDisplays()
    {
        var DW = UI.Solved(UI.LockedCandidatePuzzle);
        var OS = DW.GetOutputSystem();
        Assert.Equal(OutputMode.Possibility, OS.Mode);
        var images = new System.Collections.Generic.HashSet<System.Drawing.Image> { OS.Image };
        foreach (var next in new[] { OutputMode.QuestionAndAnswer, OutputMode.QuestionOnly, OutputMode.Possibility })
        {
            DW.ChangeOutputMode_Click(DW, System.EventArgs.Empty);
            Assert.Equal(next, OS.Mode);
            images.Add(OS.Image);
        }
        Assert.Equal(3, images.Count);
        DW.Close();
    }
}
