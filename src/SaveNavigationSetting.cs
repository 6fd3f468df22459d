/*
 * A fixed-size dialog that collects the options for exporting the navigation to HTML: explanation
 * position, image format, whether detail pages are written, and whether the first image hides
 * candidates. While it is shown, the choices live only in the controls. When the form closes, they
 * are copied into the read-only properties, so those properties reflect the user's choice only
 * after the dialog has closed. ImageFormat and sImageExtension both read from parallel arrays
 * through one stored index.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using NumberPlaceMakerForm.Surface.Navigation;

namespace NumberPlaceMakerForm
{
    //the setting of "navigation to HTML"
    public class SaveNavigationSetting : Form
    {
        //choices of the image format and their extensions
        private static readonly ImageFormat[] arrImageFormat = { ImageFormat.Png, ImageFormat.Jpeg, ImageFormat.Gif, ImageFormat.Bmp };
        /// <summary>
        /// Parallel to arrImageFormat and to the FormatComboBox items; index i must mean the same
        /// format in all three, so a new format has to be added to each.
        /// </summary>
        private static readonly string[] arrImageExtension = { ".png", ".jpg", ".gif", ".bmp" };

        //where the explanation stands beside each step's image
        public ExplanationPositionEnum ExplanationPosition { get; private set; }
        //whether detail pages are written
        public bool bShowDetailInNavigation { get; private set; }
        //whether the start image hides candidates
        public bool bDeleteCandidate { get; private set; }
        //the format of the images
        public ImageFormat ImageFormat { get { return arrImageFormat[nImageFormat]; } }
        public string sImageExtension { get { return arrImageExtension[nImageFormat]; } }
        /// <summary>
        /// Before the first close this is 0, so ImageFormat and sImageExtension report PNG.
        /// </summary>
        private int nImageFormat;

        private ComboBox PositionComboBox;
        private ComboBox FormatComboBox;
        private CheckBox ShowDetailCheckBox;
        private CheckBox DeleteCandidateCheckBox;

        public SaveNavigationSetting()
        {
            this.Text = "HTMLファイル出力設定";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(300, 175);

            this.Controls.Add(new Label { Text = "説明文の位置", Location = new Point(12, 15), AutoSize = true });
            this.PositionComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 12), Width = 150 };
            //same order as ExplanationPositionEnum
            this.PositionComboBox.Items.AddRange(new object[] { "画像の右", "画像の上", "画像の下", "画像の左" });
            // The selected index is later cast straight to ExplanationPositionEnum, which works
            // only while the item order matches the enum values.
            this.PositionComboBox.SelectedIndex = (int)ExplanationPositionEnum.Right;
            this.Controls.Add(this.PositionComboBox);

            this.Controls.Add(new Label { Text = "画像の形式", Location = new Point(12, 45), AutoSize = true });
            this.FormatComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 42), Width = 150 };
            this.FormatComboBox.Items.AddRange(new object[] { "PNG", "JPEG", "GIF", "BMP" });
            this.FormatComboBox.SelectedIndex = 0;
            this.Controls.Add(this.FormatComboBox);

            this.ShowDetailCheckBox = new CheckBox { Text = "詳細な説明も出力する", Location = new Point(12, 72), AutoSize = true };
            this.Controls.Add(this.ShowDetailCheckBox);
            this.DeleteCandidateCheckBox = new CheckBox { Text = "最初の画像では候補を表示しない", Location = new Point(12, 97), AutoSize = true };
            this.Controls.Add(this.DeleteCandidateCheckBox);

            Button OKButton = new Button { Text = "OK", Location = new Point(205, 133), Size = new Size(75, 30) };
            // OK only closes the form and sets no DialogResult, so closing from the title bar
            // stores the values in the same way.
            OKButton.Click += (sender, e) => { this.Close(); };
            this.Controls.Add(OKButton);
            this.AcceptButton = OKButton;

            //the values stay for the next export
            this.FormClosing += (sender, e) =>
            {
                // Copied on every close; the controls keep their state, so showing the same
                // instance again opens it with the previous choices.
                this.ExplanationPosition = (ExplanationPositionEnum)this.PositionComboBox.SelectedIndex;
                this.nImageFormat = this.FormatComboBox.SelectedIndex;
                this.bShowDetailInNavigation = this.ShowDetailCheckBox.Checked;
                this.bDeleteCandidate = this.DeleteCandidateCheckBox.Checked;
            };
        }
    }
}
