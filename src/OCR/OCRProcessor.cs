/*
 * Dialog that turns a photographed number-place grid into a 9x9 digit array. The constructor
 * caches every source pixel colour, then thresholds them into a dark/light map using three RGB
 * sliders; the same thresholding runs again when the update button is pressed. The read button
 * finds the ten vertical and ten horizontal grid lines in that map. It cuts out the interior of
 * each of the 81 cells and passes each cell to ONOCR for recognition. The resulting grid goes to
 * OCRResultViewer, and Input forwards a grid to DW.SetQuestion and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NumberPlaceMakerForm.OCR
{
    /// <summary>
    /// OCRへの読取設定を行うフォーム
    /// </summary>
    public class SudokuOCRProcessor : Form
    {
        private System.ComponentModel.IContainer components;
        private Bitmap SourceImage;
        /// <summary>
        /// Preview bitmap sized to the picture box, not the source, so only its top-left part is
        /// shown.
        /// </summary>
        private Bitmap ChangedImage;
        /// <summary>
        /// Thresholded map of the whole source indexed [x, y], where true marks a dark pixel;
        /// rebuilt by Change_Click and read by button2_Click.
        /// </summary>
        private bool[,] arrBitmap;
        /// <summary>
        /// Source colours read once with GetPixel, so re-thresholding after a slider change does
        /// not read the bitmap again.
        /// </summary>
        private Color[,] arrColor;
        DefaultWindow DW;
        private Label label1;
        private PictureBox pictureBox1;
        private TrackBar RedBorder;
        private GroupBox groupBox1;
        private TrackBar BlueBorder;
        private Button Change;
        private Label label3;
        private TrackBar GreenBorder;
        private Label label2;
        private Label label4;
        private Label label6;
        private Button button3;
        private Button button2;

        public SudokuOCRProcessor(Bitmap Source, DefaultWindow DW)
        {
            this.DW = DW;
            // Must come before Change_Click below, which reads the sliders and the picture box
            // size.
            InitializeComponent();

            SourceImage = Source;

            arrColor = new Color[SourceImage.Size.Width, SourceImage.Size.Height];
            for (int i = 0; i < SourceImage.Size.Width; i++)
            {
                for (int j = 0; j < SourceImage.Size.Height; j++)
                {
                    arrColor[i, j] = SourceImage.GetPixel(i, j);
                }
            }
            // Builds arrBitmap with the designer default of 166 on each slider, so reading works
            // even if the user never presses update.
            Change_Click(null, null);
        }

        private void Change_Click(object sender, EventArgs e)
        {

            arrBitmap = new bool[SourceImage.Size.Width, SourceImage.Size.Height];
            ChangedImage = new Bitmap(pictureBox1.Size.Width, pictureBox1.Size.Height);

            for (int i = 0; i < SourceImage.Size.Width; i++)
            {
                for (int j = 0; j < SourceImage.Size.Height; j++)
                {
                    // A pixel counts as light only when all three channels reach their slider;
                    // with the default 166, a pixel (200, 170, 150) is dark because blue is below
                    // 166.
                    if (arrColor[i, j].R >= RedBorder.Value && arrColor[i, j].B >= BlueBorder.Value && arrColor[i, j].G >= GreenBorder.Value)
                    {
                        arrBitmap[i, j] = false;

                        // With the 150x150 picture box, only source pixels with x and y below 150
                        // reach the preview, while arrBitmap still covers the full image.
                        if (i < pictureBox1.Size.Width && j < pictureBox1.Size.Height)
                            ChangedImage.SetPixel(i, j, Color.White);
                    }
                    else
                    {
                        arrBitmap[i, j] = true;
                        if (i < pictureBox1.Size.Width && j < pictureBox1.Size.Height)
                            ChangedImage.SetPixel(i, j, Color.Black);
                    }
                }
            }
            // The new image is assigned before the old one is disposed, so the picture box never
            // holds a disposed image.
            Image OldImage = pictureBox1.Image;
            pictureBox1.Image = ChangedImage;
            if (OldImage != null) OldImage.Dispose();
            Invalidate();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Row 0 holds vertical lines by x position and row 1 holds horizontal lines by y
            // position; indexes 0 and 9 are the outer border and 1 to 8 the inner lines.
            LineData[,] arrLineData = new LineData[2, 10];

            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    arrLineData[i, j] = new LineData();
                    arrLineData[i, j].nStart = 0;
                    arrLineData[i, j].nEnd = 0;
                }
            }

            // Scans from the left for the first column that is at least 80% dark, and ends the
            // border at the first column after it that is not.
            bool b = false;
            for (int i = 0; i < SourceImage.Width; i++)
            {
                if (IsColLineExist(arrBitmap, SourceImage.Width, SourceImage.Height, i, 0.8))
                {
                    if (!b)
                    {
                        arrLineData[0, 0].nStart = i;
                        b = true;
                    }
                }
                else
                {
                    if (b)
                    {
                        arrLineData[0, 0].nEnd = i - 1;
                        break;
                    }
                }
            }

            b = false;
            // Finds the right border the same way, scanning leftwards, so nEnd is set first and
            // nStart where the dark run stops.
            for (int i = SourceImage.Width - 1; i >= 0; i--)
            {
                if (IsColLineExist(arrBitmap, SourceImage.Width, SourceImage.Height, i, 0.8))
                {
                    if (!b)
                    {
                        arrLineData[0, 9].nEnd = i;
                        b = true;
                    }
                }
                else
                {
                    if (b)
                    {
                        arrLineData[0, 9].nStart = i + 1;
                        break;
                    }
                }
            }

            // nEnd stays 0 when no column from the right reaches 80% darkness, and reading stops
            // with an error message.
            if (arrLineData[0, 9].nEnd == 0)
            {
                MessageBox.Show("ナンプレを認識できませんでした。", "エラー");
                return;
            }

            // Top and bottom borders are found the same way, using rows instead of columns.
            b = false;
            for (int i = 0; i < SourceImage.Height; i++)
            {
                if (IsRowLineExist(arrBitmap, SourceImage.Width, SourceImage.Height, i, 0.8))
                {
                    if (!b)
                    {
                        arrLineData[1, 0].nStart = i;
                        b = true;
                    }
                }
                else
                {
                    if (b)
                    {
                        arrLineData[1, 0].nEnd = i - 1;
                        break;
                    }
                }
            }

            b = false;
            for (int i = SourceImage.Height - 1; i >= 0; i--)
            {
                if (IsRowLineExist(arrBitmap, SourceImage.Width, SourceImage.Height, i, 0.8))
                {
                    if (!b)
                    {
                        arrLineData[1, 9].nEnd = i;
                        b = true;
                    }
                }
                else
                {
                    if (b)
                    {
                        arrLineData[1, 9].nStart = i + 1;
                        break;
                    }
                }
            }

            if (arrLineData[1, 9].nEnd == 0)
            {
                MessageBox.Show("ナンプレを認識できませんでした。", "エラー");
                return;
            }

            for (int i = 1; i <= 8; i++)
            {
                // Inner lines are searched around evenly spaced guesses; if the outer line centres
                // are 11 and 281, the span is 270, nWidth is 270/18 = 15, and for i = 3, nSearch
                // is 270*3/9 + 11 = 101, so columns 86 to 116 are tested.
                int nWidth = ((arrLineData[0, 9].nEnd + arrLineData[0, 9].nStart) / 2 - (arrLineData[0, 0].nEnd + arrLineData[0, 0].nStart) / 2) / 18;
                int nSearch = ((arrLineData[0, 9].nEnd + arrLineData[0, 9].nStart) / 2 - (arrLineData[0, 0].nEnd + arrLineData[0, 0].nStart) / 2) * i / 9 + (arrLineData[0, 0].nEnd + arrLineData[0, 0].nStart) / 2;
                b = false;
                for (int j = -nWidth; j <= nWidth; j++)
                {
                    // Inner lines only need half the column dark, not 80%; the first dark run
                    // inside the window becomes the line.
                    if (IsColLineExist(arrBitmap, SourceImage.Width, SourceImage.Height, nSearch + j, 0.5))
                    {
                        if (!b)
                        {
                            arrLineData[0, i].nStart = nSearch + j;
                            b = true;
                        }
                    }
                    else
                    {
                        if (b)
                        {
                            arrLineData[0, i].nEnd = nSearch + j - 1;
                            break;
                        }
                    }
                }

                // If no run in the window ends before the window does, nEnd stays 0 and reading
                // aborts.
                if (arrLineData[0, i].nEnd == 0)
                {
                    MessageBox.Show("ナンプレを認識できません", "エラー");
                    return;
                }
            }

            pictureBox1.Invalidate();

            for (int i = 1; i <= 8; i++)
            {
                int nWidth = ((arrLineData[1, 9].nEnd + arrLineData[1, 9].nStart) / 2 - (arrLineData[1, 0].nEnd + arrLineData[1, 0].nStart) / 2) / 18;
                int nSearch = ((arrLineData[1, 9].nEnd + arrLineData[1, 9].nStart) / 2 - (arrLineData[1, 0].nEnd + arrLineData[1, 0].nStart) / 2) * i / 9 + (arrLineData[1, 0].nEnd + arrLineData[1, 0].nStart) / 2;
                b = false;
                for (int j = -nWidth; j <= nWidth; j++)
                {
                    if (IsRowLineExist(arrBitmap, SourceImage.Width, SourceImage.Height, nSearch + j, 0.5))
                    {
                        if (!b)
                        {
                            arrLineData[1, i].nStart = nSearch + j;
                            b = true;
                        }
                    }
                    else
                    {
                        if (b)
                        {
                            arrLineData[1, i].nEnd = nSearch + j - 1;
                            break;
                        }
                    }
                }

                if (arrLineData[1, i].nEnd == 0)
                {
                    MessageBox.Show("ナンプレを認識できません", "エラー");
                    return;
                }

            }

            int[,] arrTextData = new int[9, 9];

            //初期化
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    arrTextData[j, i] = 0;
                }
            }

            ONOCR nocr = new ONOCR();

            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    // The cell is the gap strictly between two lines; if one line ends at 12 and
                    // the next starts at 41, the width is 28, covering pixels 13 to 40.
                    int nWidth = arrLineData[0, j + 1].nStart - arrLineData[0, j].nEnd - 1;
                    int nHeight = arrLineData[1, i + 1].nStart - arrLineData[1, i].nEnd - 1;

                    // This local array shadows the field, so the source map is reached through
                    // this.arrBitmap.
                    bool[,] arrBitmap = new bool[nWidth, nHeight];

                    for (int k = 0; k < nWidth; k++)
                    {
                        for (int l = 0; l < nHeight; l++)
                        {
                            arrBitmap[k, l] = this.arrBitmap[arrLineData[0, j].nEnd + 1 + k, arrLineData[1, i].nEnd + 1 + l];
                        }
                    }

                    // ONOCR returns a digit character or 'E'; an 'E' leaves the cell at 0, which
                    // the grid uses for blank.
                    char cResult = nocr.Execute(arrBitmap, nWidth, nHeight, false);
                    if (cResult != 'E')
                    {
                        // arrTextData is indexed [column, row], matching the [x, y] order of the
                        // bitmaps.
                        arrTextData[j, i] = int.Parse(cResult.ToString());
                    }
                }
            }
            
            using (OCRResultViewer OCRV = new OCRResultViewer(SourceImage, arrTextData,this))
            {
                OCRV.ShowDialog();
            }
        }

        /// <summary>
        /// Counts every dark pixel in the column, whether contiguous or not; with a height of 300
        /// and a factor of 0.8, at least 240 dark pixels are needed.
        /// </summary>
        private bool IsColLineExist(bool[,] arrBitmap, int nWidth, int nHeight, int nColNumber, double dFactor)
        {
            int nContinue = 0;

            for (int i = 0; i < nHeight; i++)
            {
                if (arrBitmap[nColNumber, i])
                    nContinue++;
            }

            if (nContinue >= nHeight * dFactor)
                return true;
            return false;
        }

        /// <summary>
        /// Row version of IsColLineExist: counts dark pixels across the full width.
        /// </summary>
        private bool IsRowLineExist(bool[,] arrBitmap, int nWidth, int nHeight, int nRowNumber, double dFactor)
        {
            int nContinue = 0;

            for (int i = 0; i < nWidth; i++)
            {
                if (arrBitmap[i, nRowNumber])
                    nContinue++;
            }

            if (nContinue >= nWidth * dFactor)
                return true;
            return false;
        }

        /// <summary>
        /// Passes a recognised grid to DW.SetQuestion, then closes this dialog.
        /// </summary>
        public void Input(int[,] arrData)
        {
            DW.SetQuestion(arrData);
            this.Close();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
      this.label1 = new System.Windows.Forms.Label();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.RedBorder = new System.Windows.Forms.TrackBar();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.label6 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.Change = new System.Windows.Forms.Button();
      this.BlueBorder = new System.Windows.Forms.TrackBar();
      this.label3 = new System.Windows.Forms.Label();
      this.GreenBorder = new System.Windows.Forms.TrackBar();
      this.label2 = new System.Windows.Forms.Label();
      this.button3 = new System.Windows.Forms.Button();
      this.button2 = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.RedBorder)).BeginInit();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.BlueBorder)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.GreenBorder)).BeginInit();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(192, 12);
      this.label1.TabIndex = 8;
      this.label1.Text = "変換後画像(一部分のみ表示されます)";
      // 
      // pictureBox1
      // 
      this.pictureBox1.Location = new System.Drawing.Point(45, 24);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(150, 150);
      this.pictureBox1.TabIndex = 7;
      this.pictureBox1.TabStop = false;
      // 
      // RedBorder
      // 
      this.RedBorder.Location = new System.Drawing.Point(6, 30);
      this.RedBorder.Maximum = 255;
      this.RedBorder.Name = "RedBorder";
      this.RedBorder.Size = new System.Drawing.Size(365, 45);
      this.RedBorder.TabIndex = 2;
      this.RedBorder.TickStyle = System.Windows.Forms.TickStyle.None;
      this.RedBorder.Value = 166;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.label6);
      this.groupBox1.Controls.Add(this.label4);
      this.groupBox1.Controls.Add(this.Change);
      this.groupBox1.Controls.Add(this.BlueBorder);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.GreenBorder);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.RedBorder);
      this.groupBox1.Location = new System.Drawing.Point(230, 9);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(377, 215);
      this.groupBox1.TabIndex = 9;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "変換の詳細";
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(4, 164);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(278, 48);
      this.label6.TabIndex = 4;
      this.label6.Text = "画像変換時の基準を設定します。\r\n最小値が0で、最大値が255です。\r\n入力画像のRGB値が全て上記の値よりも大きい場合に白\r\nそれ以" +
    "外の場合に黒と判定されます。";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(6, 107);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(17, 12);
      this.label4.TabIndex = 7;
      this.label4.Text = "青";
      // 
      // Change
      // 
      this.Change.Location = new System.Drawing.Point(296, 170);
      this.Change.Name = "Change";
      this.Change.Size = new System.Drawing.Size(75, 23);
      this.Change.TabIndex = 4;
      this.Change.Text = "画像を更新";
      this.Change.UseVisualStyleBackColor = true;
      this.Change.Click += new System.EventHandler(this.Change_Click);
      // 
      // BlueBorder
      // 
      this.BlueBorder.Location = new System.Drawing.Point(6, 122);
      this.BlueBorder.Maximum = 255;
      this.BlueBorder.Name = "BlueBorder";
      this.BlueBorder.Size = new System.Drawing.Size(365, 45);
      this.BlueBorder.TabIndex = 6;
      this.BlueBorder.TickStyle = System.Windows.Forms.TickStyle.None;
      this.BlueBorder.Value = 166;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(6, 59);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(17, 12);
      this.label3.TabIndex = 5;
      this.label3.Text = "緑";
      // 
      // GreenBorder
      // 
      this.GreenBorder.Location = new System.Drawing.Point(6, 74);
      this.GreenBorder.Maximum = 255;
      this.GreenBorder.Name = "GreenBorder";
      this.GreenBorder.Size = new System.Drawing.Size(365, 45);
      this.GreenBorder.TabIndex = 4;
      this.GreenBorder.TickStyle = System.Windows.Forms.TickStyle.None;
      this.GreenBorder.Value = 166;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(6, 15);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(17, 12);
      this.label2.TabIndex = 3;
      this.label2.Text = "赤";
      // 
      // button3
      // 
      this.button3.Location = new System.Drawing.Point(120, 201);
      this.button3.Name = "button3";
      this.button3.Size = new System.Drawing.Size(75, 23);
      this.button3.TabIndex = 11;
      this.button3.Text = "キャンセル";
      this.button3.UseVisualStyleBackColor = true;
      this.button3.Click += new System.EventHandler(this.button3_Click);
      // 
      // button2
      // 
      this.button2.Location = new System.Drawing.Point(28, 201);
      this.button2.Name = "button2";
      this.button2.Size = new System.Drawing.Size(75, 23);
      this.button2.TabIndex = 10;
      this.button2.Text = "読込み実行";
      this.button2.UseVisualStyleBackColor = true;
      this.button2.Click += new System.EventHandler(this.button2_Click);
      // 
      // SudokuOCRProcessor
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(620, 234);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.button3);
      this.Controls.Add(this.button2);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "SudokuOCRProcessor";
      this.Text = "OCR読み取り設定";
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.RedBorder)).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.BlueBorder)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.GreenBorder)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

        }
        #endregion
    }
}
