/*
 * Shows ten fixed 9x9 region layouts one at a time and hands the chosen one back to the
 * SmallSurfaceSettingForm that opened this form. Each layout is a grid of region ids in
 * arrGroupData. CreateImage draws a layout into a bitmap the first time it is shown and reuses
 * that bitmap afterwards. The previous and next buttons move nTemplateNumber with wraparound and
 * redraw. OK passes the current layout to SetGroupDataFromTemplate and closes the form, and Cancel
 * only closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NumberPlaceMakerForm.SurfaceSettingSystem
{
    public partial class TemplateSlection : Form
    {
        /// <summary>
        /// nTemplates must equal the number of layouts assigned below, because the page label, the
        /// cache size and the navigation wraparound all rely on it.
        /// </summary>
        int nTemplates;
        int nTemplateNumber;

        /// <summary>
        /// Cache filled lazily, with one bitmap per layout at the same index as arrGroupData.
        /// </summary>
        Bitmap[] arrBitmap;
        int[][,] arrGroupData;

        /// <summary>
        /// Pixel sizes for the preview. A 25 pixel cell with a 20 pixel border gives a 20*2 + 25*9
        /// = 265 pixel square image, which fits inside the 280 pixel picture box.
        /// </summary>
        int nMargin;
        int nButtonSize;

        /// <summary>
        /// Receives the chosen layout in button1_Click.
        /// </summary>
        SmallSurfaceSettingForm ShapeSetWindow;

        public TemplateSlection(SmallSurfaceSettingForm SS)
        {
            ShapeSetWindow = SS;

            InitializeComponent();
            nTemplates = 10;
            nTemplateNumber = 0;
            nButtonSize = 25;
            nMargin = 20;

            arrBitmap = new Bitmap[nTemplates];
            for (int i = 0; i < nTemplates; i++)
                arrBitmap[i] = null;
            // Every layout must be 9x9, because CreateImage reads cells 0 to 8 in both dimensions.
            // Cells that share a number form one region.
            arrGroupData = new int[nTemplates][,];

            // 0
            arrGroupData[0] = new int[,]{
                {0,0,0,3,3,3,6,6,6},
                {0,0,0,3,3,3,6,6,6},
                {0,0,0,3,3,3,6,6,6},
                {1,1,1,4,4,4,7,7,7},
                {1,1,1,4,4,4,7,7,7},
                {1,1,1,4,4,4,7,7,7},
                {2,2,2,5,5,5,8,8,8},
                {2,2,2,5,5,5,8,8,8},
                {2,2,2,5,5,5,8,8,8}
            };

            // 1
            arrGroupData[1] = new int[,]{
                {0,3,3,3,5,5,5,5,5},
                {0,3,3,3,5,5,5,6,6},
                {0,0,3,3,5,6,6,6,6},
                {0,0,3,4,4,4,6,6,6},
                {0,0,0,4,4,4,8,8,8},
                {1,1,1,4,4,4,7,8,8},
                {1,1,1,1,2,7,7,8,8},
                {1,1,2,2,2,7,7,7,8},
                {2,2,2,2,2,7,7,7,8}
            };

            // 2
            arrGroupData[2] = new int[,]{
                {0,3,3,3,3,3,6,6,6},
                {0,0,3,3,3,6,6,6,7},
                {0,0,0,3,6,6,6,7,7},
                {1,0,0,4,4,4,7,7,7},
                {1,1,0,4,4,4,8,7,7},
                {1,1,1,4,4,4,8,8,7},
                {1,1,2,2,2,5,8,8,8},
                {1,2,2,2,5,5,5,8,8},
                {2,2,2,5,5,5,5,5,8}
            };

            // 3
            arrGroupData[3] = new int[,]{
                {0,3,3,3,5,5,5,5,5},
                {0,0,3,3,5,5,5,5,7},
                {0,0,3,3,3,7,7,7,7},
                {0,0,3,4,4,4,7,7,7},
                {0,0,1,4,4,4,7,8,8},
                {1,1,1,4,4,4,6,8,8},
                {1,1,1,1,6,6,6,8,8},
                {1,2,2,2,2,6,6,8,8},
                {2,2,2,2,2,6,6,6,8},
            };

            // 4
            arrGroupData[4] = new int[,]{
                {0,0,0,0,5,5,5,5,5},
                {0,2,2,2,5,6,6,6,5},
                {0,2,2,2,6,6,6,6,5},
                {0,2,2,4,4,4,6,6,5},
                {0,0,2,4,4,4,7,8,8},
                {1,3,3,4,4,4,7,7,8},
                {1,3,3,3,3,7,7,7,8},
                {1,3,3,3,1,7,7,7,8},
                {1,1,1,1,1,8,8,8,8},
            };
           
            // 5
            arrGroupData[5] = new int[,]{
                {0,3,3,3,3,6,6,6,6},
                {0,0,0,3,3,3,6,6,7},
                {0,0,0,0,4,3,6,6,7},
                {0,1,1,1,4,3,6,7,7},
                {1,1,4,4,4,4,4,7,7},
                {1,1,2,5,4,7,7,7,8},
                {1,2,2,5,4,8,8,8,8},
                {1,2,2,5,5,5,8,8,8},
                {2,2,2,2,5,5,5,5,8},
            };

            // 6
            arrGroupData[6] = new int[,]{
                {0,0,0,0,0,6,6,8,8},
                {0,1,0,1,0,6,6,6,8},
                {1,1,0,1,4,6,8,8,8},
                {1,1,1,1,4,6,6,6,8},
                {2,2,4,4,4,4,4,8,8},
                {2,3,3,3,4,7,7,7,7},
                {2,2,2,3,4,7,5,7,7},
                {2,3,3,3,5,7,5,7,5},
                {2,2,3,3,5,5,5,5,5},
            };

            // 7
            arrGroupData[7] = new int[,]{
                {0,0,0,0,3,6,6,6,6},
                {0,3,3,3,3,6,8,8,6},
                {0,3,3,3,3,6,8,8,6},
                {0,0,0,4,4,4,8,8,6},
                {1,1,1,4,4,4,8,8,8},
                {2,1,1,4,4,4,7,7,7},
                {2,1,1,2,5,5,5,5,7},
                {2,1,1,2,5,5,5,5,7},
                {2,2,2,2,5,7,7,7,7},
            };

            // 8
            arrGroupData[8] = new int[,]{
                {0,0,3,3,3,3,7,7,7},
                {0,0,3,3,3,3,3,7,7},
                {0,0,0,5,5,5,7,7,7},
                {1,0,0,1,5,6,6,7,6},
                {1,1,1,1,5,6,6,6,6},
                {1,2,1,1,5,6,8,8,6},
                {2,2,2,5,5,5,8,8,8},
                {2,2,4,4,4,4,4,8,8},
                {2,2,2,4,4,4,4,8,8},
            };
            
            // 9
            arrGroupData[9] = new int[,]{
                {0,0,0,0,5,5,5,5,6},
                {1,1,1,0,5,5,5,5,6},
                {1,1,0,0,4,6,6,5,6},
                {1,1,0,0,4,6,6,6,6},
                {1,1,4,4,4,4,4,8,8},
                {2,2,2,2,4,7,7,8,8},
                {2,3,2,2,4,7,7,8,8},
                {2,3,3,3,3,7,8,8,8},
                {2,3,3,3,3,7,7,7,7},
            };

            // Shows the first layout straight away and sets the page label to 1/10.
            CreateImage(0);
        }
        
        /// <summary>
        /// The parameter hides the field of the same name. The label uses the field, and every
        /// caller passes the field's value, so the two agree.
        /// </summary>
        private void CreateImage(int nTemplateNumber)
        {
            // 枚数表示
            label2.Text = (this.nTemplateNumber + 1).ToString() + "/" + nTemplates.ToString();

            // A number past the last layout updates only the label.
            if( nTemplateNumber >= nTemplates)
                return;

            // 存在しているか確認
            if (arrBitmap[nTemplateNumber] != null)
            {
                pictureBox1.Image = arrBitmap[nTemplateNumber];
                return;
            }

            // 初期化
            arrBitmap[nTemplateNumber] = new Bitmap(nMargin * 2 + nButtonSize * 9, nMargin * 2 + nButtonSize * 9);
            Graphics Gra = Graphics.FromImage(arrBitmap[nTemplateNumber]);
            Gra.FillRectangle(Brushes.White, 0, 0,
                nMargin * 2 + nButtonSize * 9 - 1, nMargin * 2 + nButtonSize * 9 - 1);

            Pen FatBlack = new Pen(Color.Black, 3);
            Pen ThinBlack = new Pen(Color.Black, 1);

            // 外枠を書く
            for (int i = 0; i <= 9; i++)
            {
                // Index 0 and 9 draw the 3 pixel outer border; the eight inner grid lines are 1
                // pixel wide.
                if (i == 0 || i == 9)
                {
                    Gra.DrawLine(FatBlack,
                        nMargin + nButtonSize * i, nMargin,
                        nMargin + nButtonSize * i, nMargin + nButtonSize * 9);
                    Gra.DrawLine(FatBlack,
                        nMargin, nMargin + nButtonSize * i,
                        nMargin + nButtonSize * 9, nMargin + nButtonSize * i);
                }
                else
                {
                    Gra.DrawLine(ThinBlack,
                        nMargin + nButtonSize * i, nMargin,
                        nMargin + nButtonSize * i, nMargin + nButtonSize * 9);
                    Gra.DrawLine(ThinBlack,
                        nMargin, nMargin + nButtonSize * i,
                        nMargin + nButtonSize * 9, nMargin + nButtonSize * i);
                }
            }
            
            // 横罫太を書く
            for (int i = 0; i < 8; i++)
            {
                // Compares each cell with its neighbour along the first index and draws a thick
                // segment where the region changes. The first index is used as the x coordinate,
                // so the segment is vertical. In layout 0, [2,0] is 0 and [3,0] is 1, which gives
                // a line at x = 20 + 25*3 = 95 from y 20 to 45.
                for (int j = 0; j < 9; j++)
                {
                    if (arrGroupData[nTemplateNumber][i, j] != arrGroupData[nTemplateNumber][i + 1, j])
                    {
                        Gra.DrawLine(FatBlack,
                            nMargin + nButtonSize * (i + 1),  nMargin + nButtonSize * j,
                            nMargin + nButtonSize * (i + 1),  nMargin + nButtonSize * (j + 1));
                    }
                }
            }

            // 縦罫太を書く
            for (int i = 0; i < 9; i++)
            {
                // Same test along the second index, which is the y coordinate, so these segments
                // are horizontal at y = nMargin + nButtonSize*(j+1).
                for (int j = 0; j < 8; j++)
                {
                    if (arrGroupData[nTemplateNumber][i, j] != arrGroupData[nTemplateNumber][i , j+1])
                    {
                        Gra.DrawLine(FatBlack,
                            nMargin + nButtonSize * i, nMargin + nButtonSize * (j + 1),
                            nMargin + nButtonSize *( i + 1), nMargin + nButtonSize * (j + 1));
                    }
                }
            }
            // The pens and the Graphics are released once drawing ends, while the bitmap lives on
            // in the cache.
            FatBlack.Dispose();
            ThinBlack.Dispose();
            Gra.Dispose();


            pictureBox1.Image = arrBitmap[nTemplateNumber];
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Passes the current layout's array object itself to the opening form.
            ShapeSetWindow.SetGroupDataFromTemplate(arrGroupData[nTemplateNumber]);
            Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // Wraps from the last layout back to the first.
            nTemplateNumber++;
            if (nTemplateNumber == nTemplates)
                nTemplateNumber = 0;

            CreateImage(nTemplateNumber);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            
            // Wraps from the first layout round to the last.
            nTemplateNumber--;
            if (nTemplateNumber == -1)
                nTemplateNumber = nTemplates - 1;

            CreateImage(nTemplateNumber);
        }
    }
}
