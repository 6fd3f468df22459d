/*
 * Shows the scanned source image next to a rendered board of the digits the OCR read, so the user
 * can accept or reject them. The rendered bitmap's size fixes both picture boxes and the whole
 * layout. OK closes this dialog and then queues owner.Input with the read array; Cancel only
 * closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NumberPlaceMakerForm.OCR
{
    /// <summary>
    /// OCRの読取結果を元画像と並べて確認するフォーム
    /// </summary>
    public class OCRResultViewer : Form
    {
        /// <summary>
        /// Digits read by the OCR, handed back unchanged to the owner on OK.
        /// </summary>
        private int[,] arrTextData;
        private SudokuOCRProcessor owner;

        public OCRResultViewer(Bitmap SourceImage, int[,] arrTextData, SudokuOCRProcessor owner)
        {
            this.arrTextData = arrTextData;
            this.owner = owner;

            // Drawn from the same array. Its size sets every position below: a 300x300 image gives
            // a client area of 636x378.
            Bitmap ResultImage = PasetFromClipBoardWindow.CreateQuestionBitmap(arrTextData);

            this.Text = "OCR読み取り結果";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;

            this.Controls.Add(new Label { Text = "読み込んだ画像", Location = new Point(12, 9), AutoSize = true });
            // The source is zoomed, keeping its aspect ratio, into a box the same size as the
            // rendered board so the two line up.
            this.Controls.Add(new PictureBox
            {
                Image = SourceImage,
                SizeMode = PictureBoxSizeMode.Zoom,
                Location = new Point(12, 30),
                Size = ResultImage.Size,
                BorderStyle = BorderStyle.FixedSingle
            });
            this.Controls.Add(new Label { Text = "下のように数字が入力されます。", Location = new Point(ResultImage.Width + 24, 9), AutoSize = true });
            this.Controls.Add(new PictureBox { Image = ResultImage, Location = new Point(ResultImage.Width + 24, 30), Size = ResultImage.Size });

            // Both buttons end 18 pixels from the right edge. For width W, Cancel spans 2W-57 to
            // 2W+18 inside a 2W+36 wide client, and OK sits 81 pixels to its left.
            Button OKButton = new Button { Text = "OK", Location = new Point(ResultImage.Width * 2 - 138, ResultImage.Height + 38), Size = new Size(75, 30) };
            OKButton.Click += OKButton_Click;
            this.Controls.Add(OKButton);
            Button BuCancelButton = new Button { Text = "キャンセル", Location = new Point(ResultImage.Width * 2 - 57, ResultImage.Height + 38), Size = new Size(75, 30) };
            BuCancelButton.Click += (sender, e) => { this.Close(); };
            this.Controls.Add(BuCancelButton);

            this.ClientSize = new Size(ResultImage.Width * 2 + 36, ResultImage.Height + 78);
            //PictureBoxは画像を破棄しないため、フォームの破棄時に破棄する
            this.Disposed += (sender, e) => { ResultImage.Dispose(); };
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            //読取設定フォームは結果表示を閉じてから閉じる
            this.Close();
            // BeginInvoke returns at once, so the owner runs Input later on its own thread, after
            // this handler has finished.
            this.owner.BeginInvoke((Action)(() => { this.owner.Input(this.arrTextData); }));
        }
    }
}
