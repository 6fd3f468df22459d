/*
 * A small tool window over the main window's input area that holds the play mode number pad.
 * Creating it pushes the PlayMode form state, and closing it pops that state once. SetButtonEx
 * moves the selection, redraws the old and new cells and offers digits only for cells without a
 * given. InputAnswer writes into the selected empty cell, marks it right or wrong, then scans the
 * whole board. When every non-given cell matches its answer, it shows a congratulation alert.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NumberPlaceMakerForm.Surface;

namespace NumberPlaceMakerForm.PlayMode
{
    /// <summary>
    /// プレイモードの入力用フォーム
    /// </summary>
    public class PlayModeInputForm : Form
    {
        private DefaultWindow DW;
        private PlayModeOutputLayer PMOL;
        private PlayModeInputButton InputButton;
        /// <summary>
        /// 選択中のマス
        /// </summary>
        private ButtonEx SelectedButton;
        /// <summary>
        /// プレイモード終了処理を開始したか
        /// </summary>
        private bool bEnding = false;

        public BigSurface BS { get; private set; }

        public PlayModeInputForm(DefaultWindow DW, PlayModeOutputLayer PMOL)
        {
            this.DW = DW;
            this.PMOL = PMOL;
            this.BS = DW.BS;

            this.Text = "プレイモード";
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Owner = DW;
            this.StartPosition = FormStartPosition.Manual;
            // Placed at the screen position of the input control's top-left corner, so the pad
            // appears over that control.
            this.Location = DW.GetInputSystem().PointToScreen(Point.Empty);

            InputButton = new PlayModeInputButton(this);
            InputButton.Location = new Point(0, 0);
            this.Controls.Add(InputButton);
            this.ClientSize = InputButton.Size;

            // bEnding makes sure the form state is popped at most once, even if FormClosed is
            // raised more than once.
            this.FormClosed += (sender, e) =>
            {
                if (!bEnding)
                {
                    bEnding = true;
                    this.DW.PopFormStateFunc();
                }
            };

            // Pushed last, after the form is fully set up.
            DW.AddFormStateFunc(FormState.PlayMode);
        }

        /// <summary>
        /// 選択中のマスを変更する
        /// </summary>
        public void SetButtonEx(ButtonEx b)
        {
            ButtonEx previous = SelectedButton;
            SelectedButton = b;
            // Redraws unless both the old and the new selection are null. Selecting the same cell
            // again still redraws it.
            if (previous != null || b != null)
            {
                PMOL.OS.PlayModeReviseSelect(previous);
                PMOL.OS.PlayModeReviseSelect(b);
                PMOL.OS.PlayModeInvalidate();
            }

            // A given cell (nQuestion not 0) or no selection gets an empty digit list. An empty
            // cell gets 1 to nSize with its current entry, for example 1 to 9 on a 9x9 board.
            if (b == null || b.nQuestion != 0)
            {
                InputButton.SetAvailableNumber(new List<int>(), 0);
            }
            else
            {
                InputButton.SetAvailableNumber(Enumerable.Range(1, BS.nSize).ToList(), b.nPlayModeAnswer);
            }
        }

        /// <summary>
        /// 選択中のマスに値を入力する 0は消去
        /// </summary>
        public void InputAnswer(int n)
        {
            ButtonEx b = SelectedButton;
            // Input is ignored without a selection or on a given.
            if (b == null || b.nQuestion != 0)
            {
                return;
            }
            b.SetPlayModeNumber(n);
            // Erasing (0) draws no right or wrong mark.
            if (n != 0)
            {
                PMOL.OS.PlayModeDrawResult(b, n == b.nAnswer);
                PMOL.OS.PlayModeInvalidate();
            }
            // Selecting the same cell again refreshes the pad with its new entry.
            SetButtonEx(b);

            // Null cells are skipped, so only existing non-given cells must match, and the first
            // mismatch returns. The alert appears after every input that leaves the board fully
            // correct, including a repeated one.
            for (int x = 0; x < BS.SurfaceSize.Width; x++)
            {
                for (int y = 0; y < BS.SurfaceSize.Height; y++)
                {
                    ButtonEx cell = BS.arrButton[x, y];
                    if (cell != null && cell.nQuestion == 0 && cell.nPlayModeAnswer != cell.nAnswer)
                    {
                        return;
                    }
                }
            }
            DW.ShowAlert("正解です。おめでとうございます。", "プレイモード");
        }
    }
}
