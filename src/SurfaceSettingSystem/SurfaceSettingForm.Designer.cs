namespace NumberPlaceMakerForm.SurfaceSettingSystem
{
    partial class SurfaceSettingForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SizeSelectionComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.AddSurfaceButton = new System.Windows.Forms.Button();
            this.SSList = new System.Windows.Forms.ListBox();
            this.DeleteSurfaceButton = new System.Windows.Forms.Button();
            this.ShowPropertyButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SizeSelectionComboBox
            // 
            this.SizeSelectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SizeSelectionComboBox.FormattingEnabled = true;
            this.SizeSelectionComboBox.Items.AddRange(new object[] {
            "4x4",
            "5x5",
            "6x6",
            "7x7",
            "8x8",
            "9x9",
            "16x16",
            "25x25"});
            this.SizeSelectionComboBox.Location = new System.Drawing.Point(99, 31);
            this.SizeSelectionComboBox.Name = "SizeSelectionComboBox";
            this.SizeSelectionComboBox.Size = new System.Drawing.Size(84, 20);
            this.SizeSelectionComboBox.TabIndex = 0;
            this.SizeSelectionComboBox.SelectedIndexChanged += new System.EventHandler(this.SizeSelectionComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(132, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "盤面の形状を設定します。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "ナンプレのサイズ";
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(233, 172);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 4;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // AddSurfaceButton
            // 
            this.AddSurfaceButton.Location = new System.Drawing.Point(233, 57);
            this.AddSurfaceButton.Name = "AddSurfaceButton";
            this.AddSurfaceButton.Size = new System.Drawing.Size(75, 23);
            this.AddSurfaceButton.TabIndex = 6;
            this.AddSurfaceButton.Text = "盤面の追加";
            this.AddSurfaceButton.UseVisualStyleBackColor = true;
            this.AddSurfaceButton.Click += new System.EventHandler(this.AddSurfaceButton_Click);
            // 
            // SSList
            // 
            this.SSList.FormattingEnabled = true;
            this.SSList.ItemHeight = 12;
            this.SSList.Location = new System.Drawing.Point(14, 57);
            this.SSList.Name = "SSList";
            this.SSList.Size = new System.Drawing.Size(213, 112);
            this.SSList.TabIndex = 7;
            this.SSList.DoubleClick += new System.EventHandler(this.SSList_DoubleClick);
            // 
            // DeleteSurfaceButton
            // 
            this.DeleteSurfaceButton.Location = new System.Drawing.Point(233, 115);
            this.DeleteSurfaceButton.Name = "DeleteSurfaceButton";
            this.DeleteSurfaceButton.Size = new System.Drawing.Size(75, 23);
            this.DeleteSurfaceButton.TabIndex = 8;
            this.DeleteSurfaceButton.Text = "盤面の削除";
            this.DeleteSurfaceButton.UseVisualStyleBackColor = true;
            this.DeleteSurfaceButton.Click += new System.EventHandler(this.DeleteSurfaceButton_Click);
            // 
            // ShowPropertyButton
            // 
            this.ShowPropertyButton.Location = new System.Drawing.Point(233, 86);
            this.ShowPropertyButton.Name = "ShowPropertyButton";
            this.ShowPropertyButton.Size = new System.Drawing.Size(75, 23);
            this.ShowPropertyButton.TabIndex = 9;
            this.ShowPropertyButton.Text = "盤面の詳細";
            this.ShowPropertyButton.UseVisualStyleBackColor = true;
            this.ShowPropertyButton.Click += new System.EventHandler(this.SSList_DoubleClick);
            // 
            // SurfaceSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(317, 207);
            this.ControlBox = false;
            this.Controls.Add(this.ShowPropertyButton);
            this.Controls.Add(this.DeleteSurfaceButton);
            this.Controls.Add(this.SSList);
            this.Controls.Add(this.AddSurfaceButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SizeSelectionComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SurfaceSettingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "盤面形状設定";
            this.Load += new System.EventHandler(this.SurfaceSettingForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox SizeSelectionComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button AddSurfaceButton;
        private System.Windows.Forms.ListBox SSList;
        private System.Windows.Forms.Button DeleteSurfaceButton;
        private System.Windows.Forms.Button ShowPropertyButton;

    }
}
