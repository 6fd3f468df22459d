/*
 * Parses a pasted string into a 9 by 9 puzzle, previews it as a bitmap, and on OK hands the grid
 * to DW.SetQuestion; Cancel closes without passing anything on. The array's first index is the
 * column and the second is the row, both in the parser and in CreateQuestionBitmap. nQuestionCount
 * records how many given digits were read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NumberPlaceMakerForm
{
    public partial class PasetFromClipBoardWindow : Form
    {
        /// <summary>
        /// arrQuestion[column, row] holds 1 to 9 for a given digit and 0 for an empty cell.
        /// </summary>
        int[,] arrQuestion;
        DefaultWindow DW; 
        public int nQuestionCount { get; private set; }

        public PasetFromClipBoardWindow(DefaultWindow DW, string s) 
        {
            InitializeComponent();
            //prepare for set question array.
            this.DW = DW;
            this.arrQuestion = new int[9, 9];
            int i, j;
            for (i = 0; i < 9; i++)
            {
                for (j = 0; j < 9; j++)
                {
                    this.arrQuestion[i, j] = 0;
                }
            }

            //analyze input string
            i = j = this.nQuestionCount = 0;
            // Digits 1 to 9 fill the cell and advance. The characters '.' and '0' advance and
            // leave the cell empty, and every other character is skipped without advancing. For
            // example, "1.3" sets [0,0]=1, leaves [1,0] empty, sets [2,0]=3 and counts 2 givens.
            foreach (char ch in s)
            {
                switch (ch)
                {
                    case '1':
                        this.arrQuestion[i, j] = 1;
                        i++;
                        this.nQuestionCount++;
                        break;
                    case '2':
                        this.arrQuestion[i, j] = 2;
                        i++;
                        this.nQuestionCount++;
                        break;
                    case '3':
                        this.arrQuestion[i, j] = 3;
                        i++;
                        this.nQuestionCount++;
                        break;
                    case '4':
                        this.arrQuestion[i, j] = 4;
                        i++;
                        this.nQuestionCount++;
                        break;
                    case '5':
                        this.arrQuestion[i, j] = 5;
                        i++;
                        this.nQuestionCount++;
                        break;
                    case '6':
                        this.arrQuestion[i, j] = 6;
                        i++;
                        this.nQuestionCount++;
                        break;
                    case '7':
                        this.arrQuestion[i, j] = 7;
                        i++;
                        this.nQuestionCount++;
                        break;
                    case '8':
                        this.arrQuestion[i, j] = 8;
                        i++;
                        this.nQuestionCount++;
                        break;
                    case '9':
                        this.arrQuestion[i, j] = 9;
                        i++;
                        this.nQuestionCount++;
                        break;
                    case '.': case '0':
                        i++;
                        break;
                    default:
                        // The continue skips the wrap check below, so ignored characters such as
                        // line breaks never move the position.
                        continue;
                }
                // After the ninth cell of a row, the column resets and the row advances. Parsing
                // stops once 81 cells have been read, and a shorter input leaves the remaining
                // cells at 0.
                if( i == 9 )
                {
                    i = 0;
                    j++;
                    if (j == 9)
                    {
                        break;
                    }
                }
            }


            //show the bitmap of question
            Bitmap bmp = CreateQuestionBitmap(this.arrQuestion);
            // The picture box takes the bitmap's size, 265 by 265 pixels.
            this.pictureBox1.Size = bmp.Size;
            this.pictureBox1.Image = bmp;
            this.pictureBox1.Invalidate();
        }

        //draw the bitmap of question analyzed.
        public static Bitmap CreateQuestionBitmap(int[,] arrQuestion)
        {
            int i, j;
            // Cells are 25 pixels with 20-pixel margins, so the bitmap is 25*9+20*2 = 265 pixels
            // square.
            int size = 25, leftMargin = 20, topMargin = 20;
            Bitmap bmp;
            Graphics g;
            Pen pen, boldPen;
            Font font;
            bmp = new Bitmap(size * 9 + leftMargin * 2, size * 9 + topMargin * 2);
            g = Graphics.FromImage(bmp);
            g.FillRectangle(Brushes.White, 0, 0, bmp.Width, bmp.Height);
            pen = new Pen(Brushes.Black, 1);
            boldPen = new Pen(Brushes.Black, 3);
            for (i = 0; i <= 9; i++)
            {
                // Every third line, including both borders, is bold to mark the 3 by 3 boxes.
                if (i % 3 == 0)
                {
                    g.DrawLine(boldPen, leftMargin + size * i, topMargin, leftMargin + size * i, topMargin + size * 9);
                    g.DrawLine(boldPen, leftMargin, topMargin + size * i, leftMargin + size * 9, topMargin + size * i);
                }
                else
                {
                    g.DrawLine(pen, leftMargin + size * i, topMargin, leftMargin + size * i, topMargin + size * 9);
                    g.DrawLine(pen, leftMargin, topMargin + size * i, leftMargin + size * 9, topMargin + size * i);
                }
            }
            font = new Font("MS UI Gothic", 15);
            for (i = 0; i < 9; i++)
            {
                for (j = 0; j < 9; j++)
                {
                    if (arrQuestion[i, j] != 0)
                    {
                        // Here i sets x and j sets y, which matches the parser's column-first
                        // indexing; the +5 and +3 offsets place the digit inside its cell.
                        g.DrawString(arrQuestion[i, j].ToString(), font, Brushes.Black,new PointF(leftMargin+size*i+5,topMargin+size*j+3));
                    }
                }
            }
            g.Dispose();

            pen.Dispose();
            boldPen.Dispose();
            font.Dispose();
            return bmp;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Only OK passes the parsed grid on; the window closes either way.
            this.DW.SetQuestion(this.arrQuestion);
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
