namespace NumberPlaceMakerForm.TechniqueSetting
{
    partial class ExamineSttingWindow
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.OKButton = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ShowDetailCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.BasicPriorNakedCheckBox = new System.Windows.Forms.CheckBox();
            this.CheckExceptBasicButton = new System.Windows.Forms.Button();
            this.DeleteAllExceptBasic = new System.Windows.Forms.Button();
            this.UnCheckAll = new System.Windows.Forms.Button();
            this.CheckAll = new System.Windows.Forms.Button();
            this.AddAll = new System.Windows.Forms.Button();
            this.NavigationTechList = new System.Windows.Forms.CheckedListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ExecuteTechList = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.NotSelectedTechList = new System.Windows.Forms.ListBox();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(552, 383);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 11;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 307);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(441, 96);
            this.label4.TabIndex = 12;
            this.label4.Text = "注意\r\n＜通常解析・ナビゲーションについて＞\r\n・未選択の解法は実行されません。\r\n・選択済みの解法は、上から順に実行されます。\r\n・ナビゲーションで表示する解法は、チェックが入っているもののみナビゲーションで表示されます。\r\n・基本解法は未選択にできません。ナビゲーションのチェックを外すことは可能です。\r\n＜問題作成について＞\r\n・問題作成時には基本解法のみが使われます。";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ShowDetailCheckBox);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.CheckExceptBasicButton);
            this.groupBox1.Controls.Add(this.DeleteAllExceptBasic);
            this.groupBox1.Controls.Add(this.UnCheckAll);
            this.groupBox1.Controls.Add(this.CheckAll);
            this.groupBox1.Controls.Add(this.AddAll);
            this.groupBox1.Controls.Add(this.NavigationTechList);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.ExecuteTechList);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.NotSelectedTechList);
            this.groupBox1.Location = new System.Drawing.Point(12, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(629, 291);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "通常解析・ナビゲーションの設定";
            // 
            // ShowDetailCheckBox
            // 
            this.ShowDetailCheckBox.AutoSize = true;
            this.ShowDetailCheckBox.Location = new System.Drawing.Point(418, 266);
            this.ShowDetailCheckBox.Name = "ShowDetailCheckBox";
            this.ShowDetailCheckBox.Size = new System.Drawing.Size(197, 16);
            this.ShowDetailCheckBox.TabIndex = 20;
            this.ShowDetailCheckBox.Text = "ナビゲーションで詳細表示を利用する";
            this.ShowDetailCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.BasicPriorNakedCheckBox);
            this.groupBox3.Location = new System.Drawing.Point(8, 237);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(390, 45);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "特殊設定";
            // 
            // BasicPriorNakedCheckBox
            // 
            this.BasicPriorNakedCheckBox.AutoSize = true;
            this.BasicPriorNakedCheckBox.Checked = true;
            this.BasicPriorNakedCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BasicPriorNakedCheckBox.Location = new System.Drawing.Point(6, 18);
            this.BasicPriorNakedCheckBox.Name = "BasicPriorNakedCheckBox";
            this.BasicPriorNakedCheckBox.Size = new System.Drawing.Size(214, 16);
            this.BasicPriorNakedCheckBox.TabIndex = 3;
            this.BasicPriorNakedCheckBox.Text = "「基本解法」でNaked系解法を優先する";
            this.BasicPriorNakedCheckBox.UseVisualStyleBackColor = true;
            // 
            // CheckExceptBasicButton
            // 
            this.CheckExceptBasicButton.Location = new System.Drawing.Point(404, 237);
            this.CheckExceptBasicButton.Name = "CheckExceptBasicButton";
            this.CheckExceptBasicButton.Size = new System.Drawing.Size(126, 23);
            this.CheckExceptBasicButton.TabIndex = 12;
            this.CheckExceptBasicButton.Text = "基本解法のみ非表示";
            this.CheckExceptBasicButton.UseVisualStyleBackColor = true;
            this.CheckExceptBasicButton.Click += new System.EventHandler(this.CheckExceptBasicButton_Click);
            // 
            // DeleteAllExceptBasic
            // 
            this.DeleteAllExceptBasic.Location = new System.Drawing.Point(212, 208);
            this.DeleteAllExceptBasic.Name = "DeleteAllExceptBasic";
            this.DeleteAllExceptBasic.Size = new System.Drawing.Size(111, 23);
            this.DeleteAllExceptBasic.TabIndex = 11;
            this.DeleteAllExceptBasic.Text = "基本解法以外削除";
            this.DeleteAllExceptBasic.UseVisualStyleBackColor = true;
            this.DeleteAllExceptBasic.Click += new System.EventHandler(this.DeleteAllExceptBasic_Click);
            // 
            // UnCheckAll
            // 
            this.UnCheckAll.Location = new System.Drawing.Point(485, 208);
            this.UnCheckAll.Name = "UnCheckAll";
            this.UnCheckAll.Size = new System.Drawing.Size(75, 23);
            this.UnCheckAll.TabIndex = 10;
            this.UnCheckAll.Text = "全て外す";
            this.UnCheckAll.UseVisualStyleBackColor = true;
            this.UnCheckAll.Click += new System.EventHandler(this.UnCheckAll_Click);
            // 
            // CheckAll
            // 
            this.CheckAll.Location = new System.Drawing.Point(404, 208);
            this.CheckAll.Name = "CheckAll";
            this.CheckAll.Size = new System.Drawing.Size(75, 23);
            this.CheckAll.TabIndex = 9;
            this.CheckAll.Text = "全てチェック";
            this.CheckAll.UseVisualStyleBackColor = true;
            this.CheckAll.Click += new System.EventHandler(this.CheckAll_Click);
            // 
            // AddAll
            // 
            this.AddAll.Location = new System.Drawing.Point(6, 208);
            this.AddAll.Name = "AddAll";
            this.AddAll.Size = new System.Drawing.Size(75, 23);
            this.AddAll.TabIndex = 8;
            this.AddAll.Text = "全て追加";
            this.AddAll.UseVisualStyleBackColor = true;
            this.AddAll.Click += new System.EventHandler(this.AddAll_Click);
            // 
            // NavigationTechList
            // 
            this.NavigationTechList.FormattingEnabled = true;
            this.NavigationTechList.Location = new System.Drawing.Point(418, 42);
            this.NavigationTechList.Name = "NavigationTechList";
            this.NavigationTechList.Size = new System.Drawing.Size(200, 158);
            this.NavigationTechList.TabIndex = 7;
            this.NavigationTechList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.NavigationTechList_ItemCheck);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(416, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(165, 24);
            this.label3.TabIndex = 6;
            this.label3.Text = "ナビゲーションで表示する解法\r\nチェック済みの解法が表示されます";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(210, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(200, 24);
            this.label2.TabIndex = 5;
            this.label2.Text = "選択済の解法（上から順に実行されます）\r\nクリックすると未選択になります";
            // 
            // ExecuteTechList
            // 
            this.ExecuteTechList.FormattingEnabled = true;
            this.ExecuteTechList.ItemHeight = 12;
            this.ExecuteTechList.Location = new System.Drawing.Point(212, 42);
            this.ExecuteTechList.Name = "ExecuteTechList";
            this.ExecuteTechList.Size = new System.Drawing.Size(200, 160);
            this.ExecuteTechList.TabIndex = 3;
            this.ExecuteTechList.SelectedIndexChanged += new System.EventHandler(this.ExecuteTechList_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(159, 24);
            this.label1.TabIndex = 2;
            this.label1.Text = "未選択の解法（実行されません）\r\nクリックすると選択済になります";
            // 
            // NotSelectedTechList
            // 
            this.NotSelectedTechList.FormattingEnabled = true;
            this.NotSelectedTechList.ItemHeight = 12;
            this.NotSelectedTechList.Location = new System.Drawing.Point(6, 42);
            this.NotSelectedTechList.Name = "NotSelectedTechList";
            this.NotSelectedTechList.Size = new System.Drawing.Size(200, 160);
            this.NotSelectedTechList.TabIndex = 0;
            this.NotSelectedTechList.SelectedIndexChanged += new System.EventHandler(this.NotSelectedTechList_SelectedIndexChanged);
            // 
            // ExamineSttingWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(656, 418);
            this.ControlBox = false;
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ExamineSttingWindow";
            this.ShowInTaskbar = false;
            this.Text = "解析条件設定";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button CheckExceptBasicButton;
        private System.Windows.Forms.Button DeleteAllExceptBasic;
        private System.Windows.Forms.Button UnCheckAll;
        private System.Windows.Forms.Button CheckAll;
        private System.Windows.Forms.Button AddAll;
        private System.Windows.Forms.CheckedListBox NavigationTechList;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox ExecuteTechList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox NotSelectedTechList;
        private System.Windows.Forms.CheckBox ShowDetailCheckBox;
        public System.Windows.Forms.CheckBox BasicPriorNakedCheckBox;
    }
}
