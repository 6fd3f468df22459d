/*
 * Builds a step-by-step HTML walkthrough of solving the current board, all within the constructor.
 * It acts as the INavigationElement that NavigationShowNext2 fills, and it reads CurrentND after
 * each call. Each step saves a board image next to the HTML file and appends a table with that
 * image and its explanation. Drawing and image saving are passed through DW.Invoke to the window's
 * thread. When it ends, the navigation data is cleared and the board is redrawn.
 */
using System;
using System.IO;
using System.Text;

using NumberPlaceMakerForm.Surface;
using NumberPlaceMakerForm.Surface.Navigation;

namespace NumberPlaceMakerForm
{
    //the navigation written to an HTML file, the twin of NavigationWindow
    public class NavigationHTML : INavigationElement
    {
        BigSurface BS;
        OutputSystem OS;
        SaveNavigationSetting Setting;
        string sFolderName;
        string sBaseName;
        /// <summary>
        /// Page text collected over the whole run and written in one go at the end.
        /// </summary>
        StringBuilder sb;
        /// <summary>
        /// 0 for the question image, then 1, 2 and so on per shown step, with one more for the
        /// final board. It numbers the image files and the step titles.
        /// </summary>
        int nStep;

        //current navigation data
        public NavigationData CurrentND { get; set; }

        //whether or not need more time to examine what will be the next navigation
        public bool bRecalculate { get; set; }

        public bool bShowDetailInNavigation { get; set; }

        //the constructor makes the whole site
        public NavigationHTML(SaveNavigationSetting Setting, string sFileName, DefaultWindow DW)
        {
            this.BS = DW.BS;
            this.OS = DW.GetOutputSystem();
            this.Setting = Setting;
            this.CurrentND = null;
            this.bRecalculate = false;
            this.bShowDetailInNavigation = Setting.bShowDetailInNavigation;
            // Images go into the HTML file's folder and are named from its base name, so the page
            // can refer to them by bare file name.
            this.sFolderName = Path.GetDirectoryName(Path.GetFullPath(sFileName));
            this.sBaseName = Path.GetFileNameWithoutExtension(sFileName);
            this.nStep = 0;

            // If navigation can't start, no image or HTML is written, and the cleanup at the end
            // is skipped.
            if (this.BS.StartNavigation2() == InputResult.Error)
            {
                return;
            }

            this.sb = new StringBuilder();
            BigSurface.AppendHTMLHead(this.sb);
            this.sb.Append("\t\t<title>ナンプレ解説</title>\r\n");
            this.sb.Append("\t</head>\r\n");
            this.sb.Append("\t<body class=\"Default\">\r\n");

            //the start board
            this.SaveBoardImage(DW, Setting.bDeleteCandidate);
            // The question image was saved just above as step 0, using the setting's candidate
            // choice. Its text part is left empty.
            this.AppendStep("問題", "");

            InputResult result;
            // Loops while each call returns Success. A Success that leaves CurrentND null adds no
            // step and no image, and any other result ends the loop.
            while ((result = this.BS.NavigationShowNext2(this)) == InputResult.Success)
            {
                if (this.CurrentND == null)
                {
                    continue;
                }
                // Incremented before saving so that GetImagePath names the new image. The first
                // shown step is saved as base_001.
                this.nStep++;
                DW.Invoke((Action)(() =>
                {
                    this.OS.DrawNavigation(this.CurrentND);
                    this.CurrentND.BigBitmap.Save(this.GetImagePath(), Setting.ImageFormat);
                }));
                this.AppendStep(this.nStep.ToString() + ". " + this.CurrentND.sTitle, this.CurrentND.sContent);
            }

            // Only a NotChanged result finishes the page and writes the HTML. With any other
            // result the HTML file isn't written, though images already saved stay on disk.
            if (result == InputResult.NotChanged)
            {
                //the last part: the board where the navigation stops
                this.nStep++;
                // The final board is saved with candidates kept (false), under the next step
                // number.
                this.SaveBoardImage(DW, false);
                if (this.BS.bSolved)
                {
                    this.AppendStep("解答", "ナンプレの解が得られました。");
                }
                else
                {
                    this.AppendStep("解析終了", "現在の解法で解析できるのはここまでです。");
                }
                this.sb.Append("\t\t<p class=\"FontTypeSmall\">このファイルは、ナンプレメーカーによって作成されました。</p>\r\n");
                this.sb.Append("\t</body>\r\n");
                this.sb.Append("</html>");
                // The HTML goes to the given path, overwriting any existing file, and the
                // stylesheet is written into the same folder.
                using (StreamWriter writer = new StreamWriter(sFileName))
                {
                    writer.Write(this.sb.ToString());
                }
                DW.HtmlDesignWindow.CreateCss(this.sFolderName);
            }

            //put the board back as NavigationWindow.EndNavigationProcess does
            this.BS.ClearNDS();
            // Runs after both the finished and the unfinished loop endings.
            DW.Invoke((Action)(() =>
            {
                this.OS.DrawAll();
                this.OS.ClearTempImage();
            }));
        }

        //save the board as the image of the current step
        private void SaveBoardImage(DefaultWindow DW, bool bDeleteCandidate)
        {
            DW.Invoke((Action)(() =>
            {
                this.OS.DrawAll();
                this.OS.SaveCurrentBigImage(this.GetImagePath(), bDeleteCandidate, this.Setting.ImageFormat);
            }));
        }

        //the file name of the image of the current step
        private string GetImageName()
        {
            // Zero-padded to three digits: base name sol at step 7 gives sol_007 plus the
            // setting's extension. Step 1000 just prints four digits.
            return this.sBaseName + "_" + this.nStep.ToString("000") + this.Setting.sImageExtension;
        }

        private string GetImagePath()
        {
            return Path.Combine(this.sFolderName, this.GetImageName());
        }

        //write a step: the image and the explanation placed by the setting
        private void AppendStep(string sTitle, string sContent)
        {
            string sImage = "<img src=\"" + this.GetImageName() + "\" alt=\"" + sTitle + "\" />";
            // Newlines in the content become <br /> so a multi-line explanation keeps its breaks.
            string sText = "<p class=\"FontTypeTitle\">" + sTitle + "</p><p class=\"FontTypeSmall\">" + sContent.Replace("\n", "<br />") + "</p>";

            this.sb.Append("\t\t<table class=\"TableStyle\" summary=\"" + sTitle + "\">\r\n");
            // Right and Left put the image and the text side by side in one row. Top and Bottom
            // stack them in two rows.
            switch (this.Setting.ExplanationPosition)
            {
                case ExplanationPositionEnum.Right:
                    this.sb.Append("\t\t\t<tr><td>" + sImage + "</td><td>" + sText + "</td></tr>\r\n");
                    break;
                case ExplanationPositionEnum.Left:
                    this.sb.Append("\t\t\t<tr><td>" + sText + "</td><td>" + sImage + "</td></tr>\r\n");
                    break;
                case ExplanationPositionEnum.Top:
                    this.sb.Append("\t\t\t<tr><td>" + sText + "</td></tr>\r\n\t\t\t<tr><td>" + sImage + "</td></tr>\r\n");
                    break;
                case ExplanationPositionEnum.Bottom:
                    this.sb.Append("\t\t\t<tr><td>" + sImage + "</td></tr>\r\n\t\t\t<tr><td>" + sText + "</td></tr>\r\n");
                    break;
            }
            this.sb.Append("\t\t</table>\r\n");
        }
    }
}
