/*
 * Tests puzzle recognition from a drawn image and from a dragged rectangle of the screen.
 * PuzzleImage paints a 9x9 grid with digits; SudokuOCRProcessor reads it, and its 読込み実行 button
 * opens a result viewer as a modal window that Read passes to a callback. The read digits come
 * from the viewer's private arrTextData field through reflection. Cancel leaves the board empty
 * and the processor open; OK fills the givens, closes the processor and solves the board.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NumberPlaceMakerForm;
using NumberPlaceMakerForm.OCR;
using Xunit;

/// <summary>OCR > ファイルから / 画面から.</summary>
public class OCRTests
{
    /// <summary>A 9x9 puzzle drawn as an image cropped to its grid.</summary>
    static Bitmap PuzzleImage(string puzzle)
    {
        var bmp = new Bitmap(363, 363);
        using (var g = Graphics.FromImage(bmp))
        using (var thick = new Pen(Color.Black, 3))
        using (var font = new Font(FontFamily.GenericSansSerif, 22, FontStyle.Bold, GraphicsUnit.Pixel))
        {
            g.Clear(Color.White);
            for (int i = 0; i <= 9; i++)
            {
                // Every third line is thick, marking the 3x3 boxes.
                var pen = i % 3 == 0 ? thick : Pens.Black;
                g.DrawLine(pen, 1 + i * 40, 0, 1 + i * 40, 363);
                g.DrawLine(pen, 0, 1 + i * 40, 363, 1 + i * 40);
            }
            for (int k = 0; k < 81; k++)
            {
                // Each digit is drawn 13 right and 8 below the top left corner of its cell.
                if (puzzle[k] != '0') g.DrawString(puzzle[k].ToString(), font, Brushes.Black, k % 9 * 40 + 13, k / 9 * 40 + 8);
            }
        }
        return bmp;
    }

    /// <summary>Runs 読込み実行 on the processor and hands the result viewer to answer.</summary>
    static void Read(SudokuOCRProcessor processor, System.Action<Form> answer)
    {
        processor.Show();
        // The viewer opens modally, so it is answered by the timer in UI.Answering.
        UI.Answering(() => UI.Find<Button>(processor, "読込み実行").PerformClick(), answer);
    }

    /// <summary>
    /// Reads the array as [column, row], row by row, into 81 characters in the order the puzzle
    /// strings use.
    /// </summary>
    static string Digits(int[,] arr) => string.Concat(Enumerable.Range(0, 81).Select(k => arr[k % 9, k / 9]));

    [Fact]
    public void OCR_ReadsTheDigitsOfAnImageIntoTheViewer_CancelLeavesTheBoard()
    {
        var DW = UI.Start();
        var processor = new SudokuOCRProcessor(PuzzleImage(UI.LockedCandidatePuzzle), DW);
        string read = null;
        Read(processor, viewer =>
        {
            // arrTextData is private, so reflection reads it before the viewer closes.
            read = Digits((int[,])viewer.GetType().GetField("arrTextData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer));
            UI.Find<Button>(viewer, "キャンセル").PerformClick();
        });
        Assert.Equal(UI.LockedCandidatePuzzle, read);
        Assert.False(processor.IsDisposed);
        // Cancel must leave every given at 0.
        Assert.Equal(new string('0', 81), UI.Givens(DW));
        processor.Close();
        DW.Close();

        // a digit of a large scan is one dark region of some twenty thousand pixels
        var large = new Bitmap(280, 350);
        using (var g = Graphics.FromImage(large))
        using (var font = new Font(FontFamily.GenericSansSerif, 280, FontStyle.Bold, GraphicsUnit.Pixel))
        {
            g.Clear(Color.White);
            g.DrawString("8", font, Brushes.Black, new RectangleF(0, 0, 280, 350), new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
        }
        // A single large digit filling a whole 280 by 350 image is read through ONOCR directly,
        // without the grid.
        Assert.Equal('8', new ONOCR().Execute(large, 384, false));
    }

    [Fact]
    public void OCR_OkPutsTheDigitsOnTheBoardAndClosesTheProcessor()
    {
        var DW = UI.Start();
        var processor = new SudokuOCRProcessor(PuzzleImage(UI.LockedCandidatePuzzle), DW);
        Read(processor, viewer => UI.Find<Button>(viewer, "OK").PerformClick());
        // OK finishes asynchronously; the test waits until the processor is gone, the form is idle
        // and the board reports solved.
        UI.PumpUntil(() => processor.IsDisposed && DW.CurrentFormState == FormState.Default && DW.BS.bSolved);
        Assert.Equal(UI.LockedCandidatePuzzle, UI.Givens(DW));
        DW.Close();
    }

    [Fact]
    public void OCRFromDisplay_CapturesTheDraggedRectangleOfTheScreen()
    {
        // A borderless topmost window places the puzzle at a known screen rectangle, (100,100) to
        // (463,463).
        var shown = new Form
        {
            FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual,
            Bounds = new Rectangle(100, 100, 363, 363), TopMost = true, BackgroundImage = PuzzleImage(UI.LockedCandidatePuzzle)
        };
        shown.Show();
        var sw = System.Diagnostics.Stopwatch.StartNew();
        // Half a second of message pumping lets the window paint before the screen is read.
        UI.PumpUntil(() => sw.ElapsedMilliseconds > 500);

        var capture = new OCRFromDisplay();
        capture.Show();
        // The puzzle window is closed before the drag, so the digits read later come from what the
        // capture already held when it was shown.
        shown.Close();
        Mouse(capture, "OnMouseDown", 100, 100);
        Mouse(capture, "OnMouseMove", 300, 300);
        // Dragging from (100,100) to (463,463) spans 363 pixels each way, the size asserted below.
        Mouse(capture, "OnMouseUp", 463, 463);
        Assert.True(capture.IsImageOK);
        Bitmap image = capture.GetImage();
        capture.Dispose();
        Assert.Equal(new Size(363, 363), image.Size);

        var DW = UI.Start();
        var processor = new SudokuOCRProcessor(image, DW);
        string read = null;
        Read(processor, viewer =>
        {
            read = Digits((int[,])viewer.GetType().GetField("arrTextData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer));
            viewer.Close();
        });
        Assert.Equal(UI.LockedCandidatePuzzle, read);
        processor.Close();
        DW.Close();

        // Esc gives up
        var cancelled = new OCRFromDisplay();
        cancelled.Show();
        // ProcessDialogKey is protected, so reflection delivers Escape.
        typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cancelled, new object[] { Keys.Escape });
        Assert.False(cancelled.IsImageOK);
        cancelled.Dispose();
    }

    static void Mouse(Control c, string method, int x, int y)
    {
        typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
    }
}
