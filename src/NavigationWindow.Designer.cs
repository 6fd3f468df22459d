namespace NumberPlaceMakerForm
{
    partial class NavigationWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.BuBitmap = new System.Windows.Forms.Button();
            this.NaviContent = new System.Windows.Forms.Label();
            this.NaviTechName = new System.Windows.Forms.Label();
            this.BuTechSet = new System.Windows.Forms.Button();
            this.BuShowInDialog = new System.Windows.Forms.Button();
            this.BuNaviQuit = new System.Windows.Forms.Button();
            this.BuNaviNext = new System.Windows.Forms.Button();
            this.ShowDetailButton = new System.Windows.Forms.Button();
            this.ShowDetailCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // BuBitmap
            // 
            this.BuBitmap.Location = new System.Drawing.Point(522, 12);
            this.BuBitmap.Name = "BuBitmap";
            this.BuBitmap.Size = new System.Drawing.Size(96, 23);
            this.BuBitmap.TabIndex = 15;
            this.BuBitmap.Text = "ビットマップ出力";
            this.BuBitmap.UseVisualStyleBackColor = true;
            // 
            // NaviContent
            // 
            this.NaviContent.AutoSize = true;
            this.NaviContent.Location = new System.Drawing.Point(12, 80);
            this.NaviContent.Name = "NaviContent";
            this.NaviContent.Size = new System.Drawing.Size(0, 12);
            this.NaviContent.TabIndex = 14;
            // 
            // NaviTechName
            // 
            this.NaviTechName.AutoSize = true;
            this.NaviTechName.Location = new System.Drawing.Point(12, 55);
            this.NaviTechName.Name = "NaviTechName";
            this.NaviTechName.Size = new System.Drawing.Size(0, 12);
            this.NaviTechName.TabIndex = 13;
            // 
            // BuTechSet
            // 
            this.BuTechSet.Location = new System.Drawing.Point(420, 12);
            this.BuTechSet.Name = "BuTechSet";
            this.BuTechSet.Size = new System.Drawing.Size(96, 23);
            this.BuTechSet.TabIndex = 11;
            this.BuTechSet.Text = "解析条件設定";
            this.BuTechSet.UseVisualStyleBackColor = true;
            // 
            // BuShowInDialog
            // 
            this.BuShowInDialog.Location = new System.Drawing.Point(318, 12);
            this.BuShowInDialog.Name = "BuShowInDialog";
            this.BuShowInDialog.Size = new System.Drawing.Size(96, 23);
            this.BuShowInDialog.TabIndex = 10;
            this.BuShowInDialog.Text = "ダイアログ表示";
            this.BuShowInDialog.UseVisualStyleBackColor = true;
            // 
            // BuNaviQuit
            // 
            this.BuNaviQuit.Location = new System.Drawing.Point(216, 12);
            this.BuNaviQuit.Name = "BuNaviQuit";
            this.BuNaviQuit.Size = new System.Drawing.Size(96, 23);
            this.BuNaviQuit.TabIndex = 9;
            this.BuNaviQuit.Text = "ナビ中断";
            this.BuNaviQuit.UseVisualStyleBackColor = true;
            // 
            // BuNaviNext
            // 
            this.BuNaviNext.Location = new System.Drawing.Point(12, 12);
            this.BuNaviNext.Name = "BuNaviNext";
            this.BuNaviNext.Size = new System.Drawing.Size(96, 23);
            this.BuNaviNext.TabIndex = 8;
            this.BuNaviNext.Text = "次を表示";
            this.BuNaviNext.UseVisualStyleBackColor = true;
            // 
            // ShowDetailButton
            // 
            this.ShowDetailButton.Location = new System.Drawing.Point(114, 12);
            this.ShowDetailButton.Name = "ShowDetailButton";
            this.ShowDetailButton.Size = new System.Drawing.Size(96, 23);
            this.ShowDetailButton.TabIndex = 16;
            this.ShowDetailButton.Text = "詳細表示";
            this.ShowDetailButton.UseVisualStyleBackColor = true;
            // 
            // ShowDetailCheckBox
            // 
            this.ShowDetailCheckBox.AutoSize = true;
            this.ShowDetailCheckBox.Location = new System.Drawing.Point(492, 41);
            this.ShowDetailCheckBox.Name = "ShowDetailCheckBox";
            this.ShowDetailCheckBox.Size = new System.Drawing.Size(126, 16);
            this.ShowDetailCheckBox.TabIndex = 19;
            this.ShowDetailCheckBox.Text = "デフォルトで詳細表示";
            this.ShowDetailCheckBox.UseVisualStyleBackColor = true;
            this.ShowDetailCheckBox.CheckedChanged += new System.EventHandler(this.ShowDetailCheckBox_CheckedChanged);
            // 
            // NavigationWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(638, 279);
            this.ControlBox = false;
            this.Controls.Add(this.ShowDetailCheckBox);
            this.Controls.Add(this.BuBitmap);
            this.Controls.Add(this.ShowDetailButton);
            this.Controls.Add(this.NaviContent);
            this.Controls.Add(this.NaviTechName);
            this.Controls.Add(this.BuTechSet);
            this.Controls.Add(this.BuShowInDialog);
            this.Controls.Add(this.BuNaviQuit);
            this.Controls.Add(this.BuNaviNext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "NavigationWindow";
            this.Text = "ナンプレナビゲーション";
            this.Load += new System.EventHandler(this.NavigationWindow_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button BuBitmap;
        public System.Windows.Forms.Label NaviContent;
        public System.Windows.Forms.Label NaviTechName;
        private System.Windows.Forms.Button BuTechSet;
        private System.Windows.Forms.Button BuShowInDialog;
        private System.Windows.Forms.Button BuNaviQuit;
        private System.Windows.Forms.Button BuNaviNext;
        private System.Windows.Forms.Button ShowDetailButton;
        private System.Windows.Forms.CheckBox ShowDetailCheckBox;
    }
}
