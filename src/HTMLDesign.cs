/*
 * Collects the design settings for the generated HTML pages and writes them out as a CSS
 * stylesheet. Each chosen value is kept only as the text or Enabled state of a control on the
 * form. The click handlers fill those controls from colour and font dialogs. ButtonOK_Click checks
 * the three numeric text boxes before closing the form. CreateCss then reads every value back
 * through the private properties and writes the stylesheet, so it should run only after that check
 * has passed.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using NumberPlaceMakerForm.Tools;
namespace NumberPlaceMakerForm
{
	/// <summary>
	/// HTMLDesign の概要の説明です。
	/// </summary>
	public class HTMLDesign : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Holds the background colour for the diagonal-rule cells as text, e.g. "#AAAAAA", which
		/// goes straight into the td.Cross rule.
		/// </summary>
		private System.Windows.Forms.Label CrossColor;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.GroupBox groupBox4;
		/// <summary>
		/// Thick line width in pixels as typed by the user; it is checked in ButtonOK_Click and
		/// parsed again by nThickWidth.
		/// </summary>
		protected System.Windows.Forms.TextBox BorderThick;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label ThickLineColor;
		private System.Windows.Forms.Button ThickButton;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Shared by ThickButton_Click and ThinButton_Click, so the dialog opens on whichever line
		/// colour was picked last.
		/// </summary>
		private System.Windows.Forms.ColorDialog CDialog2;
		private System.Windows.Forms.ColorDialog CDialog3;
		private System.Windows.Forms.ColorDialog CDialog4;
		private System.Windows.Forms.Label BGColor;
		private System.Windows.Forms.Label SDColor;
		private System.Windows.Forms.Button SDSelecColortButton;
		private System.Windows.Forms.Button BGSelectColorButton;
		private System.Windows.Forms.ColorDialog CDialog5;
		private System.Windows.Forms.Button CrossSelectButton;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label10;
		/// <summary>
		/// Edge length of one cell in pixels; it is used for both width and height in td.TdAll and
		/// for the height in td.TdIndex.
		/// </summary>
		protected System.Windows.Forms.TextBox CellSize;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.GroupBox groupBox5;
		protected System.Windows.Forms.TextBox BorderThin;
		private System.Windows.Forms.Button ThinButton;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label PX;
		private System.Windows.Forms.Label ThinLineColor;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox AGroupBox;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Button AFontColorChange;
		private System.Windows.Forms.Button AFontChange;
		/// <summary>
		/// Its Enabled state, not its text, records whether the answer font is bold; a disabled
		/// label means not bold.
		/// </summary>
		private System.Windows.Forms.Label ABold;
		private System.Windows.Forms.Label AFontName;
		private System.Windows.Forms.Label AItalic;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label AFontColor;
		private System.Windows.Forms.Label AFontSize;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.GroupBox QGroupBox5;
		private System.Windows.Forms.Button QFontColorChange;
		private System.Windows.Forms.Button QFontChange;
		private System.Windows.Forms.Label QBold;
		private System.Windows.Forms.Label QFontName;
		private System.Windows.Forms.Label QItalic;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label QFontColor;
		private System.Windows.Forms.Label QFontSize;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label labelPt;
		/// <summary>
		/// When checked, it copies the question font settings into the answer group and locks that
		/// group.
		/// </summary>
		private System.Windows.Forms.CheckBox FontCheckBox2;
		/// <summary>
		/// Shared by the question and answer font colour buttons.
		/// </summary>
		private System.Windows.Forms.ColorDialog FontColorDialog;
		/// <summary>
		/// Shared by both font buttons; it returns the face, size, bold and italic, while the
		/// colour is taken from a separate dialog.
		/// </summary>
		private System.Windows.Forms.FontDialog FDialog;

		public HTMLDesign()
		{
		//
		// Windows フォーム デザイナ サポートに必要です。
		//
		InitializeComponent();
		}
		/// <summary>
		/// Builds the whole stylesheet as one string from the current control values and writes it
		/// to NumberPlaceDesign.css inside sFolderName, replacing any existing file. With the
		/// defaults, td.TdAll gets "width: 30px; height: 30px;" and td.TopThick gets "border-top:
		/// 3px solid #000000;". The numeric getters throw FormatException if their text boxes do
		/// not hold integers.
		/// </summary>
		public void CreateCss(string sFolderName)
		{
			StringBuilder sbText = new StringBuilder();

			// Border rules come in Top, Right, Bottom and Left classes with Thick, Thin or None
			// variants; Top and Left have no Thin variant. p.FontTypeTitle and p.FontTypeSmall
			// reuse the question font, and FontTypeSmall leaves out font-size. Bold and italic
			// lines are added only when the matching label is enabled.
			sbText.Append("body.Default{\r\n\ttext-align:center;\r\n\tbackground-color: " + this.sBackgroundColor + "\r\n}" + "\r\n\r\ntable.TableStyle{\r\n\tmargin:0 auto 0 auto;\r\n\ttext-align: center;\r\n\tbackground-color: " + this.sSudokuBackgroundColor + ";\r\n\tborder-collapse:collapse;\r\n\tborder:none;\r\n\tpadding:0;\r\n}" + "\r\n\r\ntd.TdAll {\r\n\twidth: " + this.nCellSize + "px;\r\n\theight: " + this.nCellSize + "px;\r\n}" + "\r\n\r\ntd.TdIndex {\r\n\theight: " + this.nCellSize + "px;\r\n}" + "\r\n\r\ntd.TopThick" + "\r\n{" + "\r\n\tborder-top: " + this.nThickWidth + "px solid " + this.sThickLineColor + ";" + "\r\n}" + "\r\ntd.TopNone" + "\r\n{" + "\r\n\tborder-top: none;" + "\r\n}" + "\r\n" + "\r\ntd.RightThick" + "\r\n{" + "\r\n\tborder-right: " + this.nThickWidth + "px solid " + this.sThickLineColor + ";" + "\r\n}" + "\r\ntd.RightThin" + "\r\n{" + "\r\n\tborder-right: " + this.nThinWidth + "px solid " + this.sThinLineColor + ";" + "\r\n}" + "\r\ntd.RightNone" + "\r\n{" + "\r\n\tborder-right: none;" + "\r\n}" + "\r\n" + "\r\ntd.BottomThick" + "\r\n{" + "\r\n\tborder-bottom: " + this.nThickWidth + "px solid " + this.sThickLineColor + ";" + "\r\n}" + "\r\ntd.BottomThin" + "\r\n{" + "\r\n\tborder-bottom: " + this.nThinWidth + "px solid " + this.sThinLineColor + ";" + "\r\n}" + "\r\ntd.BottomNone" + "\r\n{" + "\r\n\tborder-bottom: none;" + "\r\n}" + "\r\n" + "\r\n" + "\r\ntd.LeftThick" + "\r\n{" + "\r\n\tborder-left: " + this.nThickWidth + "px solid " + this.sThickLineColor + ";" + "\r\n}" + "\r\ntd.LeftNone" + "\r\n{" + "\r\n\tborder-left: none;" + "\r\n}" + "\r\n" + "\r\ntd.Cross" + "\r\n{" + "\r\n\tbackground-color:" + this.sCrossColor + "\r\n}" + "\r\n" + "\r\nspan.Question,table.Question" + "\r\n{" + "\r\n\tfont-family: \"" + this.sQuestionFontName + "\", Arial, sans-serif;" + "\r\n\tfont-size: " + this.nQuestionFontSize + "pt;" + "\r\n\tcolor: " + this.sQuestionFontColor + ";" + "\r\n" + (this.bQuestionBold ? "\tfont-weight:bold;" : "") + (this.bQuestionItalic ? "\tfont-style:italic;\r\n" : "") + "}\r\n" + "\r\nspan.Answer" + "\r\n{" + "\r\n\tfont-family: \"" + this.sAnswerFontName + "\", Arial, sans-serif;" + "\r\n\tfont-size: " + this.nAnswerFontSize + "pt;" + "\r\n\tcolor: " + this.sAnswerFontColor + ";" + "\r\n" + (this.bAnswerBold ? "\tfont-weight:bold;" : "") + (this.bAnswerItalic ? "\tfont-style:italic;\r\n" : "") + "}\r\n" + "\r\np.FontTypeTitle" + "\r\n{" + "\r\n\tfont-family: \"" + this.sQuestionFontName + "\", Arial, sans-serif;" + "\r\n\tfont-size: " + this.nQuestionFontSize + "pt;" + "\r\n\tcolor: " + this.sQuestionFontColor + ";" + "\r\n" + (this.bQuestionBold ? "\tfont-weight:bold;" : "") + (this.bQuestionItalic ? "\tfont-style:italic;\r\n" : "") + "}\r\n" + "\r\np.FontTypeSmall" + "\r\n{" + "\r\n\tfont-family: \"" + this.sQuestionFontName + "\", Arial, sans-serif;" + "\r\n\tcolor: " + this.sQuestionFontColor + ";" + "\r\n" + (this.bQuestionBold ? "\tfont-weight:bold;" : "") + (this.bQuestionItalic ? "\tfont-style:italic;\r\n" : "") + "}\r\n");

			StreamWriter swCss = new StreamWriter(Path.Combine(sFolderName, "NumberPlaceDesign.css"));
			swCss.Write(sbText.ToString());
			swCss.Close();
		}
		/// <summary>
		/// Copies the font picked for the givens into the question labels. Nothing changes if the
		/// dialog is cancelled.
		/// </summary>
		private void QFontChange_Click(object sender, System.EventArgs e)
		{
			this.FDialog.AllowSimulations = true;
			this.FDialog.ShowColor = true;
			this.FDialog.FontMustExist = true;
			this.FDialog.ShowEffects = false;
			this.FDialog.ShowHelp = false;
			if (this.FDialog.ShowDialog() != DialogResult.OK) return;
			this.QFontName.Text = this.FDialog.Font.Name.ToString();
			// Rounds the point size half-up to a whole number so nQuestionFontSize can parse it
			// back: 10.5 becomes 11.5, then truncates to 11, while 10.4 truncates to 10.
			float f = this.FDialog.Font.Size;
			if(f%1 >= 0.5)
			{
				f++;
			}
			this.QFontSize.Text = ((int)f).ToString();
			// Bold and italic are stored as the labels' Enabled state, which the bQuestion
			// properties read.
			this.QItalic.Enabled = this.FDialog.Font.Italic;
			this.QBold.Enabled = this.FDialog.Font.Bold;
		}

		private void QFontColorChange_Click(object sender, System.EventArgs e)
		{
			// A cancelled dialog leaves the current colour text as it is.
			if (FontColorDialog.ShowDialog() != DialogResult.OK) return;
			// The colour is stored as the text DefaultCalc produces from the dialog, and CreateCss
			// inserts it into the CSS unchanged.
			QFontColor.Text = DefaultCalc.ColorDialogToString(this.FontColorDialog);
		}
		private void ThickButton_Click(object sender, System.EventArgs e)
		{
			if (CDialog2.ShowDialog() != DialogResult.OK) return;
			this.ThickLineColor.Text = DefaultCalc.ColorDialogToString(CDialog2);
		}
		private void ThinButton_Click(object sender, System.EventArgs e)
		{
			if (CDialog2.ShowDialog() != DialogResult.OK) return;
			this.ThinLineColor.Text = DefaultCalc.ColorDialogToString(CDialog2);
		}
		private void BGSelectColorButton_Click(object sender, System.EventArgs e)
		{
			if (CDialog3.ShowDialog() != DialogResult.OK) return;
			this.BGColor.Text = DefaultCalc.ColorDialogToString(CDialog3);
		}
		private void SDSelecColortButton_Click(object sender, System.EventArgs e)
		{
			if (CDialog4.ShowDialog() != DialogResult.OK) return;
			this.SDColor.Text = DefaultCalc.ColorDialogToString(CDialog4);
		}
		/// <summary>
		/// Tries to parse each numeric box in turn. On the first failure it shows an error naming
		/// that field and returns, keeping the form open. The form closes only when all three
		/// parse.
		/// </summary>
		private void ButtonOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The parsed value is discarded; only whether parsing succeeds matters here.
				int.Parse(this.BorderThick.Text);
			}
			catch
			{
				MessageBox.Show("「太い線の太さ」には、半角数字を入力してください。","エラー");
				return;
			}
			try
			{
				int.Parse(this.BorderThin.Text);
			}
			catch
			{
				MessageBox.Show("「細い線の太さ」には、半角数字を入力してください。","エラー");
				return;
			}
			try
			{
				int.Parse(this.CellSize.Text);
			}
			catch
			{
				MessageBox.Show("「１マスの大きさ」には、半角数字を入力してください。","エラー");
				return;
			}
			this.Close();
		}
		/// <summary>
		/// Checking copies the current question name, size, colour, bold and italic into the answer
		/// controls and disables the answer group so they cannot be edited. Later changes to the
		/// question font are not copied until the box is checked again. Unchecking re-enables the
		/// group and keeps the copied values.
		/// </summary>
		private void FontCheckBox2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.FontCheckBox2.Checked)
			{
				this.AGroupBox.Enabled = false;
				this.AFontName.Text = this.QFontName.Text;
				this.AFontSize.Text = this.QFontSize.Text;
				this.AFontColor.Text = this.QFontColor.Text;
				this.ABold.Enabled = this.QBold.Enabled;
				this.AItalic.Enabled = this.QItalic.Enabled;
			}
			else
			{
				this.AGroupBox.Enabled = true;
			}
		}
		/// <summary>
		/// Same as QFontChange_Click but fills the answer labels, including the half-up rounding of
		/// the point size, e.g. 12.5 becomes 13.
		/// </summary>
		private void AFontChange_Click(object sender, System.EventArgs e)
		{
			this.FDialog.AllowSimulations = true;
			this.FDialog.ShowColor = true;
			this.FDialog.FontMustExist = true;
			this.FDialog.ShowEffects = false;
			this.FDialog.ShowHelp = false;
			if (this.FDialog.ShowDialog() != DialogResult.OK) return;
			this.AFontName.Text = this.FDialog.Font.Name.ToString();
			float f = this.FDialog.Font.Size;
			if(f%1 >= 0.5)
			{
				f++;
			}
			this.AFontSize.Text = ((int)f).ToString();
			this.AItalic.Enabled = this.FDialog.Font.Italic;
			this.ABold.Enabled = this.FDialog.Font.Bold;
		}
		private void AFontColorChange_Click(object sender, System.EventArgs e)
		{
			if (FontColorDialog.ShowDialog() != DialogResult.OK) return;
			AFontColor.Text = DefaultCalc.ColorDialogToString(this.FontColorDialog);
		}
		/// <summary>
		/// Uses its own dialog, CDialog5, so the diagonal colour is not shared with any other
		/// setting.
		/// </summary>
		private void CrossSelectButton_Click(object sender, System.EventArgs e)
		{
			if (CDialog5.ShowDialog() != DialogResult.OK) return;
			this.CrossColor.Text = DefaultCalc.ColorDialogToString(CDialog5);
		}

		//プロパティ
		private string sAnswerFontName
		{
			get { return this.AFontName.Text;}
		}
		private int nAnswerFontSize
		{
			// Safe to parse because AFontSize is only ever set from a rounded integer or copied
			// from QFontSize.
			get { return  int.Parse(this.AFontSize.Text);}
		}
		private string sAnswerFontColor
		{
			get { return this.AFontColor.Text;}
		}
		private bool bAnswerBold
		{
			// Returns true when the label is enabled, which is how bold is recorded.
			get { return  this.ABold.Enabled;}
		}
		private bool bAnswerItalic
		{
			get { return this.AItalic.Enabled;}
		}
		private string sQuestionFontName
		{
			get { return this.QFontName.Text;}
		}
		private int nQuestionFontSize
		{
			get { return  int.Parse(this.QFontSize.Text);}
		}
		private string sQuestionFontColor
		{
			get { return this.QFontColor.Text;}
		}
		private bool bQuestionBold
		{
			get { return  this.QBold.Enabled;}
		}
		private bool bQuestionItalic
		{
			get { return this.QItalic.Enabled;}
		}

		/// <summary>
		/// Parses on every read; this throws unless ButtonOK_Click's check has passed for
		/// BorderThick.
		/// </summary>
		private int nThickWidth
		{
			get { return int.Parse(this.BorderThick.Text); }
		}
		private int nThinWidth
		{
			get { return int.Parse(this.BorderThin.Text); }
		}
		private string sBackgroundColor
		{
			get { return this.BGColor.Text; }
		}
		private string sSudokuBackgroundColor
		{
			get { return this.SDColor.Text; }
		}
		private int nCellSize
		{
			// Used three times in the CSS, so one non-numeric value stops the whole stylesheet
			// from being written.
			get { return int.Parse(this.CellSize.Text); }
		}
		private string sThickLineColor
		{
			get { return this.ThickLineColor.Text; }
		}
		private string sThinLineColor
		{
			get { return this.ThinLineColor.Text; }
		}
		private string sCrossColor
		{
			get { return this.CrossColor.Text; }
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.CrossColor = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.BorderThick = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.ThickLineColor = new System.Windows.Forms.Label();
			this.ThickButton = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.CDialog2 = new System.Windows.Forms.ColorDialog();
			this.CDialog3 = new System.Windows.Forms.ColorDialog();
			this.CDialog4 = new System.Windows.Forms.ColorDialog();
			this.BGColor = new System.Windows.Forms.Label();
			this.SDColor = new System.Windows.Forms.Label();
			this.SDSelecColortButton = new System.Windows.Forms.Button();
			this.BGSelectColorButton = new System.Windows.Forms.Button();
			this.CDialog5 = new System.Windows.Forms.ColorDialog();
			this.CrossSelectButton = new System.Windows.Forms.Button();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.CellSize = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.BorderThin = new System.Windows.Forms.TextBox();
			this.ThinButton = new System.Windows.Forms.Button();
			this.label12 = new System.Windows.Forms.Label();
			this.PX = new System.Windows.Forms.Label();
			this.ThinLineColor = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.AGroupBox = new System.Windows.Forms.GroupBox();
			this.label13 = new System.Windows.Forms.Label();
			this.AFontColorChange = new System.Windows.Forms.Button();
			this.AFontChange = new System.Windows.Forms.Button();
			this.ABold = new System.Windows.Forms.Label();
			this.AFontName = new System.Windows.Forms.Label();
			this.AItalic = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.AFontColor = new System.Windows.Forms.Label();
			this.AFontSize = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.QGroupBox5 = new System.Windows.Forms.GroupBox();
			this.QFontColorChange = new System.Windows.Forms.Button();
			this.QFontChange = new System.Windows.Forms.Button();
			this.QBold = new System.Windows.Forms.Label();
			this.QFontName = new System.Windows.Forms.Label();
			this.QItalic = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.QFontColor = new System.Windows.Forms.Label();
			this.QFontSize = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.labelPt = new System.Windows.Forms.Label();
			this.FontCheckBox2 = new System.Windows.Forms.CheckBox();
			this.FontColorDialog = new System.Windows.Forms.ColorDialog();
			this.FDialog = new System.Windows.Forms.FontDialog();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.AGroupBox.SuspendLayout();
			this.QGroupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// CrossColor
			// 
			this.CrossColor.AutoSize = true;
			this.CrossColor.Location = new System.Drawing.Point(415, 290);
			this.CrossColor.Name = "CrossColor";
			this.CrossColor.Size = new System.Drawing.Size(59, 12);
			this.CrossColor.TabIndex = 34;
			this.CrossColor.Text = "#AAAAAA";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(308, 274);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(165, 12);
			this.label9.TabIndex = 33;
			this.label9.Text = "対角線ルール適用箇所の背景色";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(308, 245);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(112, 12);
			this.label15.TabIndex = 32;
			this.label15.Text = "ナンプレ部分の背景色";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(334, 216);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(75, 12);
			this.label14.TabIndex = 31;
			this.label14.Text = "文書の背景色";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.BorderThick);
			this.groupBox4.Controls.Add(this.label5);
			this.groupBox4.Controls.Add(this.ThickLineColor);
			this.groupBox4.Controls.Add(this.ThickButton);
			this.groupBox4.Controls.Add(this.label7);
			this.groupBox4.Controls.Add(this.label2);
			this.groupBox4.Location = new System.Drawing.Point(11, 16);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(214, 60);
			this.groupBox4.TabIndex = 12;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "太線";
			// 
			// BorderThick
			// 
			this.BorderThick.Location = new System.Drawing.Point(70, 12);
			this.BorderThick.Name = "BorderThick";
			this.BorderThick.Size = new System.Drawing.Size(45, 19);
			this.BorderThick.TabIndex = 5;
			this.BorderThick.Text = "3";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(16, 36);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(39, 12);
			this.label5.TabIndex = 2;
			this.label5.Text = "線の色";
			// 
			// ThickLineColor
			// 
			this.ThickLineColor.AutoSize = true;
			this.ThickLineColor.Location = new System.Drawing.Point(68, 36);
			this.ThickLineColor.Name = "ThickLineColor";
			this.ThickLineColor.Size = new System.Drawing.Size(47, 12);
			this.ThickLineColor.TabIndex = 7;
			this.ThickLineColor.Text = "#000000";
			// 
			// ThickButton
			// 
			this.ThickButton.Location = new System.Drawing.Point(133, 31);
			this.ThickButton.Name = "ThickButton";
			this.ThickButton.Size = new System.Drawing.Size(75, 23);
			this.ThickButton.TabIndex = 6;
			this.ThickButton.Text = "色の選択";
			this.ThickButton.UseVisualStyleBackColor = true;
			this.ThickButton.Click += new System.EventHandler(this.ThickButton_Click);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(131, 14);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(73, 12);
			this.label7.TabIndex = 0;
			this.label7.Text = "px(半角数字)";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 15);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(25, 12);
			this.label2.TabIndex = 0;
			this.label2.Text = "太さ";
			// 
			// CDialog3
			// 
			this.CDialog3.Color = System.Drawing.Color.White;
			// 
			// BGColor
			// 
			this.BGColor.AutoSize = true;
			this.BGColor.Location = new System.Drawing.Point(415, 216);
			this.BGColor.Name = "BGColor";
			this.BGColor.Size = new System.Drawing.Size(53, 12);
			this.BGColor.TabIndex = 22;
			this.BGColor.Text = "#FFFFFF";
			// 
			// SDColor
			// 
			this.SDColor.AutoSize = true;
			this.SDColor.Location = new System.Drawing.Point(413, 245);
			this.SDColor.Name = "SDColor";
			this.SDColor.Size = new System.Drawing.Size(53, 12);
			this.SDColor.TabIndex = 23;
			this.SDColor.Text = "#FFFFFF";
			// 
			// SDSelecColortButton
			// 
			this.SDSelecColortButton.Location = new System.Drawing.Point(474, 240);
			this.SDSelecColortButton.Name = "SDSelecColortButton";
			this.SDSelecColortButton.Size = new System.Drawing.Size(75, 23);
			this.SDSelecColortButton.TabIndex = 26;
			this.SDSelecColortButton.Text = "色の選択";
			this.SDSelecColortButton.UseVisualStyleBackColor = true;
			this.SDSelecColortButton.Click += new System.EventHandler(this.SDSelecColortButton_Click);
			// 
			// BGSelectColorButton
			// 
			this.BGSelectColorButton.Location = new System.Drawing.Point(474, 211);
			this.BGSelectColorButton.Name = "BGSelectColorButton";
			this.BGSelectColorButton.Size = new System.Drawing.Size(75, 23);
			this.BGSelectColorButton.TabIndex = 25;
			this.BGSelectColorButton.Text = "色の選択";
			this.BGSelectColorButton.UseVisualStyleBackColor = true;
			this.BGSelectColorButton.Click += new System.EventHandler(this.BGSelectColorButton_Click);
			// 
			// CDialog5
			// 
			this.CDialog5.Color = System.Drawing.Color.White;
			// 
			// CrossSelectButton
			// 
			this.CrossSelectButton.Location = new System.Drawing.Point(474, 285);
			this.CrossSelectButton.Name = "CrossSelectButton";
			this.CrossSelectButton.Size = new System.Drawing.Size(75, 23);
			this.CrossSelectButton.TabIndex = 28;
			this.CrossSelectButton.Text = "色の選択";
			this.CrossSelectButton.UseVisualStyleBackColor = true;
			this.CrossSelectButton.Click += new System.EventHandler(this.CrossSelectButton_Click);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(500, 192);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(73, 12);
			this.label11.TabIndex = 21;
			this.label11.Text = "px(半角数字)";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(341, 192);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(68, 12);
			this.label10.TabIndex = 30;
			this.label10.Text = "1マスの大きさ";
			// 
			// CellSize
			// 
			this.CellSize.Location = new System.Drawing.Point(415, 189);
			this.CellSize.Name = "CellSize";
			this.CellSize.Size = new System.Drawing.Size(79, 19);
			this.CellSize.TabIndex = 24;
			this.CellSize.Text = "30";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(10, 305);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(447, 24);
			this.label8.TabIndex = 27;
			this.label8.Text = "注意：「フォント」での設定は、ナンプレ部分にのみ適用されます。\r\nまた、JavaScript版では、ナンプレ部分について背景色および文字色の設定が無効になります。";
			// 
			// ButtonOK
			// 
			this.ButtonOK.Location = new System.Drawing.Point(515, 330);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 29;
			this.ButtonOK.Text = "OK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.BorderThin);
			this.groupBox5.Controls.Add(this.ThinButton);
			this.groupBox5.Controls.Add(this.label12);
			this.groupBox5.Controls.Add(this.PX);
			this.groupBox5.Controls.Add(this.ThinLineColor);
			this.groupBox5.Controls.Add(this.label3);
			this.groupBox5.Location = new System.Drawing.Point(11, 82);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(221, 66);
			this.groupBox5.TabIndex = 13;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "細線";
			// 
			// BorderThin
			// 
			this.BorderThin.Location = new System.Drawing.Point(70, 11);
			this.BorderThin.Name = "BorderThin";
			this.BorderThin.Size = new System.Drawing.Size(45, 19);
			this.BorderThin.TabIndex = 7;
			this.BorderThin.Text = "1";
			// 
			// ThinButton
			// 
			this.ThinButton.Location = new System.Drawing.Point(133, 34);
			this.ThinButton.Name = "ThinButton";
			this.ThinButton.Size = new System.Drawing.Size(75, 23);
			this.ThinButton.TabIndex = 8;
			this.ThinButton.Text = "色の選択";
			this.ThinButton.UseVisualStyleBackColor = true;
			this.ThinButton.Click += new System.EventHandler(this.ThinButton_Click);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(16, 39);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(39, 12);
			this.label12.TabIndex = 2;
			this.label12.Text = "線の色";
			// 
			// PX
			// 
			this.PX.AutoSize = true;
			this.PX.Location = new System.Drawing.Point(131, 14);
			this.PX.Name = "PX";
			this.PX.Size = new System.Drawing.Size(73, 12);
			this.PX.TabIndex = 1;
			this.PX.Text = "px(半角数字)";
			// 
			// ThinLineColor
			// 
			this.ThinLineColor.AutoSize = true;
			this.ThinLineColor.Location = new System.Drawing.Point(68, 39);
			this.ThinLineColor.Name = "ThinLineColor";
			this.ThinLineColor.Size = new System.Drawing.Size(47, 12);
			this.ThinLineColor.TabIndex = 7;
			this.ThinLineColor.Text = "#000000";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 14);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(25, 12);
			this.label3.TabIndex = 1;
			this.label3.Text = "太さ";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.groupBox5);
			this.groupBox2.Controls.Add(this.groupBox4);
			this.groupBox2.Location = new System.Drawing.Point(314, 12);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(245, 157);
			this.groupBox2.TabIndex = 20;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "罫線";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(50, 12);
			this.label1.TabIndex = 2;
			this.label1.Text = "フォント名";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.AGroupBox);
			this.groupBox1.Controls.Add(this.QGroupBox5);
			this.groupBox1.Controls.Add(this.FontCheckBox2);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(287, 270);
			this.groupBox1.TabIndex = 19;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "フォント";
			// 
			// AGroupBox
			// 
			this.AGroupBox.Controls.Add(this.label13);
			this.AGroupBox.Controls.Add(this.AFontColorChange);
			this.AGroupBox.Controls.Add(this.AFontChange);
			this.AGroupBox.Controls.Add(this.ABold);
			this.AGroupBox.Controls.Add(this.AFontName);
			this.AGroupBox.Controls.Add(this.AItalic);
			this.AGroupBox.Controls.Add(this.label17);
			this.AGroupBox.Controls.Add(this.AFontColor);
			this.AGroupBox.Controls.Add(this.AFontSize);
			this.AGroupBox.Controls.Add(this.label20);
			this.AGroupBox.Controls.Add(this.label21);
			this.AGroupBox.Location = new System.Drawing.Point(6, 130);
			this.AGroupBox.Name = "AGroupBox";
			this.AGroupBox.Size = new System.Drawing.Size(274, 112);
			this.AGroupBox.TabIndex = 12;
			this.AGroupBox.TabStop = false;
			this.AGroupBox.Text = "解";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(6, 15);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(50, 12);
			this.label13.TabIndex = 2;
			this.label13.Text = "フォント名";
			// 
			// AFontColorChange
			// 
			this.AFontColorChange.Location = new System.Drawing.Point(194, 83);
			this.AFontColorChange.Name = "AFontColorChange";
			this.AFontColorChange.Size = new System.Drawing.Size(75, 23);
			this.AFontColorChange.TabIndex = 3;
			this.AFontColorChange.Text = "色の選択";
			this.AFontColorChange.UseVisualStyleBackColor = true;
			this.AFontColorChange.Click += new System.EventHandler(this.AFontColorChange_Click);
			// 
			// AFontChange
			// 
			this.AFontChange.Location = new System.Drawing.Point(194, 50);
			this.AFontChange.Name = "AFontChange";
			this.AFontChange.Size = new System.Drawing.Size(75, 23);
			this.AFontChange.TabIndex = 2;
			this.AFontChange.Text = "変更";
			this.AFontChange.UseVisualStyleBackColor = true;
			this.AFontChange.Click += new System.EventHandler(this.AFontChange_Click);
			// 
			// ABold
			// 
			this.ABold.AutoSize = true;
			this.ABold.Enabled = false;
			this.ABold.Location = new System.Drawing.Point(27, 61);
			this.ABold.Name = "ABold";
			this.ABold.Size = new System.Drawing.Size(29, 12);
			this.ABold.TabIndex = 9;
			this.ABold.Text = "太字";
			// 
			// AFontName
			// 
			this.AFontName.AutoSize = true;
			this.AFontName.Location = new System.Drawing.Point(129, 15);
			this.AFontName.Name = "AFontName";
			this.AFontName.Size = new System.Drawing.Size(73, 12);
			this.AFontName.TabIndex = 3;
			this.AFontName.Text = "MS UI Gothic";
			// 
			// AItalic
			// 
			this.AItalic.AutoSize = true;
			this.AItalic.Enabled = false;
			this.AItalic.Location = new System.Drawing.Point(85, 61);
			this.AItalic.Name = "AItalic";
			this.AItalic.Size = new System.Drawing.Size(29, 12);
			this.AItalic.TabIndex = 8;
			this.AItalic.Text = "斜字";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(6, 37);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(67, 12);
			this.label17.TabIndex = 4;
			this.label17.Text = "フォントサイズ";
			// 
			// AFontColor
			// 
			this.AFontColor.AutoSize = true;
			this.AFontColor.Location = new System.Drawing.Point(129, 88);
			this.AFontColor.Name = "AFontColor";
			this.AFontColor.Size = new System.Drawing.Size(47, 12);
			this.AFontColor.TabIndex = 7;
			this.AFontColor.Text = "#000000";
			// 
			// AFontSize
			// 
			this.AFontSize.AutoSize = true;
			this.AFontSize.Location = new System.Drawing.Point(129, 37);
			this.AFontSize.Name = "AFontSize";
			this.AFontSize.Size = new System.Drawing.Size(17, 12);
			this.AFontSize.TabIndex = 5;
			this.AFontSize.Text = "20";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(6, 88);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(60, 12);
			this.label20.TabIndex = 6;
			this.label20.Text = "フォントの色";
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(192, 35);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(15, 12);
			this.label21.TabIndex = 0;
			this.label21.Text = "pt";
			// 
			// QGroupBox5
			// 
			this.QGroupBox5.Controls.Add(this.label1);
			this.QGroupBox5.Controls.Add(this.QFontColorChange);
			this.QGroupBox5.Controls.Add(this.QFontChange);
			this.QGroupBox5.Controls.Add(this.QBold);
			this.QGroupBox5.Controls.Add(this.QFontName);
			this.QGroupBox5.Controls.Add(this.QItalic);
			this.QGroupBox5.Controls.Add(this.label4);
			this.QGroupBox5.Controls.Add(this.QFontColor);
			this.QGroupBox5.Controls.Add(this.QFontSize);
			this.QGroupBox5.Controls.Add(this.label6);
			this.QGroupBox5.Controls.Add(this.labelPt);
			this.QGroupBox5.Location = new System.Drawing.Point(6, 15);
			this.QGroupBox5.Name = "QGroupBox5";
			this.QGroupBox5.Size = new System.Drawing.Size(274, 112);
			this.QGroupBox5.TabIndex = 11;
			this.QGroupBox5.TabStop = false;
			this.QGroupBox5.Text = "与条件";
			// 
			// QFontColorChange
			// 
			this.QFontColorChange.Location = new System.Drawing.Point(194, 83);
			this.QFontColorChange.Name = "QFontColorChange";
			this.QFontColorChange.Size = new System.Drawing.Size(75, 23);
			this.QFontColorChange.TabIndex = 1;
			this.QFontColorChange.Text = "色の選択";
			this.QFontColorChange.UseVisualStyleBackColor = true;
			this.QFontColorChange.Click += new System.EventHandler(this.QFontColorChange_Click);
			// 
			// QFontChange
			// 
			this.QFontChange.Location = new System.Drawing.Point(194, 50);
			this.QFontChange.Name = "QFontChange";
			this.QFontChange.Size = new System.Drawing.Size(75, 23);
			this.QFontChange.TabIndex = 0;
			this.QFontChange.Text = "変更";
			this.QFontChange.UseVisualStyleBackColor = true;
			this.QFontChange.Click += new System.EventHandler(this.QFontChange_Click);
			// 
			// QBold
			// 
			this.QBold.AutoSize = true;
			this.QBold.Enabled = false;
			this.QBold.Location = new System.Drawing.Point(27, 61);
			this.QBold.Name = "QBold";
			this.QBold.Size = new System.Drawing.Size(29, 12);
			this.QBold.TabIndex = 9;
			this.QBold.Text = "太字";
			// 
			// QFontName
			// 
			this.QFontName.AutoSize = true;
			this.QFontName.Location = new System.Drawing.Point(129, 15);
			this.QFontName.Name = "QFontName";
			this.QFontName.Size = new System.Drawing.Size(73, 12);
			this.QFontName.TabIndex = 3;
			this.QFontName.Text = "MS UI Gothic";
			// 
			// QItalic
			// 
			this.QItalic.AutoSize = true;
			this.QItalic.Enabled = false;
			this.QItalic.Location = new System.Drawing.Point(85, 61);
			this.QItalic.Name = "QItalic";
			this.QItalic.Size = new System.Drawing.Size(29, 12);
			this.QItalic.TabIndex = 8;
			this.QItalic.Text = "斜字";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 37);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(67, 12);
			this.label4.TabIndex = 4;
			this.label4.Text = "フォントサイズ";
			// 
			// QFontColor
			// 
			this.QFontColor.AutoSize = true;
			this.QFontColor.Location = new System.Drawing.Point(129, 88);
			this.QFontColor.Name = "QFontColor";
			this.QFontColor.Size = new System.Drawing.Size(47, 12);
			this.QFontColor.TabIndex = 7;
			this.QFontColor.Text = "#000000";
			// 
			// QFontSize
			// 
			this.QFontSize.AutoSize = true;
			this.QFontSize.Location = new System.Drawing.Point(129, 37);
			this.QFontSize.Name = "QFontSize";
			this.QFontSize.Size = new System.Drawing.Size(17, 12);
			this.QFontSize.TabIndex = 5;
			this.QFontSize.Text = "20";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 88);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(60, 12);
			this.label6.TabIndex = 6;
			this.label6.Text = "フォントの色";
			// 
			// labelPt
			// 
			this.labelPt.AutoSize = true;
			this.labelPt.Location = new System.Drawing.Point(192, 35);
			this.labelPt.Name = "labelPt";
			this.labelPt.Size = new System.Drawing.Size(15, 12);
			this.labelPt.TabIndex = 0;
			this.labelPt.Text = "pt";
			// 
			// FontCheckBox2
			// 
			this.FontCheckBox2.AutoSize = true;
			this.FontCheckBox2.Location = new System.Drawing.Point(9, 248);
			this.FontCheckBox2.Name = "FontCheckBox2";
			this.FontCheckBox2.Size = new System.Drawing.Size(199, 16);
			this.FontCheckBox2.TabIndex = 4;
			this.FontCheckBox2.Text = "「与条件」と「解」の設定を同一にする";
			this.FontCheckBox2.UseVisualStyleBackColor = true;
			this.FontCheckBox2.CheckedChanged += new System.EventHandler(this.FontCheckBox2_CheckedChanged);
			// 
			// FDialog
			// 
			this.FDialog.Font = new System.Drawing.Font("MS UI Gothic", 17F);
			// 
			// HTMLDesign
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(602, 361);
			this.ControlBox = false;
			this.Controls.Add(this.CrossColor);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.BGColor);
			this.Controls.Add(this.SDColor);
			this.Controls.Add(this.SDSelecColortButton);
			this.Controls.Add(this.BGSelectColorButton);
			this.Controls.Add(this.CrossSelectButton);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.CellSize);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "HTMLDesign";
			this.ShowInTaskbar = false;
			this.Text = "HTMLファイルデザインの設定";
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.AGroupBox.ResumeLayout(false);
			this.AGroupBox.PerformLayout();
			this.QGroupBox5.ResumeLayout(false);
			this.QGroupBox5.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
