namespace NumberPlaceMakerForm
{
  partial class DefaultWindow
  {
    /// <summary>
    /// 必要なデザイナ変数です。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region "コード初期化"

    /// <summary>
    /// フォームのコントロールを初期化します。
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultWindow));
      this.panel1 = new System.Windows.Forms.Panel();
      this.MainOutputSystem = new NumberPlaceMakerForm.OutputSystem();
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.ファイルToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.開くToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.編集ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.UndoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.RedoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.盤面の初期化ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.クリップボードにコピーToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.クリップボードから貼り付けToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.SurfaceSettingMenu = new System.Windows.Forms.ToolStripMenuItem();
      this.解析条件設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.PossibilityOutputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.QuestionAndAnswerOutputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.QuestionOutputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.解析ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.DefaultExamineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.UnExamineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.完全解析ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.NavigationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.StartNavigationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.NaviHTMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.NaviHTMLSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.自動作成ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.解答パターンを作成ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.問題を作成ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.複数問題作成ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.出力ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.hTMLファイルToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.問題のみToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.解答のみToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.問題と解答ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.javaScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.HTMLDesignSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.現在の画像を出力ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.プレイモードToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.StartPlayModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.oCRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ファイルからToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.画面からToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.ClearSurfaceToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.SaveXMLToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.OpenXMLToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.SurfaceSettingToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.ExamineSettingToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.UndoToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.RedoToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.ChangeOutputModeToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.StartNavigationToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.EndNavigationToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.CreateAnswerToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.CreateQuestionToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.MainTimer = new System.Windows.Forms.Timer(this.components);
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
      this.rowPictureBox1 = new RowPictureBox();
      this.colPictureBox1 = new ColPictureBox();
      this.MainInputButtons = new NumberPlaceMakerForm.InputButtons();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.MainOutputSystem)).BeginInit();
      this.menuStrip1.SuspendLayout();
      this.toolStrip1.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.rowPictureBox1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.colPictureBox1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.MainInputButtons)).BeginInit();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.AutoScroll = true;
      this.panel1.Controls.Add(this.MainOutputSystem);
      this.panel1.Location = new System.Drawing.Point(34, 75);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(306, 294);
      this.panel1.TabIndex = 1;
      // 
      // MainOutputSystem
      // 
      this.MainOutputSystem.DO = NumberPlaceMakerForm.DrawObject.Default;
      this.MainOutputSystem.Location = new System.Drawing.Point(0, 0);
      this.MainOutputSystem.Mode = NumberPlaceMakerForm.OutputMode.Possibility;
      this.MainOutputSystem.Name = "MainOutputSystem";
      this.MainOutputSystem.Size = new System.Drawing.Size(266, 249);
      this.MainOutputSystem.TabIndex = 0;
      this.MainOutputSystem.TabStop = false;
      // 
      // menuStrip1
      // 
      this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルToolStripMenuItem,
            this.編集ToolStripMenuItem,
            this.設定ToolStripMenuItem,
            this.表示ToolStripMenuItem,
            this.解析ToolStripMenuItem,
            this.自動作成ToolStripMenuItem,
            this.出力ToolStripMenuItem,
            this.プレイモードToolStripMenuItem,
            this.oCRToolStripMenuItem});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Size = new System.Drawing.Size(559, 24);
      this.menuStrip1.TabIndex = 4;
      this.menuStrip1.Text = "menuStrip1";
      // 
      // ファイルToolStripMenuItem
      // 
      this.ファイルToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.開くToolStripMenuItem,
            this.保存ToolStripMenuItem});
      this.ファイルToolStripMenuItem.Name = "ファイルToolStripMenuItem";
      this.ファイルToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
      this.ファイルToolStripMenuItem.Text = "ファイル";
      // 
      // 開くToolStripMenuItem
      // 
      this.開くToolStripMenuItem.Name = "開くToolStripMenuItem";
      this.開くToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
      this.開くToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
      this.開くToolStripMenuItem.Text = "開く";
      this.開くToolStripMenuItem.Click += new System.EventHandler(this.OpenXMLToolStripButton_Click);
      // 
      // 保存ToolStripMenuItem
      // 
      this.保存ToolStripMenuItem.Name = "保存ToolStripMenuItem";
      this.保存ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
      this.保存ToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
      this.保存ToolStripMenuItem.Text = "保存";
      this.保存ToolStripMenuItem.Click += new System.EventHandler(this.SaveXMLToolStripButton_Click);
      // 
      // 編集ToolStripMenuItem
      // 
      this.編集ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UndoToolStripMenuItem,
            this.RedoToolStripMenuItem,
            this.盤面の初期化ToolStripMenuItem,
            this.クリップボードにコピーToolStripMenuItem,
            this.クリップボードから貼り付けToolStripMenuItem});
      this.編集ToolStripMenuItem.Name = "編集ToolStripMenuItem";
      this.編集ToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
      this.編集ToolStripMenuItem.Text = "編集";
      // 
      // UndoToolStripMenuItem
      // 
      this.UndoToolStripMenuItem.Name = "UndoToolStripMenuItem";
      this.UndoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
      this.UndoToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
      this.UndoToolStripMenuItem.Text = "元に戻す";
      // 
      // RedoToolStripMenuItem
      // 
      this.RedoToolStripMenuItem.Name = "RedoToolStripMenuItem";
      this.RedoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
      this.RedoToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
      this.RedoToolStripMenuItem.Text = "やり直し";
      // 
      // 盤面の初期化ToolStripMenuItem
      // 
      this.盤面の初期化ToolStripMenuItem.Name = "盤面の初期化ToolStripMenuItem";
      this.盤面の初期化ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.K)));
      this.盤面の初期化ToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
      this.盤面の初期化ToolStripMenuItem.Text = "盤面の初期化";
      // 
      // クリップボードにコピーToolStripMenuItem
      // 
      this.クリップボードにコピーToolStripMenuItem.Name = "クリップボードにコピーToolStripMenuItem";
      this.クリップボードにコピーToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
      this.クリップボードにコピーToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
      this.クリップボードにコピーToolStripMenuItem.Text = "クリップボードにコピー";
      // 
      // クリップボードから貼り付けToolStripMenuItem
      // 
      this.クリップボードから貼り付けToolStripMenuItem.Name = "クリップボードから貼り付けToolStripMenuItem";
      this.クリップボードから貼り付けToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
      this.クリップボードから貼り付けToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
      this.クリップボードから貼り付けToolStripMenuItem.Text = "クリップボードから貼り付け";
      // 
      // 設定ToolStripMenuItem
      // 
      this.設定ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SurfaceSettingMenu,
            this.解析条件設定ToolStripMenuItem});
      this.設定ToolStripMenuItem.Name = "設定ToolStripMenuItem";
      this.設定ToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
      this.設定ToolStripMenuItem.Text = "設定";
      // 
      // SurfaceSettingMenu
      // 
      this.SurfaceSettingMenu.Name = "SurfaceSettingMenu";
      this.SurfaceSettingMenu.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
      this.SurfaceSettingMenu.Size = new System.Drawing.Size(193, 22);
      this.SurfaceSettingMenu.Text = "盤面形状設定";
      this.SurfaceSettingMenu.Click += new System.EventHandler(this.SurfaceSettingMenu_Click);
      // 
      // 解析条件設定ToolStripMenuItem
      // 
      this.解析条件設定ToolStripMenuItem.Name = "解析条件設定ToolStripMenuItem";
      this.解析条件設定ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.K)));
      this.解析条件設定ToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
      this.解析条件設定ToolStripMenuItem.Text = "解析条件設定";
      // 
      // 表示ToolStripMenuItem
      // 
      this.表示ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PossibilityOutputToolStripMenuItem,
            this.QuestionAndAnswerOutputToolStripMenuItem,
            this.QuestionOutputToolStripMenuItem});
      this.表示ToolStripMenuItem.Name = "表示ToolStripMenuItem";
      this.表示ToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
      this.表示ToolStripMenuItem.Text = "表示";
      // 
      // PossibilityOutputToolStripMenuItem
      // 
      this.PossibilityOutputToolStripMenuItem.Checked = true;
      this.PossibilityOutputToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
      this.PossibilityOutputToolStripMenuItem.Name = "PossibilityOutputToolStripMenuItem";
      this.PossibilityOutputToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
      this.PossibilityOutputToolStripMenuItem.Text = "可能性表示";
      this.PossibilityOutputToolStripMenuItem.Click += new System.EventHandler(this.ChangeOutputMode_Click);
      // 
      // QuestionAndAnswerOutputToolStripMenuItem
      // 
      this.QuestionAndAnswerOutputToolStripMenuItem.Name = "QuestionAndAnswerOutputToolStripMenuItem";
      this.QuestionAndAnswerOutputToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
      this.QuestionAndAnswerOutputToolStripMenuItem.Text = "問題と解答を表示";
      this.QuestionAndAnswerOutputToolStripMenuItem.Click += new System.EventHandler(this.ChangeOutputMode_Click);
      // 
      // QuestionOutputToolStripMenuItem
      // 
      this.QuestionOutputToolStripMenuItem.Name = "QuestionOutputToolStripMenuItem";
      this.QuestionOutputToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
      this.QuestionOutputToolStripMenuItem.Text = "問題のみ表示";
      this.QuestionOutputToolStripMenuItem.Click += new System.EventHandler(this.ChangeOutputMode_Click);
      // 
      // 解析ToolStripMenuItem
      // 
      this.解析ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DefaultExamineToolStripMenuItem,
            this.UnExamineToolStripMenuItem,
            this.完全解析ToolStripMenuItem,
            this.NavigationToolStripMenuItem});
      this.解析ToolStripMenuItem.Name = "解析ToolStripMenuItem";
      this.解析ToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
      this.解析ToolStripMenuItem.Text = "解析";
      // 
      // DefaultExamineToolStripMenuItem
      // 
      this.DefaultExamineToolStripMenuItem.Name = "DefaultExamineToolStripMenuItem";
      this.DefaultExamineToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
      this.DefaultExamineToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
      this.DefaultExamineToolStripMenuItem.Text = "通常解析";
      // 
      // UnExamineToolStripMenuItem
      // 
      this.UnExamineToolStripMenuItem.Name = "UnExamineToolStripMenuItem";
      this.UnExamineToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
      this.UnExamineToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
      this.UnExamineToolStripMenuItem.Text = "未解析状態に戻す";
      // 
      // 完全解析ToolStripMenuItem
      // 
      this.完全解析ToolStripMenuItem.Name = "完全解析ToolStripMenuItem";
      this.完全解析ToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
      this.完全解析ToolStripMenuItem.Text = "完全解析";
      // 
      // NavigationToolStripMenuItem
      // 
      this.NavigationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StartNavigationToolStripMenuItem,
            this.NaviHTMLToolStripMenuItem,
            this.NaviHTMLSettingToolStripMenuItem});
      this.NavigationToolStripMenuItem.Name = "NavigationToolStripMenuItem";
      this.NavigationToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
      this.NavigationToolStripMenuItem.Text = "ナビゲーション";
      // 
      // StartNavigationToolStripMenuItem
      // 
      this.StartNavigationToolStripMenuItem.Name = "StartNavigationToolStripMenuItem";
      this.StartNavigationToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
      this.StartNavigationToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
      this.StartNavigationToolStripMenuItem.Text = "開始/次へ";
      // 
      // NaviHTMLToolStripMenuItem
      // 
      this.NaviHTMLToolStripMenuItem.Name = "NaviHTMLToolStripMenuItem";
      this.NaviHTMLToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
      this.NaviHTMLToolStripMenuItem.Text = "HTMLファイルに出力";
      // 
      // NaviHTMLSettingToolStripMenuItem
      // 
      this.NaviHTMLSettingToolStripMenuItem.Name = "NaviHTMLSettingToolStripMenuItem";
      this.NaviHTMLSettingToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
      this.NaviHTMLSettingToolStripMenuItem.Text = "HTMLファイル出力設定";
      // 
      // 自動作成ToolStripMenuItem
      // 
      this.自動作成ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.解答パターンを作成ToolStripMenuItem,
            this.問題を作成ToolStripMenuItem,
            this.複数問題作成ToolStripMenuItem});
      this.自動作成ToolStripMenuItem.Name = "自動作成ToolStripMenuItem";
      this.自動作成ToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
      this.自動作成ToolStripMenuItem.Text = "自動作成";
      // 
      // 解答パターンを作成ToolStripMenuItem
      // 
      this.解答パターンを作成ToolStripMenuItem.Name = "解答パターンを作成ToolStripMenuItem";
      this.解答パターンを作成ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5)));
      this.解答パターンを作成ToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
      this.解答パターンを作成ToolStripMenuItem.Text = "解答パターンを作成";
      // 
      // 問題を作成ToolStripMenuItem
      // 
      this.問題を作成ToolStripMenuItem.Name = "問題を作成ToolStripMenuItem";
      this.問題を作成ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
      this.問題を作成ToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
      this.問題を作成ToolStripMenuItem.Text = "問題を作成";
      // 
      // 複数問題作成ToolStripMenuItem
      // 
      this.複数問題作成ToolStripMenuItem.Name = "複数問題作成ToolStripMenuItem";
      this.複数問題作成ToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
      this.複数問題作成ToolStripMenuItem.Text = "複数問題作成";
      // 
      // 出力ToolStripMenuItem
      // 
      this.出力ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hTMLファイルToolStripMenuItem,
            this.現在の画像を出力ToolStripMenuItem});
      this.出力ToolStripMenuItem.Name = "出力ToolStripMenuItem";
      this.出力ToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
      this.出力ToolStripMenuItem.Text = "出力";
      // 
      // hTMLファイルToolStripMenuItem
      // 
      this.hTMLファイルToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.問題のみToolStripMenuItem,
            this.解答のみToolStripMenuItem,
            this.問題と解答ToolStripMenuItem,
            this.javaScriptToolStripMenuItem,
            this.HTMLDesignSettingToolStripMenuItem});
      this.hTMLファイルToolStripMenuItem.Name = "hTMLファイルToolStripMenuItem";
      this.hTMLファイルToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
      this.hTMLファイルToolStripMenuItem.Text = "HTMLファイル";
      // 
      // 問題のみToolStripMenuItem
      // 
      this.問題のみToolStripMenuItem.Name = "問題のみToolStripMenuItem";
      this.問題のみToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
      this.問題のみToolStripMenuItem.Text = "問題のみ";
      // 
      // 解答のみToolStripMenuItem
      // 
      this.解答のみToolStripMenuItem.Name = "解答のみToolStripMenuItem";
      this.解答のみToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
      this.解答のみToolStripMenuItem.Text = "解答のみ";
      // 
      // 問題と解答ToolStripMenuItem
      // 
      this.問題と解答ToolStripMenuItem.Name = "問題と解答ToolStripMenuItem";
      this.問題と解答ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
      this.問題と解答ToolStripMenuItem.Text = "問題と解答";
      // 
      // javaScriptToolStripMenuItem
      // 
      this.javaScriptToolStripMenuItem.Name = "javaScriptToolStripMenuItem";
      this.javaScriptToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
      this.javaScriptToolStripMenuItem.Text = "JavaScript";
      // 
      // HTMLDesignSettingToolStripMenuItem
      // 
      this.HTMLDesignSettingToolStripMenuItem.Name = "HTMLDesignSettingToolStripMenuItem";
      this.HTMLDesignSettingToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
      this.HTMLDesignSettingToolStripMenuItem.Text = "デザイン設定";
      // 
      // 現在の画像を出力ToolStripMenuItem
      // 
      this.現在の画像を出力ToolStripMenuItem.Name = "現在の画像を出力ToolStripMenuItem";
      this.現在の画像を出力ToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
      this.現在の画像を出力ToolStripMenuItem.Text = "現在の画像を出力";
      // 
      // プレイモードToolStripMenuItem
      // 
      this.プレイモードToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StartPlayModeToolStripMenuItem});
      this.プレイモードToolStripMenuItem.Name = "プレイモードToolStripMenuItem";
      this.プレイモードToolStripMenuItem.Size = new System.Drawing.Size(73, 20);
      this.プレイモードToolStripMenuItem.Text = "プレイモード";
      // 
      // StartPlayModeToolStripMenuItem
      // 
      this.StartPlayModeToolStripMenuItem.Name = "StartPlayModeToolStripMenuItem";
      this.StartPlayModeToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
      this.StartPlayModeToolStripMenuItem.Text = "開始";
      this.StartPlayModeToolStripMenuItem.Click += new System.EventHandler(this.StartPlayMode);
      // 
      // oCRToolStripMenuItem
      // 
      this.oCRToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルからToolStripMenuItem,
            this.画面からToolStripMenuItem});
      this.oCRToolStripMenuItem.Name = "oCRToolStripMenuItem";
      this.oCRToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
      this.oCRToolStripMenuItem.Text = "OCR";
      // 
      // ファイルからToolStripMenuItem
      // 
      this.ファイルからToolStripMenuItem.Name = "ファイルからToolStripMenuItem";
      this.ファイルからToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
      this.ファイルからToolStripMenuItem.Text = "ファイルから";
      // 
      // 画面からToolStripMenuItem
      // 
      this.画面からToolStripMenuItem.Name = "画面からToolStripMenuItem";
      this.画面からToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
      this.画面からToolStripMenuItem.Text = "画面から";
      // 
      // toolStrip1
      // 
      this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ClearSurfaceToolStripButton,
            this.SaveXMLToolStripButton,
            this.OpenXMLToolStripButton,
            this.toolStripSeparator1,
            this.SurfaceSettingToolStripButton,
            this.ExamineSettingToolStripButton,
            this.UndoToolStripButton,
            this.RedoToolStripButton,
            this.ChangeOutputModeToolStripButton,
            this.toolStripSeparator3,
            this.StartNavigationToolStripButton,
            this.EndNavigationToolStripButton,
            this.toolStripSeparator2,
            this.CreateAnswerToolStripButton,
            this.CreateQuestionToolStripButton});
      this.toolStrip1.Location = new System.Drawing.Point(0, 24);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
      this.toolStrip1.Size = new System.Drawing.Size(559, 25);
      this.toolStrip1.TabIndex = 5;
      this.toolStrip1.Text = "toolStrip1";
      // 
      // ClearSurfaceToolStripButton
      // 
      this.ClearSurfaceToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.ClearSurfaceToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ClearSurfaceToolStripButton.Image")));
      this.ClearSurfaceToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.ClearSurfaceToolStripButton.Name = "ClearSurfaceToolStripButton";
      this.ClearSurfaceToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.ClearSurfaceToolStripButton.Text = "現在の盤面を消去します。";
      // 
      // SaveXMLToolStripButton
      // 
      this.SaveXMLToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.SaveXMLToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("SaveXMLToolStripButton.Image")));
      this.SaveXMLToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.SaveXMLToolStripButton.Name = "SaveXMLToolStripButton";
      this.SaveXMLToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.SaveXMLToolStripButton.Text = "現在の盤面をXMLファイルに保存します。";
      this.SaveXMLToolStripButton.Click += new System.EventHandler(this.SaveXMLToolStripButton_Click);
      // 
      // OpenXMLToolStripButton
      // 
      this.OpenXMLToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.OpenXMLToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("OpenXMLToolStripButton.Image")));
      this.OpenXMLToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.OpenXMLToolStripButton.Name = "OpenXMLToolStripButton";
      this.OpenXMLToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.OpenXMLToolStripButton.Text = "ナンプレの盤面を保存したXMLファイルを開きます。";
      this.OpenXMLToolStripButton.Click += new System.EventHandler(this.OpenXMLToolStripButton_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
      // 
      // SurfaceSettingToolStripButton
      // 
      this.SurfaceSettingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.SurfaceSettingToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("SurfaceSettingToolStripButton.Image")));
      this.SurfaceSettingToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.SurfaceSettingToolStripButton.Name = "SurfaceSettingToolStripButton";
      this.SurfaceSettingToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.SurfaceSettingToolStripButton.Text = "盤面形状設定";
      this.SurfaceSettingToolStripButton.Click += new System.EventHandler(this.SurfaceSettingMenu_Click);
      // 
      // ExamineSettingToolStripButton
      // 
      this.ExamineSettingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.ExamineSettingToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ExamineSettingToolStripButton.Image")));
      this.ExamineSettingToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.ExamineSettingToolStripButton.Name = "ExamineSettingToolStripButton";
      this.ExamineSettingToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.ExamineSettingToolStripButton.Text = "解析に使用する解法、ナビゲーションでの表示を設定します。";
      // 
      // UndoToolStripButton
      // 
      this.UndoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.UndoToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("UndoToolStripButton.Image")));
      this.UndoToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.UndoToolStripButton.Name = "UndoToolStripButton";
      this.UndoToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.UndoToolStripButton.Text = "元に戻す";
      // 
      // RedoToolStripButton
      // 
      this.RedoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.RedoToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("RedoToolStripButton.Image")));
      this.RedoToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.RedoToolStripButton.Name = "RedoToolStripButton";
      this.RedoToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.RedoToolStripButton.Text = "やり直し";
      // 
      // ChangeOutputModeToolStripButton
      // 
      this.ChangeOutputModeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.ChangeOutputModeToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ChangeOutputModeToolStripButton.Image")));
      this.ChangeOutputModeToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.ChangeOutputModeToolStripButton.Name = "ChangeOutputModeToolStripButton";
      this.ChangeOutputModeToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.ChangeOutputModeToolStripButton.Text = "表示モードを切り替えます。";
      this.ChangeOutputModeToolStripButton.Click += new System.EventHandler(this.ChangeOutputMode_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
      // 
      // StartNavigationToolStripButton
      // 
      this.StartNavigationToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.StartNavigationToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("StartNavigationToolStripButton.Image")));
      this.StartNavigationToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.StartNavigationToolStripButton.Name = "StartNavigationToolStripButton";
      this.StartNavigationToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.StartNavigationToolStripButton.Text = "ナビゲーションを開始/続行します。";
      // 
      // EndNavigationToolStripButton
      // 
      this.EndNavigationToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.EndNavigationToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("EndNavigationToolStripButton.Image")));
      this.EndNavigationToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.EndNavigationToolStripButton.Name = "EndNavigationToolStripButton";
      this.EndNavigationToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.EndNavigationToolStripButton.Text = "ナビゲーションを終了します。";
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
      // 
      // CreateAnswerToolStripButton
      // 
      this.CreateAnswerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.CreateAnswerToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("CreateAnswerToolStripButton.Image")));
      this.CreateAnswerToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.CreateAnswerToolStripButton.Name = "CreateAnswerToolStripButton";
      this.CreateAnswerToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.CreateAnswerToolStripButton.Text = "解答パターンを作成します。";
      // 
      // CreateQuestionToolStripButton
      // 
      this.CreateQuestionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.CreateQuestionToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("CreateQuestionToolStripButton.Image")));
      this.CreateQuestionToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.CreateQuestionToolStripButton.Name = "CreateQuestionToolStripButton";
      this.CreateQuestionToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.CreateQuestionToolStripButton.Text = "問題を作成します。";
      // 
      // MainTimer
      // 
      this.MainTimer.Enabled = true;
      this.MainTimer.Tick += new System.EventHandler(this.MainTimer_Tick);
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLabel});
      this.statusStrip1.Location = new System.Drawing.Point(0, 491);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(559, 22);
      this.statusStrip1.TabIndex = 8;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // StatusLabel
      // 
      this.StatusLabel.Name = "StatusLabel";
      this.StatusLabel.Size = new System.Drawing.Size(31, 17);
      this.StatusLabel.Text = "完了";
      // 
      // rowPictureBox1
      // 
      this.rowPictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("rowPictureBox1.Image")));
      this.rowPictureBox1.Location = new System.Drawing.Point(13, 75);
      this.rowPictureBox1.Name = "rowPictureBox1";
      this.rowPictureBox1.Size = new System.Drawing.Size(20, 265);
      this.rowPictureBox1.TabIndex = 7;
      this.rowPictureBox1.TabStop = false;
      // 
      // colPictureBox1
      // 
      this.colPictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("colPictureBox1.Image")));
      this.colPictureBox1.Location = new System.Drawing.Point(34, 54);
      this.colPictureBox1.Name = "colPictureBox1";
      this.colPictureBox1.Size = new System.Drawing.Size(265, 20);
      this.colPictureBox1.TabIndex = 6;
      this.colPictureBox1.TabStop = false;
      // 
      // MainInputButtons
      // 
      this.MainInputButtons.Image = ((System.Drawing.Image)(resources.GetObject("MainInputButtons.Image")));
      this.MainInputButtons.Location = new System.Drawing.Point(355, 69);
      this.MainInputButtons.Name = "MainInputButtons";
      this.MainInputButtons.Size = new System.Drawing.Size(100, 310);
      this.MainInputButtons.TabIndex = 3;
      this.MainInputButtons.TabStop = false;
      // 
      // DefaultWindow
      // 
      this.AllowDrop = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.ClientSize = new System.Drawing.Size(559, 513);
      this.Controls.Add(this.statusStrip1);
      this.Controls.Add(this.rowPictureBox1);
      this.Controls.Add(this.colPictureBox1);
      this.Controls.Add(this.toolStrip1);
      this.Controls.Add(this.MainInputButtons);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.menuStrip1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.MainMenuStrip = this.menuStrip1;
      this.Name = "DefaultWindow";
      this.Text = "Form1";
      this.SizeChanged += new System.EventHandler(this.DefaultWindow_SizeChanged);
      this.DragDrop += new System.Windows.Forms.DragEventHandler(this.DefaultWindow_DragDrop);
      this.DragEnter += new System.Windows.Forms.DragEventHandler(this.DefaultWindow_DragEnter);
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.MainOutputSystem)).EndInit();
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.rowPictureBox1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.colPictureBox1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.MainInputButtons)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
    private OutputSystem MainOutputSystem;
    private System.Windows.Forms.Panel panel1;
    private InputButtons MainInputButtons;
    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripMenuItem ファイルToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 編集ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 設定ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem SurfaceSettingMenu;
    private System.Windows.Forms.ToolStripMenuItem 解析条件設定ToolStripMenuItem;
    private System.Windows.Forms.ToolStripButton SurfaceSettingToolStripButton;
    private System.Windows.Forms.ToolStripMenuItem 表示ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem QuestionAndAnswerOutputToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem PossibilityOutputToolStripMenuItem;
    private System.Windows.Forms.ToolStripButton ChangeOutputModeToolStripButton;
    private ColPictureBox colPictureBox1;
    private RowPictureBox rowPictureBox1;
    private System.Windows.Forms.ToolStripMenuItem UndoToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem RedoToolStripMenuItem;
    private System.Windows.Forms.ToolStripButton UndoToolStripButton;
    private System.Windows.Forms.ToolStripButton RedoToolStripButton;
    private System.Windows.Forms.ToolStripMenuItem 解析ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem NavigationToolStripMenuItem;
    private System.Windows.Forms.ToolStripButton CreateAnswerToolStripButton;
    private System.Windows.Forms.ToolStripButton CreateQuestionToolStripButton;
    private System.Windows.Forms.Timer MainTimer;
    private System.Windows.Forms.ToolStripButton ExamineSettingToolStripButton;
    private System.Windows.Forms.ToolStripButton SaveXMLToolStripButton;
    private System.Windows.Forms.ToolStripButton OpenXMLToolStripButton;
    private System.Windows.Forms.ToolStripMenuItem 出力ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem hTMLファイルToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 問題のみToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 解答のみToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 問題と解答ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem javaScriptToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 開くToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 保存ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 盤面の初期化ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem DefaultExamineToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem UnExamineToolStripMenuItem;
    private System.Windows.Forms.ToolStripButton ClearSurfaceToolStripButton;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripButton StartNavigationToolStripButton;
    private System.Windows.Forms.ToolStripButton EndNavigationToolStripButton;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripMenuItem 自動作成ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 解答パターンを作成ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 問題を作成ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 複数問題作成ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem StartNavigationToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem NaviHTMLToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem NaviHTMLSettingToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem プレイモードToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem StartPlayModeToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem QuestionOutputToolStripMenuItem;
    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.ToolStripStatusLabel StatusLabel;
    private System.Windows.Forms.ToolStripMenuItem HTMLDesignSettingToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem oCRToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ファイルからToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 画面からToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem クリップボードから貼り付けToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem クリップボードにコピーToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 現在の画像を出力ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 完全解析ToolStripMenuItem;
  }
}
