/*
 * Lets the user edit one sub-board: its X/Y position, a diagonal-rule flag, and how its
 * nSize×nSize cells are split into nSize groups. The layout lives in arrGroup, indexed [x, y],
 * where the value nSize marks a cell with no group yet. It can be reset to the default, loaded
 * from a template (9×9 only), reshuffled at random by size-preserving erosion cycles, or entered
 * by hand one cell at a time. Drawing uses three bitmap layers: a blank grid, then thick borders
 * between groups, then a colour fill per cell. Edits act on a copy of the incoming data; OK passes
 * new data to the owning SurfaceSettingForm only when it differs, and Delete asks that form to
 * remove the sub-board.
 */
namespace NumberPlaceMakerForm.SurfaceSettingSystem
{
    using NumberPlaceMakerForm.SurfaceSetting;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class SmallSurfaceSettingForm : Form
    {
        /// <summary>
        /// Pixel width of one cell; with nMargin it fixes both the drawing layout and the
        /// conversion from click position to cell.
        /// </summary>
        private int nButtonSize = 0x19;
        private int nMargin = 20;
        /// <summary>
        /// Cells per side and also the number of groups; this value stored in arrGroup marks an
        /// unassigned cell.
        /// </summary>
        private int nSize;
        /// <summary>
        /// Data the form was opened with; OK compares against it and it names the sub-board to
        /// replace or delete.
        /// </summary>
        private SmallSurfaceData SSDPre;
        private SurfaceSettingForm form;
        /// <summary>
        /// Grid with frame and thin lines only; fixed after the constructor and the base of every
        /// redraw.
        /// </summary>
        private Bitmap BlankBitmapData;
        /// <summary>
        /// Bitmap shown in the picture box: the border layer plus group colours.
        /// </summary>
        private Bitmap DisplayBitmapData;
        /// <summary>
        /// One colour per group number; 25 entries, so group numbers 0 to 24 can be painted.
        /// </summary>
        private Color[] arrColor;
        private int[,] arrGroup;
        /// <summary>
        /// Snapshot taken when manual entry starts, restored by Undo.
        /// </summary>
        private int[,] arrGroupBackUp;
        private int[,] arrDefault;
        private bool _bInputCondition;
        /// <summary>
        /// Zero-based group being filled during manual entry; nInputed counts the cells already
        /// given to it.
        /// </summary>
        private int nInputObject;
        private int nInputed;
        private Pen ThickPen;
        private Pen ThinPen;
        private IContainer components = null;
        private Label label1;
        private TextBox textBox1;
        private GroupBox groupBox1;
        private TextBox textBox2;
        private Label label2;
        private GroupBox groupBox2;
        private Button TemplateButton;
        private Button StartSettinngButton;
        private Button SetDefaultButton;
        private Button RandomInputButton;
        private Button UndoButton;
        private CheckBox checkBox1;
        private Button OKButton;
        private Button DeleteButton;
        private Panel panel1;
        private PictureBox SettingPictureBox;
        private Label CurrentConditionLabel;
        private Button BuCancelButton;

        public SmallSurfaceSettingForm(SurfaceSettingForm form, int nSize, SmallSurfaceData SSD)
        {
            this.SSDPre = SSD;
            this.form = form;
            // InitializeComponent must run before bInputCondition is set, because the setter
            // touches OKButton and the label.
            this.InitializeComponent();
            this.nSize = nSize;
            this.arrGroupBackUp = new int[this.nSize, this.nSize];
            this.bInputCondition = false;
            // For nSize 9 this is 2 × 20 + 25 × 9 = 265 pixels square.
            this.SettingPictureBox.Size = new Size((this.nMargin * 2) + (this.nButtonSize * this.nSize), (this.nMargin * 2) + (this.nButtonSize * this.nSize));
            this.BlankBitmapData = new Bitmap(this.SettingPictureBox.Size.Width, this.SettingPictureBox.Size.Height);
            Graphics graphics = Graphics.FromImage(this.BlankBitmapData);
            graphics.FillRectangle(Brushes.White, 0, 0, this.SettingPictureBox.Size.Width, this.SettingPictureBox.Size.Height);
            this.ThickPen = new Pen(Color.Black, 3f);
            this.ThinPen = new Pen(Color.Black, 1f);
            // Four thick lines frame the grid; the loops below add a thin line at each inner cell
            // boundary.
            graphics.DrawLine(this.ThickPen, new Point(this.nMargin, this.nMargin), new Point(this.nMargin, this.nMargin + (this.nButtonSize * this.nSize)));
            graphics.DrawLine(this.ThickPen, new Point(this.nMargin, this.nMargin), new Point(this.nMargin + (this.nButtonSize * this.nSize), this.nMargin));
            graphics.DrawLine(this.ThickPen, new Point(this.nMargin, this.nMargin + (this.nButtonSize * this.nSize)), new Point(this.nMargin + (this.nButtonSize * this.nSize), this.nMargin + (this.nButtonSize * this.nSize)));
            graphics.DrawLine(this.ThickPen, new Point(this.nMargin + (this.nButtonSize * this.nSize), this.nMargin), new Point(this.nMargin + (this.nButtonSize * this.nSize), this.nMargin + (this.nButtonSize * this.nSize)));
            for (int i = 1; i < this.nSize; i++)
            {
                graphics.DrawLine(this.ThinPen, new Point(this.nMargin + (this.nButtonSize * i), this.nMargin), new Point(this.nMargin + (this.nButtonSize * i), this.nMargin + (this.nButtonSize * this.nSize)));
            }
            for (int j = 1; j < this.nSize; j++)
            {
                graphics.DrawLine(this.ThinPen, new Point(this.nMargin, this.nMargin + (this.nButtonSize * j)), new Point(this.nMargin + (this.nButtonSize * this.nSize), this.nMargin + (this.nButtonSize * j)));
            }
            graphics.Dispose();
            // Both working layers start as copies of the blank grid.
            this.DisplayBitmapData = new Bitmap(this.BlankBitmapData);
            this.LineBitmapData = new Bitmap(this.BlankBitmapData);
            this.arrColor = new Color[0x19];
            this.arrColor[0] = Color.HotPink;
            this.arrColor[1] = Color.Fuchsia;
            this.arrColor[2] = Color.Gold;
            this.arrColor[3] = Color.FromArgb(0xff, 0x80, 0);
            this.arrColor[4] = Color.Gray;
            this.arrColor[5] = Color.Khaki;
            this.arrColor[6] = Color.Maroon;
            this.arrColor[7] = Color.FromArgb(0x40, 0x80, 0xc0);
            this.arrColor[8] = Color.FromArgb(0x40, 0xff, 0x80);
            this.arrColor[9] = Color.MidnightBlue;
            this.arrColor[10] = Color.FromArgb(0x40, 0x80, 0x80);
            this.arrColor[11] = Color.Moccasin;
            this.arrColor[12] = Color.FromArgb(0x80, 0x80, 0x40);
            this.arrColor[13] = Color.FromArgb(0x80, 0xc0, 0x80);
            this.arrColor[14] = Color.FromArgb(0xc0, 0x40, 0x40);
            this.arrColor[15] = Color.FromArgb(0, 0xff, 0);
            this.arrColor[0x10] = Color.FromArgb(0, 0, 0xff);
            this.arrColor[0x11] = Color.FromArgb(0xc0, 0xc0, 0xc0);
            this.arrColor[0x12] = Color.FromArgb(0x80, 0xff, 0xff);
            this.arrColor[0x13] = Color.Salmon;
            this.arrColor[20] = Color.FromArgb(0xc0, 0xc0, 0x40);
            this.arrColor[0x15] = Color.SlateBlue;
            this.arrColor[0x16] = Color.Tan;
            this.arrColor[0x17] = Color.FromArgb(0xc0, 0xff, 0x80);
            this.arrColor[0x18] = Color.Violet;
            // The clone keeps edits away from SSDPre's array until OK builds new data.
            this.arrGroup = (int[,]) this.SSDPre.arrGroupSetting.Clone();
            this.arrDefault = SurfaceSettingForm.GetInitialGroupSetting(this.nSize);
            this.DrawAll();
            this.textBox1.Text = this.SSDPre.nUserPositionX.ToString();
            this.textBox2.Text = this.SSDPre.nUserPositionY.ToString();
            this.checkBox1.Checked = this.SSDPre.bCross;
            this.SettingPictureBox.Image = this.DisplayBitmapData;
            // Templates exist only for 9×9 boards, matching the check in SetGroupDataFromTemplate.
            if (this.nSize != 9)
            {
                this.TemplateButton.Enabled = false;
            }
            else
            {
                this.TemplateButton.Enabled = true;
            }
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            // Passing null asks the owner to remove SSDPre; a false result means it is the only
            // sub-board, so the form stays open and shows an error.
            if (this.form.SwitchSmallSurfaceData(this.SSDPre, null))
            {
                base.Close();
            }
            else
            {
                MessageBox.Show("この部分盤面は唯一の部分盤面であるため削除できません。", "エラー");
            }
        }

        /// <summary>
        /// Full redraw: rebuilds the border layer, copies it onto the display bitmap, then fills
        /// each assigned cell with its group colour; cells holding nSize stay white.
        /// </summary>
        private void DrawAll()
        {
            this.DrawLines();
            Graphics graphics = Graphics.FromImage(this.DisplayBitmapData);
            graphics.DrawImage(this.LineBitmapData, new Point(0, 0));
            for (int i = 0; i < this.nSize; i++)
            {
                for (int j = 0; j < this.nSize; j++)
                {
                    if (this.arrGroup[i, j] != this.nSize)
                    {
                        using (SolidBrush brush = new SolidBrush(this.arrColor[this.arrGroup[i, j]]))
                        {
                            // The +2 offset and −3 size keep the fill inside the cell so the
                            // 3-pixel and 1-pixel lines stay visible.
                            graphics.FillRectangle(brush, this.nMargin + (this.nButtonSize * i) + 2, this.nMargin + (this.nButtonSize * j) + 2, this.nButtonSize - 3, this.nButtonSize - 3);
                        }
                    }
                }
            }
            graphics.Dispose();
            // The Image object is unchanged and only its pixels changed, so the picture box must
            // be invalidated to repaint.
            this.SettingPictureBox.Invalidate();
        }

        /// <summary>
        /// Rebuilds LineBitmapData from the blank grid, adding a thick segment on each edge between
        /// two adjacent cells of different groups. When every cell holds the same value, as right
        /// after manual entry starts, no inner thick lines appear.
        /// </summary>
        public void DrawLines()
        {
            Graphics graphics = Graphics.FromImage(this.LineBitmapData);
            graphics.DrawImage(this.BlankBitmapData, new Point(0, 0));
            // First pass compares each cell with its right-hand neighbour and draws the vertical
            // edge at boundary i + 1.
            for (int i = 0; i < (this.nSize - 1); i++)
            {
                for (int j = 0; j < this.nSize; j++)
                {
                    if (this.arrGroup[i, j] != this.arrGroup[i + 1, j])
                    {
                        graphics.DrawLine(this.ThickPen, this.nMargin + (this.nButtonSize * (i + 1)), this.nMargin + (this.nButtonSize * j), this.nMargin + (this.nButtonSize * (i + 1)), this.nMargin + (this.nButtonSize * (j + 1)));
                    }
                }
            }
            // Second pass compares each cell with the one below it and draws the horizontal edge
            // between them.
            for (int k = 0; k < this.nSize; k++)
            {
                for (int m = 0; m < (this.nSize - 1); m++)
                {
                    if (this.arrGroup[k, m] != this.arrGroup[k, m + 1])
                    {
                        graphics.DrawLine(this.ThickPen, this.nMargin + (this.nButtonSize * k), this.nMargin + (this.nButtonSize * (m + 1)), this.nMargin + (this.nButtonSize * (k + 1)), this.nMargin + (this.nButtonSize * (m + 1)));
                    }
                }
            }
            graphics.Dispose();
        }

        /// <summary>
        /// Runs one erosion cycle. A random group takes a neighbouring cell from another group,
        /// then the group that lost it takes a cell in turn, until a step takes a cell from the
        /// starting group. Each group in the chain gains one cell and loses one, so all sizes stay
        /// the same. Example: group 2 takes from 5, 5 takes from 0, 0 takes from 2, and the loop
        /// ends.
        /// </summary>
        private void Execute()
        {
            //500回続けて呼ばれても同じ乱数列にならないよう、時刻ではなくGuidから種を取る
            Random random = new Random(Guid.NewGuid().GetHashCode());
            int nStartGroup = random.Next(this.nSize);
            int nGroup = nStartGroup;
            do
            {
                // Candidates are cells of other groups orthogonally next to the current group
                // whose removal IsPossibleToErode allows. A cell touching several cells of the
                // group is added once per contact, so it is more likely to be picked.
                List<Point> list = new List<Point>();
                for (int j = 0; j < this.nSize; j++)
                {
                    for (int k = 0; k < this.nSize; k++)
                    {
                        if (this.arrGroup[j, k] == nGroup)
                        {
                            if ((j != 0) && (this.arrGroup[j - 1, k] != nGroup))
                            {
                                if (this.IsPossibleToErode(j - 1, k))
                                {
                                    list.Add(new Point(j - 1, k));
                                }
                            }
                            if ((k != 0) && (this.arrGroup[j, k - 1] != nGroup))
                            {
                                if (this.IsPossibleToErode(j, k - 1))
                                {
                                    list.Add(new Point(j, k - 1));
                                }
                            }
                            if ((j != (this.nSize - 1)) && (this.arrGroup[j + 1, k] != nGroup))
                            {
                                if (this.IsPossibleToErode(j + 1, k))
                                {
                                    list.Add(new Point(j + 1, k));
                                }
                            }
                            if ((k != (this.nSize - 1)) && (this.arrGroup[j, k + 1] != nGroup))
                            {
                                if (this.IsPossibleToErode(j, k + 1))
                                {
                                    list.Add(new Point(j, k + 1));
                                }
                            }
                        }
                    }
                }
                int nPick = random.Next(list.Count);
                // The chosen cell joins the current group, and its former group becomes the
                // current group for the next step.
                int nErodedGroup = this.arrGroup[list[nPick].X, list[nPick].Y];
                this.arrGroup[list[nPick].X, list[nPick].Y] = nGroup;
                nGroup = nErodedGroup;
            }
            while (nStartGroup != nGroup);
        }

        /// <summary>
        /// Renumbers groups in reading order. It scans rows top to bottom and each row left to
        /// right, and gives each group number the next new number when first seen. Example, nSize 4
        /// with a top row of 2,2,0,1: 2→0, 0→1, 1→2, and group 3 gets 3 later. Every value must be
        /// within 0..nSize−1 here because it indexes arrFound.
        /// </summary>
        public void GroupAdjustment()
        {
            int[] arrNewNumber = new int[this.nSize];
            int nNextNumber = 0;
            for (int i = 0; i < this.nSize; i++)
            {
                arrNewNumber[i] = this.nSize;
            }
            bool[] arrFound = new bool[this.nSize];
            for (int j = 0; j < this.nSize; j++)
            {
                arrFound[j] = false;
            }
            for (int k = 0; k < this.nSize; k++)
            {
                for (int m = 0; m < this.nSize; m++)
                {
                    if (!arrFound[this.arrGroup[m, k]])
                    {
                        arrFound[this.arrGroup[m, k]] = true;
                        arrNewNumber[this.arrGroup[m, k]] = nNextNumber;
                        nNextNumber++;
                        // Once all nSize numbers are handed out the scan stops early.
                        if (nNextNumber == this.nSize)
                        {
                            break;
                        }
                    }
                }
                if (nNextNumber == this.nSize)
                {
                    break;
                }
            }
            // Applies the mapping to every cell, then redraws.
            for (int n = 0; n < this.nSize; n++)
            {
                for (int m = 0; m < this.nSize; m++)
                {
                    this.arrGroup[n, m] = arrNewNumber[this.arrGroup[n, m]];
                }
            }
            this.DrawAll();
        }

        private void UpdateLabel()
        {
            if (!this.bInputCondition)
            {
                this.CurrentConditionLabel.Text = "現在のグループ分け状況は以下のようになっています。";
            }
            else
            {
                // The group is shown 1-based; for nSize 9 with 4 cells clicked, 5 remain.
                this.CurrentConditionLabel.Text = "グループ" + (this.nInputObject + 1).ToString() + "に設定するマスをクリックしてください。(残り" + (this.nSize - this.nInputed).ToString() + "マス)";
            }
        }

        /// <summary>
        /// Assigns only an unassigned cell; a cell already in a group returns Error and stays
        /// unchanged. Only that cell is painted, and the border layer is not rebuilt.
        /// </summary>
        private InputResult SetGroup(int X, int Y, int nGroupNumber)
        {
            if (this.arrGroup[X, Y] != this.nSize)
            {
                return InputResult.Error;
            }
            this.arrGroup[X, Y] = nGroupNumber;
            using (Graphics graphics = Graphics.FromImage(this.DisplayBitmapData))
            using (SolidBrush brush = new SolidBrush(this.arrColor[this.arrGroup[X, Y]]))
            {
                graphics.FillRectangle(brush, this.nMargin + (this.nButtonSize * X) + 2, this.nMargin + (this.nButtonSize * Y) + 2, this.nButtonSize - 3, this.nButtonSize - 3);
            }
            this.SettingPictureBox.Invalidate();
            return InputResult.Success;
        }

        /// <summary>
        /// Copies a 9×9 layout into arrGroup and redraws; other sizes are ignored.
        /// TemplateButton_Click hands this form to a TemplateSlection dialog.
        /// </summary>
        public void SetGroupDataFromTemplate(int[,] arrData)
        {
            if (this.nSize == 9)
            {
                for (int i = 0; i < this.nSize; i++)
                {
                    for (int j = 0; j < this.nSize; j++)
                    {
                        this.arrGroup[i, j] = arrData[i, j];
                    }
                }
                this.DrawAll();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.groupBox1 = new GroupBox();
            this.textBox2 = new TextBox();
            this.label2 = new Label();
            this.groupBox2 = new GroupBox();
            this.CurrentConditionLabel = new Label();
            this.panel1 = new Panel();
            this.SettingPictureBox = new PictureBox();
            this.UndoButton = new Button();
            this.TemplateButton = new Button();
            this.RandomInputButton = new Button();
            this.StartSettinngButton = new Button();
            this.SetDefaultButton = new Button();
            this.checkBox1 = new CheckBox();
            this.OKButton = new Button();
            this.DeleteButton = new Button();
            this.BuCancelButton = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize) this.SettingPictureBox).BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x24, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "X座標";
            this.textBox1.Location = new Point(0x30, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(0x41, 0x13);
            this.textBox1.TabIndex = 3;
            this.textBox1.Text = "1";
            this.groupBox1.Controls.Add(this.textBox2);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x79, 0x40);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "座標";
            this.textBox2.Location = new Point(0x30, 0x25);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(0x41, 0x13);
            this.textBox2.TabIndex = 6;
            this.textBox2.Text = "1";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 40);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x24, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "Y座標";
            this.groupBox2.Controls.Add(this.CurrentConditionLabel);
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Controls.Add(this.UndoButton);
            this.groupBox2.Controls.Add(this.TemplateButton);
            this.groupBox2.Controls.Add(this.RandomInputButton);
            this.groupBox2.Controls.Add(this.StartSettinngButton);
            this.groupBox2.Controls.Add(this.SetDefaultButton);
            this.groupBox2.Location = new Point(12, 0x52);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(0x2a6, 0x1f1);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "ブロック分けの設定";
            this.CurrentConditionLabel.AutoSize = true;
            this.CurrentConditionLabel.Location = new Point(7, 0x2c);
            this.CurrentConditionLabel.Name = "CurrentConditionLabel";
            this.CurrentConditionLabel.Size = new Size(0x23, 12);
            this.CurrentConditionLabel.TabIndex = 13;
            this.CurrentConditionLabel.Text = "label3";
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.SettingPictureBox);
            this.panel1.Location = new Point(6, 0x4c);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x27d, 0x171);
            this.panel1.TabIndex = 12;
            this.SettingPictureBox.Location = new Point(3, 3);
            this.SettingPictureBox.Name = "SettingPictureBox";
            this.SettingPictureBox.Size = new Size(0x268, 0x153);
            this.SettingPictureBox.TabIndex = 0;
            this.SettingPictureBox.TabStop = false;
            this.SettingPictureBox.Click += new EventHandler(this.SettingPictureBox_Click);
            this.UndoButton.Location = new Point(0xa8, 0x12);
            this.UndoButton.Name = "UndoButton";
            this.UndoButton.Size = new Size(0x4b, 0x17);
            this.UndoButton.TabIndex = 9;
            this.UndoButton.Text = "元に戻す";
            this.UndoButton.UseVisualStyleBackColor = true;
            this.UndoButton.Click += new EventHandler(this.UndoButton_Click);
            this.TemplateButton.Location = new Point(330, 0x12);
            this.TemplateButton.Name = "TemplateButton";
            this.TemplateButton.Size = new Size(0x4b, 0x17);
            this.TemplateButton.TabIndex = 11;
            this.TemplateButton.Text = "テンプレート";
            this.TemplateButton.UseVisualStyleBackColor = true;
            this.TemplateButton.Click += new EventHandler(this.TemplateButton_Click);
            this.RandomInputButton.Location = new Point(0xf9, 0x12);
            this.RandomInputButton.Name = "RandomInputButton";
            this.RandomInputButton.Size = new Size(0x4b, 0x17);
            this.RandomInputButton.TabIndex = 10;
            this.RandomInputButton.Text = "ランダム";
            this.RandomInputButton.UseVisualStyleBackColor = true;
            this.RandomInputButton.Click += new EventHandler(this.RandomInputButton_Click);
            this.StartSettinngButton.Location = new Point(6, 0x12);
            this.StartSettinngButton.Name = "StartSettinngButton";
            this.StartSettinngButton.Size = new Size(0x4b, 0x17);
            this.StartSettinngButton.TabIndex = 7;
            this.StartSettinngButton.Text = "設定開始";
            this.StartSettinngButton.UseVisualStyleBackColor = true;
            this.StartSettinngButton.Click += new EventHandler(this.StartSettinngButton_Click);
            this.SetDefaultButton.Location = new Point(0x57, 0x12);
            this.SetDefaultButton.Name = "SetDefaultButton";
            this.SetDefaultButton.Size = new Size(0x4b, 0x17);
            this.SetDefaultButton.TabIndex = 8;
            this.SetDefaultButton.Text = "初期状態";
            this.SetDefaultButton.UseVisualStyleBackColor = true;
            this.SetDefaultButton.Click += new EventHandler(this.SetDefaultButton_Click);
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new Point(0x8b, 12);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(0x1a4, 0x1c);
            this.checkBox1.TabIndex = 6;
            this.checkBox1.Text = "対角線ルールを適用する\r\n(縦、横、ブロックだけでなく、対角線上にあるマスの間でも数字を揃える場合にチェック)";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.OKButton.Location = new Point(0x1b7, 0x2f);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(0x4b, 0x17);
            this.OKButton.TabIndex = 7;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            this.DeleteButton.Location = new Point(0x259, 0x2f);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new Size(0x4b, 0x17);
            this.DeleteButton.TabIndex = 8;
            this.DeleteButton.Text = "盤面削除";
            this.DeleteButton.UseVisualStyleBackColor = true;
            this.DeleteButton.Click += new EventHandler(this.DeleteButton_Click);
            this.BuCancelButton.Location = new Point(0x208, 0x2f);
            this.BuCancelButton.Name = "BuCancelButton";
            this.BuCancelButton.Size = new Size(0x4b, 0x17);
            this.BuCancelButton.TabIndex = 9;
            this.BuCancelButton.Text = "キャンセル";
            this.BuCancelButton.UseVisualStyleBackColor = true;
            this.BuCancelButton.Click += new EventHandler(this.CancelButton_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x2c2, 0x24f);
            base.ControlBox = false;
            base.Controls.Add(this.BuCancelButton);
            base.Controls.Add(this.DeleteButton);
            base.Controls.Add(this.OKButton);
            base.Controls.Add(this.checkBox1);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBox1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Name = "SmallSurfaceSettingForm";
            base.ShowInTaskbar = false;
            this.Text = "部分盤面設定";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize) this.SettingPictureBox).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Decides whether cell (X, Y) can leave its group without emptying the group or splitting
        /// it around the cell. It looks only at same-group orthogonal neighbours and the diagonal
        /// cells between them.
        /// </summary>
        private bool IsPossibleToErode(int X, int Y)
        {
            int nGroup = this.arrGroup[X, Y];
            List<Point> list = new List<Point>();
            if ((X != 0) && (this.arrGroup[X - 1, Y] == nGroup))
            {
                list.Add(new Point(X - 1, Y));
            }
            if ((Y != 0) && (this.arrGroup[X, Y - 1] == nGroup))
            {
                list.Add(new Point(X, Y - 1));
            }
            if ((X != (this.nSize - 1)) && (this.arrGroup[X + 1, Y] == nGroup))
            {
                list.Add(new Point(X + 1, Y));
            }
            if ((Y != (this.nSize - 1)) && (this.arrGroup[X, Y + 1] == nGroup))
            {
                list.Add(new Point(X, Y + 1));
            }
            // Zero neighbours (the group would vanish) and four neighbours both fall through to
            // false.
            switch (list.Count)
            {
                case 1:
                    return true;

                // Neighbours at a right angle stay joined only through the diagonal between them.
                // For (X−1,Y) and (X,Y−1) the first check tests (X−1,Y−1), and the second tests
                // (X,Y) itself. Neighbours in a straight line would be cut apart, so the result is
                // false.
                case 2:
                    if ((list[0].X != list[1].X) && (list[0].Y != list[1].Y))
                    {
                        return (this.arrGroup[list[0].X, list[1].Y] == nGroup) && (this.arrGroup[list[1].X, list[0].Y] == nGroup);
                    }
                    return false;

                // The list order follows the checks above (left, up, right, down). Each branch
                // finds the two neighbours on one line and requires both diagonals on the third
                // neighbour's side, so all three stay connected.
                case 3:
                    if ((list[0].X == X) && (list[1].X == X))
                    {
                        return (this.arrGroup[list[2].X, list[0].Y] == nGroup) && (this.arrGroup[list[2].X, list[1].Y] == nGroup);
                    }
                    if ((list[2].X == X) && (list[1].X == X))
                    {
                        return (this.arrGroup[list[0].X, list[2].Y] == nGroup) && (this.arrGroup[list[0].X, list[1].Y] == nGroup);
                    }
                    if ((list[0].X == X) && (list[2].X == X))
                    {
                        return (this.arrGroup[list[1].X, list[0].Y] == nGroup) && (this.arrGroup[list[1].X, list[2].Y] == nGroup);
                    }
                    if ((list[0].Y == Y) && (list[1].Y == Y))
                    {
                        return (this.arrGroup[list[0].X, list[2].Y] == nGroup) && (this.arrGroup[list[1].X, list[2].Y] == nGroup);
                    }
                    if ((list[2].Y == Y) && (list[1].Y == Y))
                    {
                        return (this.arrGroup[list[2].X, list[0].Y] == nGroup) && (this.arrGroup[list[1].X, list[0].Y] == nGroup);
                    }
                    if ((list[0].Y == Y) && (list[2].Y == Y))
                    {
                        return (this.arrGroup[list[0].X, list[1].Y] == nGroup) && (this.arrGroup[list[2].X, list[1].Y] == nGroup);
                    }
                    break;
            }
            return false;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            int nPositionX = 0;
            int nPositionY = 0;
            try
            {
                nPositionX = int.Parse(this.textBox1.Text);
                nPositionY = int.Parse(this.textBox2.Text);
            }
            catch
            {
                MessageBox.Show("「座標」には半角数字を入力してください。", "エラー");
                return;
            }
            // Positions must be positive, and manual entry must be finished because unassigned
            // cells still hold nSize.
            if ((nPositionX <= 0) || (nPositionY <= 0))
            {
                MessageBox.Show("「座標」には自然数を入力してください。", "エラー");
            }
            else if (this.bInputCondition)
            {
                MessageBox.Show("ジグザグ型の設定が完了していません。", "エラー");
            }
            else
            {
                // The new data takes the arrGroup array itself rather than an element copy as
                // GetData makes.
                SmallSurfaceData ssdAnother = new SmallSurfaceData(this.nSize) {
                    nUserPositionX = nPositionX,
                    nUserPositionY = nPositionY,
                    bCross = this.checkBox1.Checked,
                    arrGroupSetting = this.arrGroup
                };
                // The owner is told only when something changed; the form closes either way.
                if (!SmallSurfaceData.IsSame(this.SSDPre, ssdAnother))
                {
                    this.form.SwitchSmallSurfaceData(this.SSDPre, ssdAnother);
                }
                base.Close();
            }
        }

        private void RandomInputButton_Click(object sender, EventArgs e)
        {
            // Manual entry leaves cells holding nSize, which Execute and GroupAdjustment cannot
            // handle, so the default layout is restored first.
            if (this.bInputCondition)
            {
                this.SetDefault();
            }
            // 500 cycles, each keeping every group's size, followed by renumbering so groups read
            // in order.
            for (int i = 0; i < 500; i++)
            {
                this.Execute();
            }
            this.GroupAdjustment();
        }

        private void SetDefaultButton_Click(object sender, EventArgs e)
        {
            this.SetDefault();
        }

        /// <summary>
        /// Closes without passing anything back; SSDPre is untouched because edits went to a clone.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Copies arrGroup element by element, so the result has its own array; int.Parse throws if
        /// a position box holds non-numeric text.
        /// </summary>
        public SmallSurfaceData GetData()
        {
            SmallSurfaceData data = new SmallSurfaceData(this.nSize) {
                nUserPositionX = int.Parse(this.textBox1.Text),
                nUserPositionY = int.Parse(this.textBox2.Text),
                arrGroupSetting = new int[this.nSize, this.nSize]
            };
            for (int i = 0; i < this.nSize; i++)
            {
                for (int j = 0; j < this.nSize; j++)
                {
                    data.arrGroupSetting[i, j] = this.arrGroup[i, j];
                }
            }
            data.bCross = this.checkBox1.Checked;
            return data;
        }

        /// <summary>
        /// Releases the pens and bitmaps created in the constructor.
        /// </summary>
        ~SmallSurfaceSettingForm()
        {
            this.ThickPen.Dispose();
            this.ThinPen.Dispose();
            this.BlankBitmapData.Dispose();
            this.DisplayBitmapData.Dispose();
            this.LineBitmapData.Dispose();
        }

        /// <summary>
        /// Also leaves manual entry, which through the property re-enables OK and resets the label.
        /// </summary>
        public void SetDefault()
        {
            for (int i = 0; i < this.nSize; i++)
            {
                for (int j = 0; j < this.nSize; j++)
                {
                    this.arrGroup[i, j] = this.arrDefault[i, j];
                }
            }
            this.DrawAll();
            this.bInputCondition = false;
        }

        private void SettingPictureBox_Click(object sender, EventArgs e)
        {
            if (this.bInputCondition)
            {
                // The mouse position is converted to picture box coordinates because the picture
                // may be scrolled inside panel1.
                Point point = this.SettingPictureBox.PointToClient(Control.MousePosition);
                // Math.Floor makes clicks left of or above the grid give −1 instead of truncating
                // to 0. With margin 20 and cell 25, x = 70 gives 2, and x = 10 gives −0.4, which
                // becomes −1 and is rejected.
                Point cell = new Point((int)Math.Floor((point.X - this.nMargin) / (double)this.nButtonSize), (int)Math.Floor((point.Y - this.nMargin) / (double)this.nButtonSize));
                if ((cell.X < this.nSize) && (cell.X > -1))
                {
                    if ((cell.Y < this.nSize) && (cell.Y > -1))
                    {
                        // A click on an already assigned cell returns Error and is ignored.
                        if (this.SetGroup(cell.X, cell.Y, this.nInputObject) != InputResult.Error)
                        {
                            this.nInputed++;
                            // After nSize cells the next group starts.
                            if (this.nInputed == this.nSize)
                            {
                                this.nInputObject++;
                                this.nInputed = 0;
                            }
                            // When only the last group is left, the unassigned cells are exactly
                            // its nSize cells, so they are filled automatically. Manual entry then
                            // ends and GroupAdjustment renumbers and fully redraws.
                            if (this.nInputObject == (this.nSize - 1))
                            {
                                for (int i = 0; i < this.nSize; i++)
                                {
                                    for (int j = 0; j < this.nSize; j++)
                                    {
                                        if (this.arrGroup[i, j] == this.nSize)
                                        {
                                            this.SetGroup(i, j, this.nSize - 1);
                                        }
                                    }
                                }
                                this.DrawLines();
                                this.bInputCondition = false;
                                this.GroupAdjustment();
                            }
                            this.UpdateLabel();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the layout, clears every cell to nSize and enters manual entry. DrawAll then shows
        /// an empty grid with no group borders. Clicking again during entry does nothing.
        /// </summary>
        private void StartSettinngButton_Click(object sender, EventArgs e)
        {
            if (!this.bInputCondition)
            {
                for (int i = 0; i < this.nSize; i++)
                {
                    for (int j = 0; j < this.nSize; j++)
                    {
                        this.arrGroupBackUp[i, j] = this.arrGroup[i, j];
                        this.arrGroup[i, j] = this.nSize;
                    }
                }
                this.nInputed = 0;
                this.nInputObject = 0;
                this.bInputCondition = true;
                this.DrawAll();
            }
        }

        private void TemplateButton_Click(object sender, EventArgs e)
        {
            // Any manual entry in progress is discarded by restoring the default before the dialog
            // opens.
            if (this.bInputCondition)
            {
                this.SetDefault();
            }
            if (this.nSize == 9)
            {
                new TemplateSlection(this).ShowDialog();
            }
        }

        /// <summary>
        /// Only acts during manual entry: restores the layout saved at its start and leaves entry
        /// mode.
        /// </summary>
        private void UndoButton_Click(object sender, EventArgs e)
        {
            if (this.bInputCondition)
            {
                for (int i = 0; i < this.nSize; i++)
                {
                    for (int j = 0; j < this.nSize; j++)
                    {
                        this.arrGroup[i, j] = this.arrGroupBackUp[i, j];
                    }
                }
                this.DrawAll();
                this.bInputCondition = false;
            }
        }

        /// <summary>
        /// Blank grid plus thick group borders, rebuilt by DrawLines and copied under the colours
        /// by DrawAll.
        /// </summary>
        public Bitmap LineBitmapData { get; private set; }

        /// <summary>
        /// Setting this keeps OK disabled during manual entry and refreshes the label, so mode
        /// changes must go through the property rather than the field.
        /// </summary>
        private bool bInputCondition
        {
            get
            {
                return this._bInputCondition;
            }
            set
            {
                this._bInputCondition = value;
                this.OKButton.Enabled = !value;
                this.UpdateLabel();
            }
        }
    }
}
