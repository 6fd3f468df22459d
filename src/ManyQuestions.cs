/*
 * Shows a small dialog that takes a question count (1 to 100, default 5) and an existing output
 * folder. It then generates that many puzzles on the main window's board. For each puzzle it
 * writes three HTML pages and an XML board file, and at the end it writes an index page and a
 * stylesheet. The Create click checks the folder, stores it in the settings, pushes the Creating
 * form state and runs CreateQuestions through Task.Run. After the work finishes, or fails with a
 * file error, it pops the state and closes the dialog. CreateQuestions uses the shared board, so
 * each new puzzle replaces the previous one before it is exported.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using NumberPlaceMakerForm.Properties;
using NumberPlaceMakerForm.Surface;
using NumberPlaceMakerForm.XML;

namespace NumberPlaceMakerForm
{
    //複数問題作成ウインドウ
    public class ManyQuestions : Form
    {
        /// <summary>
        /// Main window; its board, alerts, form-state stack and stylesheet writer are all used by
        /// this dialog.
        /// </summary>
        DefaultWindow DW;
        NumericUpDown NumberOfQuestionsUpDown;
        TextBox FolderTextBox;
        Button CreateButton;

        public ManyQuestions(DefaultWindow DW)
        {
            this.DW = DW;

            this.Text = "複数問題作成";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(400, 120);

            this.Controls.Add(new Label { Text = "作成する問題数", Location = new Point(12, 15), AutoSize = true });
            this.NumberOfQuestionsUpDown = new NumericUpDown { Location = new Point(120, 12), Width = 60, Minimum = 1, Maximum = 100, Value = 5 };
            this.Controls.Add(this.NumberOfQuestionsUpDown);

            this.Controls.Add(new Label { Text = "出力フォルダ", Location = new Point(12, 45), AutoSize = true });
            // Starts from the folder that the last successful Create click saved into the
            // settings.
            this.FolderTextBox = new TextBox { Location = new Point(120, 42), Width = 190, Text = Settings.Default.HTMLFolderName };
            this.Controls.Add(this.FolderTextBox);
            Button BrowseButton = new Button { Text = "参照...", Location = new Point(315, 38), Size = new Size(75, 30) };
            BrowseButton.Click += (sender, e) =>
            {
                FolderBrowserDialog FBD = new FolderBrowserDialog();
                // The browse dialog opens at whatever the text box holds, and the text is replaced
                // only when the user confirms with OK.
                FBD.SelectedPath = this.FolderTextBox.Text;
                if (FBD.ShowDialog() == DialogResult.OK)
                {
                    this.FolderTextBox.Text = FBD.SelectedPath;
                }
            };
            this.Controls.Add(BrowseButton);

            this.CreateButton = new Button { Text = "作成", Location = new Point(234, 80), Size = new Size(75, 30) };
            this.CreateButton.Click += (sender, e) => { this.CreateButton_Click(); };
            this.Controls.Add(this.CreateButton);
            Button CancelButton = new Button { Text = "キャンセル", Location = new Point(315, 80), Size = new Size(75, 30) };
            CancelButton.Click += (sender, e) => { this.Close(); };
            this.Controls.Add(CancelButton);
        }

        /// <summary>
        /// Called only from the Create button's Click lambda on the UI thread. The awaited Task.Run
        /// keeps the window responsive while puzzles are generated. The code after the await goes
        /// on with the controls and the main window again.
        /// </summary>
        private async void CreateButton_Click()
        {
            string sFolderName = this.FolderTextBox.Text;
            // The folder must already exist. When it doesn't, nothing is created, saved or
            // generated, and the dialog stays open.
            if (!Directory.Exists(sFolderName))
            {
                this.DW.ShowAlert("出力フォルダが見つかりません。", "エラー");
                return;
            }
            // Saved before generation starts, so the chosen folder is remembered even if writing
            // fails later.
            Settings.Default.HTMLFolderName = sFolderName;
            //Monoは既定値のままの設定を空で保存するため、全ての設定に値を入れてから保存する
            foreach (SettingsProperty Property in Settings.Default.Properties)
            {
                Settings.Default[Property.Name] = Settings.Default[Property.Name];
            }
            Settings.Default.Save();

            // Read here, before the work starts, so the worker only gets a plain count and folder
            // string and never touches the controls.
            int nNumberOfQuestions = (int)this.NumberOfQuestionsUpDown.Value;
            // Disabled so that a second run can't start while one is in progress. It is enabled
            // again after the work ends.
            this.CreateButton.Enabled = false;
            this.Text = "複数問題作成 - 作成中...";
            // Pushes the Creating state. PopFormStateFunc below removes it on both success and a
            // caught file error, which returns the main window to Default.
            this.DW.AddFormStateFunc(FormState.Creating);
            try
            {
                await Task.Run(
                    () =>
                    {
                        this.CreateQuestions(nNumberOfQuestions, sFolderName);
                    });
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                this.DW.ShowAlert("ファイルの書き込みに失敗しました。\n" + ex.Message, "エラー");
            }
            this.DW.PopFormStateFunc();
            this.DW.BS.ClearSelection();
            this.CreateButton.Enabled = true;
            this.Text = "複数問題作成";
            // The dialog closes in every handled outcome, including after an error alert.
            this.Close();
        }

        /// <summary>
        /// 問題をnNumberOfQuestions問作成し、問題・解答・問題と解答のHTMLとXMLファイル、目次とスタイルシートをフォルダに書き出します。
        /// </summary>
        public void CreateQuestions(int nNumberOfQuestions, string sFolderName)
        {
            // Works on the main window's live board, so each loop pass overwrites its question and
            // answer before exporting them.
            BigSurface BS = this.DW.BS;
            Settings S = Settings.Default;

            // The index page is built in memory and written only after every question is done, so
            // a failure partway leaves no index file.
            StringBuilder sb = new StringBuilder();
            BigSurface.AppendHTMLHead(sb);
            sb.Append("\t\t<title>ナンプレ問題集</title>\r\n");
            sb.Append("\t</head>\r\n");
            sb.Append("\t<body class=\"Default\">\r\n");
            sb.Append("\t\t<p class=\"FontTypeTitle\">ナンプレ問題集</p>\r\n");
            sb.Append("\t\t<table cellspacing=\"0\" class=\"TableStyle\" summary=\"目次\">\r\n");
            sb.Append("\t\t\t<tbody>\r\n");

            // Numbering starts at 1 and goes into both the file names and the captions. For
            // example, with a question name setting of Question, i = 2 gives Question2.htm and the
            // caption 第2問.
            for (int i = 1; i <= nNumberOfQuestions; i++)
            {
                //解答パターンの準備を待ってから作成、失敗したらやり直す
                do
                {
                    // Blocks this worker thread, polling every 100 ms until the board reports an
                    // answer pattern ready. If CreateQuestion returns Error, the loop goes back to
                    // waiting and tries again, with no retry limit.
                    while (!BS.bPatternReady)
                    {
                        Thread.Sleep(100);
                    }
                } while (BS.CreateQuestion() == InputResult.Error);

                string sQuestion = S.HTMLQuestionName + i.ToString() + ".htm";
                string sAnswer = S.HTMLAnswerName + i.ToString() + ".htm";
                string sQuestionAndAnswer = S.HTMLQuestionAndAnswerName + i.ToString() + ".htm";
                string sXML = S.HTMLXMLName + i.ToString() + ".xml";
                // The flag pairs match the file written: true,false for the question page,
                // false,true for the answer page and true,true for the combined page.
                BS.CreateHTML(i, true, false, Path.Combine(sFolderName, sQuestion));
                BS.CreateHTML(i, false, true, Path.Combine(sFolderName, sAnswer));
                BS.CreateHTML(i, true, true, Path.Combine(sFolderName, sQuestionAndAnswer));
                // The XML holds the board exactly as CreateQuestion left it for this number.
                XMLProcessor.Save(BS, Path.Combine(sFolderName, sXML));

                // One index row per question. The links are bare file names because the index is
                // written into the same folder.
                sb.Append("\t\t\t\t<tr>\r\n");
                sb.Append("\t\t\t\t\t<td class=\"TdIndex\">第" + i.ToString() + "問</td>\r\n");
                sb.Append("\t\t\t\t\t<td class=\"TdIndex\"><a href=\"" + sQuestion + "\">問題</a></td>\r\n");
                sb.Append("\t\t\t\t\t<td class=\"TdIndex\"><a href=\"" + sAnswer + "\">解答</a></td>\r\n");
                sb.Append("\t\t\t\t\t<td class=\"TdIndex\"><a href=\"" + sQuestionAndAnswer + "\">問題と解答</a></td>\r\n");
                sb.Append("\t\t\t\t\t<td class=\"TdIndex\"><a href=\"" + sXML + "\">盤面ファイル</a></td>\r\n");
                sb.Append("\t\t\t\t</tr>\r\n");
            }

            sb.Append("\t\t\t</tbody>\r\n");
            sb.Append("\t\t</table>\r\n");
            sb.Append("\t\t<p class=\"FontTypeSmall\">このファイルは、ナンプレメーカーによって作成されました。</p>\r\n");
            sb.Append("\t</body>\r\n");
            sb.Append("</html>");
            // The index name is the setting plus .htm. Any existing file of that name is
            // overwritten.
            using (StreamWriter writer = new StreamWriter(Path.Combine(sFolderName, S.HTMLIndexName + ".htm")))
            {
                writer.Write(sb.ToString());
            }
            // The stylesheet goes into the same folder, and the pages refer to it there; the test
            // looks for NumberPlaceDesign.css.
            this.DW.HtmlDesignWindow.CreateCss(sFolderName);
        }
    }
}
