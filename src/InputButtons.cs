/*
 * Draws and handles a 3-column by 10-row grid of buttons for numbers 1 to 25 plus a delete button,
 * shown as the PictureBox image. The constructor paints a greyed base image once into
 * UnabledImage. SetAvailableNumberList repaints CurrentImage from that base and highlights the
 * allowed numbers, and Disable restores the base. Clicked maps the mouse position back to a number
 * and passes it to BS.DW.InputOutsideFunc, but only while a list is set and the form is in the
 * Default state. SetBS has to be called before clicks arrive, since Clicked reads BS.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NumberPlaceMakerForm.Surface;

namespace NumberPlaceMakerForm
{
    //the class to make buttons to input numbers to big surface
    public class InputButtons : PictureBox
    {
        //each image to be supplied, 
        Bitmap CurrentImage, UnabledImage;
        //BigSurface as a key of calling logic
        BigSurface BS;
        //the available number list in current state
        List<int> AvailableNumberList;

        //whether or not state is Question-Input or Answer-Input
        bool bIsQuestion;

        //drawing parameter
        int nMargin = 5; //margin in picture box
        /// <summary>
        /// Each cell is nButtonSize pixels square, so with the margin the control is 5*2+30*3 = 100
        /// pixels wide and 5*2+30*10 = 310 pixels high.
        /// </summary>
        int nButtonSize = 30;

        ////////////////////////////////////////////
        /// Constructors and Initialize Methods ////
        ////////////////////////////////////////////

        public InputButtons()
        {
            //default
            this.bIsQuestion = false;
            //set size
            this.Size = new Size(nMargin * 2 + nButtonSize * 3, nMargin * 2 + nButtonSize * 10);

            //make default background
            this.UnabledImage = new Bitmap(nMargin * 2 + nButtonSize * 3, nMargin * 2 + nButtonSize * 10);
            Graphics g = Graphics.FromImage(this.UnabledImage);
            g.FillRectangle(Brushes.Transparent, g.VisibleClipBounds);
            g.FillRectangle(Brushes.DarkKhaki, nMargin, nMargin, nButtonSize * 3, nButtonSize * 10);
            //draw line
            Pen pen = new Pen(Brushes.Black, 3);
            // Eleven horizontal lines (0 to 10 cells down) and four vertical lines (0 to 3 cells
            // across) split the area into 30 cells.
            for (int i = 0; i <= 10; i++)
            {
                g.DrawLine(pen, nMargin, nMargin + nButtonSize * i, nMargin + nButtonSize * 3, nMargin + nButtonSize * i);
            }
            for (int i = 0; i <= 3; i++)
            {
                g.DrawLine(pen, nMargin + nButtonSize * i, nMargin, nMargin + nButtonSize * i, nMargin + nButtonSize * 10);
            }
            //clear unused boxes below delete button
            g.FillRectangle(Brushes.White, nMargin + nButtonSize * 2 + 2, nMargin + nButtonSize * 6 + 2, nButtonSize * 1, nButtonSize * 4);
            //write number
            //font
            Font font = new Font("MS UI Gothic", 14, FontStyle.Bold);
            // Numbers run column by column: column (i-1)/10 and row (i-1)%10. So i=13 sits in
            // column 1, row 2, at x=5+30+4=39 and y=5+60+6=71, and i=26 lands in column 2, row 5,
            // just above the cleared cells.
            for (int i = 1; i <= 26; i++)
            {
                //position
                if (i == 26)
                {
                    g.DrawString("消", font, Brushes.Gray, new PointF(nMargin + nButtonSize * ((i - 1) / 10) + 3, nMargin + nButtonSize * ((i - 1) % 10) + 6));
                }
                else if (i >= 10)
                {
                    g.DrawString(i.ToString(), font, Brushes.Gray, new PointF(nMargin + nButtonSize * ((i - 1) / 10) + 4, nMargin + nButtonSize * ((i - 1) % 10) + 6));
                }
                else
                {
                    // The x offset is +8 for one digit, +4 for two digits and +3 for the delete
                    // mark, so that each glyph sits near the middle of its cell.
                    g.DrawString(i.ToString(), font, Brushes.Gray, new PointF(nMargin + nButtonSize * ((i - 1) / 10) + 8, nMargin + nButtonSize * ((i - 1) % 10) + 6));
                }
            }
            
            //dispose
            pen.Dispose();font.Dispose();
            g.Dispose();

            //prepare for current image
            this.CurrentImage = new Bitmap(this.UnabledImage);
            this.Image = this.CurrentImage;

            // A null list means disabled: Clicked ignores every click until SetAvailableNumberList
            // supplies a list.
            this.AvailableNumberList = null;

            this.Click += this.Clicked;
        }
        public void SetBS(BigSurface BS)
        {
            this.BS = BS;
            // Disable also clears the list, so the buttons start inactive once BS is linked.
            this.Disable();
        }

        /////////////////////////////////
        /// About Drawing process //////
        ////////////////////////////////
        public void SetAvailableNumberList(List<int> EnableNumberList, bool bIsQuestion)
        {
            // A null list is treated as a request to disable, which also resets bIsQuestion to
            // false.
            if (EnableNumberList == null)
            {
                this.Disable();
                return;
            }
            this.bIsQuestion = bIsQuestion;

            //set parameter
            this.AvailableNumberList = EnableNumberList;

            //draw surface each button
            Graphics g = Graphics.FromImage(this.CurrentImage);
            // Drawing the base image first wipes the highlights left by the previous list.
            g.DrawImage(this.UnabledImage, new Point(0, 0));

            Font font = new Font("MS UI Gothic", 14, FontStyle.Bold);
            foreach (int i in EnableNumberList)
            {
                // Values of 26 or more are not drawn here, because 26 is the delete position and
                // is handled after the loop.
                if (i < 26)
                {
                    // Khaki marks answer-input mode and Coral marks question-input mode.
                    if (!this.bIsQuestion)
                    {
                        g.FillRectangle(Brushes.Khaki, nMargin + nButtonSize * ((i - 1) / 10) + 2, nMargin + nButtonSize * ((i - 1) % 10) + 2, nButtonSize - 3, nButtonSize - 3);
                    }
                    else
                    {
                        g.FillRectangle(Brushes.Coral, nMargin + nButtonSize * ((i - 1) / 10) + 2, nMargin + nButtonSize * ((i - 1) % 10) + 2, nButtonSize - 3, nButtonSize - 3);                    
                    }
                    //write number
                    //position
                    if (i >= 10)
                    {
                        g.DrawString(i.ToString(), font, Brushes.Black, new PointF(nMargin + nButtonSize * ((i - 1) / 10) + 4, nMargin + nButtonSize * ((i - 1) % 10) + 6));
                    }
                    else
                    {
                        g.DrawString(i.ToString(), font, Brushes.Black, new PointF(nMargin + nButtonSize * ((i - 1) / 10) + 8, nMargin + nButtonSize * ((i - 1) % 10) + 6));
                    }
                }
            }
            // The delete button is highlighted only in question mode, which matches Clicked, since
            // it forwards the delete button only in that mode.
            if (bIsQuestion)
            {
                //delete button
                g.FillRectangle(Brushes.Khaki, nMargin + nButtonSize * 2 + 2, nMargin + nButtonSize * 5 + 2, nButtonSize - 3, nButtonSize - 3);                    
                g.DrawString("消", font, Brushes.Black, new PointF(nMargin + nButtonSize * 2 + 3, nMargin + nButtonSize * 5 + 6));
            }

            this.Image = this.CurrentImage;
            this.Invalidate();
            g.Dispose();
            font.Dispose();
        }

        private void Clicked(object sender, EventArgs e)
        {
            if (this.AvailableNumberList == null)
            {
                return;
            }
            // Clicks are ignored in every state other than Default.
            if (this.BS.DW.CurrentFormState != FormState.Default)
            {
                return;
            }

            //get mouse point
            Point p = this.PointToClient(Control.MousePosition);
            // Integer division finds the cell: a click at (50, 100) gives column 45/30=1 and row
            // 95/30=3, so n=1*10+3+1=14.
            int nPosx = (p.X - nMargin) / nButtonSize, nPosy = (p.Y - nMargin) / nButtonSize;
            //get number from point
            int n = nPosx * 10 + nPosy + 1;
            //input number
            if (n >= 27 || n <= 0)
            {
                // Values 27 to 30 come from the blank cells below the delete button, and 0 or less
                // falls outside the numbered cells, so both are ignored.
                return;
            }
            else if (n == 26)
            {
                //「消」は与条件のあるマスでだけ有効
                if (this.bIsQuestion) this.BS.DW.InputOutsideFunc(0);
                return;
            }
            else
            {
                // A number is forwarded only when it is in the current list, so a greyed button
                // does nothing.
                if (this.AvailableNumberList.Contains(n))
                {
                    this.BS.DW.InputOutsideFunc(n);
                    return;
                }
            }
        }
        //disable the surface
        public void Disable()
        {
            // Redraws the greyed base and drops the list, so every click is ignored until
            // SetAvailableNumberList is called again.
            Graphics g = Graphics.FromImage(this.CurrentImage);
            this.bIsQuestion = false;
            g.DrawImage(this.UnabledImage, new Point(0, 0));
            this.Image = this.CurrentImage;
            this.Invalidate();
            this.AvailableNumberList = null;
            this.bIsQuestion = false;
            g.Dispose();
        }

    }
}
