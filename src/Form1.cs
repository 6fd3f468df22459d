/*
 * Runs the main window of the puzzle editor. A stack of FormState values records what the window
 * is doing, and its top entry decides the status text and which toolbar and top-level menu items
 * are enabled. Most commands follow one pattern: do nothing unless the state is Default, push a
 * busy state, run the BigSurface work with Task.Run, then pop the state, clear the selection and
 * redraw on the UI thread. Worker code reaches UI controls only through the DCB and SIBND
 * delegates, which InvokeDrawCell and InvokeInputButtons marshal with Invoke. Navigation and play
 * mode keep their own windows open until PopFormStateFunc closes them.
 */
using NumberPlaceMakerForm.Surface;
using NumberPlaceMakerForm.PlayMode;
using NumberPlaceMakerForm.SurfaceSettingSystem;
using NumberPlaceMakerForm.SurfaceSetting;
using NumberPlaceMakerForm.XML;
using NumberPlaceMakerForm.TechniqueSetting;
using NumberPlaceMakerForm.Properties;
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using NumberPlaceMakerForm.Surface.Navigation;
using System.Threading.Tasks;
using NumberPlaceMakerForm.Tools;
using System.Drawing.Imaging;
using System.Collections.Generic;
using NumberPlaceMakerForm.OCR;

namespace NumberPlaceMakerForm
{
  public partial class DefaultWindow : Form
  {
    #region "delegateによる処理"
    /// <summary>
    /// Signature of DCB, which draws one cell through MainOutputSystem.DrawCell; InvokeDrawCell
    /// runs it on the UI thread.
    /// </summary>
    private delegate void DrawCellDelegate(ButtonEx bu);
    /// <summary>
    /// Signature of SIBND, which passes the allowed numbers and the question flag on to
    /// MainInputButtons.SetAvailableNumberList.
    /// </summary>
    private delegate void SetInputButtonNumberDelegate(List<int> EnableNumberList, bool bIsQuestion);
    #endregion

    #region "状態管理用メソッド"
    /// <summary>
    /// 現在のフォームの処理を進めます。
    /// </summary>
    public void PopFormStateFunc()
    {
      // Cleans up whatever belongs to the top state, removes that state, and then refreshes the
      // controls. Each call must follow an earlier AddFormStateFunc: when the stack is empty the
      // state reads as Default, and the default branch then calls Pop on an empty Stack, which
      // throws InvalidOperationException.
      switch(CurrentFormState)
      {
        // Undoes StartPlayMode: it closes the input form, drops both play-mode objects, returns
        // the output to normal, shows the number buttons again and clears any selection left from
        // play.
        case FormState.PlayMode://入力を消す、入力値をXMLファイルに上書き保存
          PMIF.Close();
          PMIF = null;
          PMOL = null;
          MainOutputSystem.EndPlayMode();
          MainInputButtons.Visible = true;
          FormStateStack.Pop();
          BS.ClearSelection();
          break;

        // NaviWindow is set to null so that later null checks, such as the one in the
        // end-navigation button handler, see that no navigation is running.
        case FormState.Navigation://ナビゲーションウインドウを削除
          NaviWindow.Close();
          NaviWindow = null;
          FormStateStack.Pop();
          break;

        // The Examining entry is popped before the check so that CurrentFormState shows the state
        // underneath. When an examine ran inside a navigation, the navigation window then shows
        // the search result.
        case FormState.Examining://戻り値によってはナビゲーションウインドウの続行処理
          FormStateStack.Pop();
          if(CurrentFormState == FormState.Navigation)
          {
            NaviWindow.ShowSearchResult();
          }
          break;
          
        // Input, Processing, Creating and any other state need no cleanup and are only popped.
        default://処理をスタックから落とす
          FormStateStack.Pop();
          break;

      }
      // Runs after every pop so that the enabled flags and status text match the new top state, or
      // Default when the stack is now empty.
      ReviseFormStateLabel();
    }

    /// <summary>
    /// 処理をフォームのスタックに追加します。
    /// </summary>
    /// <param name="AddContent">追加するフォームの処理の状態</param>
    public void AddFormStateFunc(FormState AddContent)
    {
      // Pushing first makes CurrentFormState return the new state, and the refresh then disables
      // the controls for the work that follows.
      FormStateStack.Push(AddContent);
      ReviseFormStateLabel();
    }

    /// <summary>
    /// フォームの処理の状態をフォームのStatusLabelに反映させます。
    /// </summary>
    private void ReviseFormStateLabel()
    {
      // For each state it sets the status text and enables every item in menuStrip1.Items and
      // toolStrip1.Items except those in that state's disable list. These loops reach only
      // top-level items. Submenu items that appear in the lists, such as
      // hTMLファイルToolStripMenuItem, are changed only where they are set directly.
      switch(CurrentFormState)
      {
        // In Default only the items in DisableControlListDefault are disabled; the constructor
        // puts just EndNavigationToolStripButton in that list.
        case FormState.Default://通常モード
          StatusLabel.Text = "完了";
          foreach(ToolStripItem Curt in menuStrip1.Items)
          {
            if(DisableControlListDefault.Contains(Curt))
            {
              Curt.Enabled = false;
            }
            else
            {
              Curt.Enabled = true;
            }

          }
          foreach(ToolStripItem Curt in toolStrip1.Items)
          {
            if(DisableControlListDefault.Contains(Curt))
            {
              Curt.Enabled = false;
            }
            else
            {
              Curt.Enabled = true;
            }
          }

          //可解/不可解

          //解析済みの場合
          if(this.BS.bSolved)
          {
            // Once the board has been solved, the play-mode menu and the HTML output submenu are
            // enabled.
            foreach(ToolStripItem Curt in DisableControlListNotSolved)
            {
              Curt.Enabled = true;
            }
          }
          //未解析の場合
          else
          {
            // Before the board is solved, the same two items are disabled.
            foreach(ToolStripItem Curt in DisableControlListNotSolved)
            {
              Curt.Enabled = false;
            }
          }


          #region "UndoRedoの状態表示"
          // These lines run after the loops above, which enabled everything not in the list, so
          // the undo and redo controls end up following BigSurface's history flags.
          UndoToolStripButton.Enabled = BS.IsOperationUndoPossible;
          RedoToolStripButton.Enabled = BS.IsOperationRedoPossible;
          UndoToolStripMenuItem.Enabled = BS.IsOperationUndoPossible;
          RedoToolStripMenuItem.Enabled = BS.IsOperationRedoPossible;
          #endregion

          #region "Statuslabelの出力"
          // Adds the current display mode to "完了". ChangeOutputMode_Click keeps exactly one of the
          // three items checked, so one of these branches applies.
          if(PossibilityOutputToolStripMenuItem.Checked)
          {
            StatusLabel.Text += "--表示条件：可能性表示モード";
          }
          else if(QuestionAndAnswerOutputToolStripMenuItem.Checked)
          {
            StatusLabel.Text += "--表示条件：問題・解答表示モード";
          }
          else if(QuestionOutputToolStripMenuItem.Checked)
          {
            StatusLabel.Text += "--表示条件：問題表示モード（解答は表示されません）";
          }
          #endregion

          break;
        // DisableControlListExamine holds every top-level item of both strips, so all of them are
        // disabled while an examine runs.
        case FormState.Examining:
          StatusLabel.Text = "解析中...しばらくお待ちください";

          foreach(ToolStripItem Curt in menuStrip1.Items)
          {
            if(DisableControlListExamine.Contains(Curt))
            {
              Curt.Enabled = false;
            }
            else
            {
              Curt.Enabled = true;
            }
          }
          foreach(ToolStripItem Curt in toolStrip1.Items)
          {
            if(DisableControlListExamine.Contains(Curt))
            {
              Curt.Enabled = false;
            }
            else
            {
              Curt.Enabled = true;
            }
          }

          break;

        // Input uses the examine list, so every strip item is disabled until the input task pops
        // the state.
        case FormState.Input:
          StatusLabel.Text = "入力中...しばらくお待ちください";

          foreach(ToolStripItem Curt in menuStrip1.Items)
          {
            if(DisableControlListExamine.Contains(Curt))
            {
              Curt.Enabled = false;
            }
            else
            {
              Curt.Enabled = true;
            }
          }
          foreach(ToolStripItem Curt in toolStrip1.Items)
          {
            if(DisableControlListExamine.Contains(Curt))
            {
              Curt.Enabled = false;
            }
            else
            {
              Curt.Enabled = true;
            }
          }

          break;

        // File work also uses the examine list, so all strip items stay disabled until the task
        // finishes.
        case FormState.Processing:
          StatusLabel.Text = "ファイル入出力処理中...しばらくお待ちください";

          foreach(ToolStripItem Curt in menuStrip1.Items)
          {
            if(DisableControlListExamine.Contains(Curt))
            {
              Curt.Enabled = false;
            }
            else
            {
              Curt.Enabled = true;
            }
          }
          foreach(ToolStripItem Curt in toolStrip1.Items)
          {
            if(DisableControlListExamine.Contains(Curt))
            {
              Curt.Enabled = false;
            }
            else
            {
              Curt.Enabled = true;
            }
          }

          break;

        // The navigation list leaves only the start/next and end navigation toolbar buttons
        // enabled.
        case FormState.Navigation:
          StatusLabel.Text = "ナビゲーション実行中...ナビゲーション以外の処理は受け付けません";
          foreach(ToolStripItem Curt in menuStrip1.Items)
          {
            if(DisableControlListNavi.Contains(Curt))
            {
              Curt.Enabled = false;
            }
            else
            {
              Curt.Enabled = true;
            }
          }
          foreach(ToolStripItem Curt in toolStrip1.Items)
          {
            if(DisableControlListNavi.Contains(Curt))
            {
              Curt.Enabled = false;
            }
            else
            {
              Curt.Enabled = true;
            }
          }
          break;

        // The play-mode list holds every top-level item, so the strips are fully disabled until
        // PopFormStateFunc ends play mode.
        case FormState.PlayMode:
          StatusLabel.Text = "プレイモード実行中...プレイモード以外の処理は受け付けません";
          foreach(ToolStripItem Curt in menuStrip1.Items)
          {
            if(DisableControlListPlayMode.Contains(Curt))
            {
              Curt.Enabled = false;
            }
            else
            {
              Curt.Enabled = true;
            }
          }
          foreach(ToolStripItem Curt in toolStrip1.Items)
          {
            if(DisableControlListPlayMode.Contains(Curt))
            {
              Curt.Enabled = false;
            }
            else
            {
              Curt.Enabled = true;
            }
          }
          break;

        // Answer and question creation use the examine list as well, and MainTimer_Tick keeps the
        // two create buttons disabled.
        case FormState.Creating:
          StatusLabel.Text = "問題・解答作成中...しばらくお待ちください";

          foreach(ToolStripItem Curt in menuStrip1.Items)
          {
            if(DisableControlListExamine.Contains(Curt))
            {
              Curt.Enabled = false;
            }
            else
            {
              Curt.Enabled = true;
            }
          }
          foreach(ToolStripItem Curt in toolStrip1.Items)
          {
            if(DisableControlListExamine.Contains(Curt))
            {
              Curt.Enabled = false;
            }
            else
            {
              Curt.Enabled = true;
            }
          }
          break;
        // A state not listed here changes only the text and leaves the enabled flags as they were.
        default:
          StatusLabel.Text = "未定義";
          break;
      }
    }
    #endregion

    #region "プロパティ"
    /// <summary>
    /// The board that all commands act on. Its private setter means only this class replaces it,
    /// which it does through SetNewBS.
    /// </summary>
    public BigSurface BS { get; private set; }
    public ExamineSttingWindow ESW { get; private set; }
    public HTMLDesign HtmlDesignWindow { get; private set; }
    /// <summary>
    /// Default is returned when the stack is empty, so Default never needs to be pushed, and an
    /// empty stack means idle.
    /// </summary>
    public FormState CurrentFormState
    {
      get
      {
        if(0 == FormStateStack.Count)
        {
          return FormState.Default;
        }
        else
        {
          return FormStateStack.Peek();
        }
      }
    }
    #endregion

    #region "描画系(他のクラスから使用する)"
    /// <summary>
    /// Control.Invoke runs DCB on the UI thread and blocks the caller until it finishes, so worker
    /// code can draw a cell without touching the control from its own thread. DCB is set only near
    /// the end of the constructor.
    /// </summary>
    public void InvokeDrawCell(ButtonEx Bu)
    {
      this.Invoke(DCB, Bu);
    }

    /// <summary>
    /// Works like InvokeDrawCell and blocks until the input buttons have been updated on the UI
    /// thread.
    /// </summary>
    public void InvokeInputButtons(List<int> EnableNumberList, bool bIsQuestion)
    {
      this.Invoke(SIBND, EnableNumberList, bIsQuestion);
    }
    #endregion

    /// <summary>
    /// DefaultWindowが使用するデリゲート
    /// </summary>
    public delegate void DefaultDelegate();

    /// <summary>
    /// Items to disable in each state. The constructor fills these lists once and
    /// ReviseFormStateLabel reads them.
    /// </summary>
    private List<ToolStripItem> DisableControlListNavi;
    private List<ToolStripItem> DisableControlListExamine;
    private List<ToolStripItem> DisableControlListPlayMode;
    private List<ToolStripItem> DisableControlListDefault;
    /// <summary>
    /// 未解析の場合に押せないコントロールのリスト
    /// </summary>
    private List<ToolStripItem> DisableControlListNotSolved;

    /// <summary>
    /// Created by NavigationNext in Default state and set to null by PopFormStateFunc when
    /// navigation ends.
    /// </summary>
    private NavigationWindow NaviWindow;
    /// <summary>
    /// Board shape used to build BigSurface. SetDefaultSSD and LoadFileFunc replace it, and
    /// SurfaceSettingForm receives it.
    /// </summary>
    private SurfaceSettingData CurrentSSD;
    private Stack<FormState> FormStateStack;
    private DrawCellDelegate DCB;
    private SetInputButtonNumberDelegate SIBND;
    /// <summary>
    /// Both play-mode objects exist only between StartPlayMode and the PlayMode branch of
    /// PopFormStateFunc.
    /// </summary>
    private PlayModeInputForm PMIF;
    private PlayModeOutputLayer PMOL;

    #region "コンストラクタ"
    /// <summary>
    /// フォームを初期化します。
    /// </summary>
    public DefaultWindow()
    {
      // Must run first, because every later step attaches handlers to controls this call creates.
      InitializeComponent();

      //プログラムバージョンをラベルに設定
      this.Text = "ナンプレメーカー" + Properties.Settings.Default.ProgramVersion;

      #region "フォーム初期化"
      // These dialogs are created once and shown again with ShowDialog, so their settings carry
      // over between uses.
      ESW = new ExamineSttingWindow();
      HtmlDesignWindow = new HTMLDesign();
      ManyQuestionsWindow = new ManyQuestions(this);

      // Must exist before ReviseFormStateLabel or CurrentFormState is used, since both read it.
      FormStateStack = new Stack<FormState>();
      #endregion

      #region "操作系のイベント設定"
      #region "UndoRedo"
      // The toolbar buttons and the menu items call the same UndoFunc and RedoFunc, which carry
      // the state guard.
      this.UndoToolStripButton.Click += delegate
      {
        UndoFunc();
      };

      this.UndoToolStripMenuItem.Click += delegate
      {
        UndoFunc();
      };

      this.RedoToolStripButton.Click += delegate
      {
        RedoFunc();
      };

      this.RedoToolStripMenuItem.Click += delegate
      {
        RedoFunc();
      };
      #endregion

      #region "パネルのスクロール"

      // Keeps the row and column rulers in line with the board after the panel scrolls.
      this.panel1.Scroll += delegate
      {
        AdjustColRowNumber();
      };

      #endregion

      #region "ナビゲーション"

      // A single entry point starts navigation or moves it forward; NavigationNext picks the
      // action from the current state.
      this.StartNavigationToolStripMenuItem.Click += delegate
      {
        this.NavigationNext();
      };
      this.StartNavigationToolStripButton.Click += delegate
      {
        this.NavigationNext();
      };
      // The null check lets a click do nothing when no navigation window exists.
      this.EndNavigationToolStripButton.Click += delegate
      {
        if(NaviWindow != null)
        {
          NaviWindow.EndNavigationProcess();
        }
      };
      this.NaviHTMLToolStripMenuItem.Click += delegate
      {
        NaviHTML();
      };
      this.NaviHTMLSettingToolStripMenuItem.Click += delegate
      {
        // naviHtmlSetting is assigned further down in this constructor, before any click can run
        // this handler.
        naviHtmlSetting.ShowDialog();
      };

      #endregion

      #region "自動作成"

      //完全解析ボタンがクリックされた時のイベント
      this.完全解析ToolStripMenuItem.Click += delegate
      {
        CompleteCheckFunc();
      };

      //解答が作成されている場合に答え作成ボタンが押された場合のイベント
      this.CreateAnswerToolStripButton.Click += delegate
      {
        CreateAnswerFunc();
      };

      this.解答パターンを作成ToolStripMenuItem.Click += delegate
      {
        CreateAnswerFunc();
      };

      //問題が作成されている場合に問題作成ボタンが押された場合のイベント
      this.CreateQuestionToolStripButton.Click += delegate
      {
        CreateQuestionFunc();
      };
      this.問題を作成ToolStripMenuItem.Click += delegate
      {
        CreateQuestionFunc();
      };

      // The main window is hidden while the modal batch dialog is open, and the board is redrawn
      // before the window is shown again.
      this.複数問題作成ToolStripMenuItem.Click += delegate
      {
        this.Visible = false;
        ManyQuestionsWindow.ShowDialog();
        //再描画
        MainOutputSystem.DrawAll();
        this.Visible = true;
      };

      #endregion

      #region "解析条件設定"
      //解析条件設定ボタンがクリックされた場合のイベント
      this.解析条件設定ToolStripMenuItem.Click += delegate
      {
        ShowESW();
      };
      this.ExamineSettingToolStripButton.Click += delegate
      {
        ShowESW();
      };
      #endregion

      #region "出力"

      this.問題のみToolStripMenuItem.Click += delegate
      {
        SaveHTML(true, false, false);
      };
      this.解答のみToolStripMenuItem.Click += delegate
      {
        SaveHTML(false, true, false);
      };
      this.問題と解答ToolStripMenuItem.Click += delegate
      {
        SaveHTML(true, true, false);
      };
      this.javaScriptToolStripMenuItem.Click += delegate
      {
        SaveHTML(false, false, true);
      };
      this.HTMLDesignSettingToolStripMenuItem.Click += delegate
      {
        this.HtmlDesignWindow.ShowDialog();
      };

      #endregion

      #region "盤面初期化/通常解析/未解析の状態に戻す"

      // Runs a normal examine, with the navigation flag off and alerts on.
      this.DefaultExamineToolStripMenuItem.Click += delegate
      {
        this.ExamineFunc(false, true);
      };

      this.UnExamineToolStripMenuItem.Click += delegate
      {
        BS.NavigationErrorProcess();
      };

      //盤面初期化の目玉ボタンがクリックされた時のイベント
      this.ClearSurfaceToolStripButton.Click += delegate
      {
        ClearSurfaceFunc();
      };

      //盤面初期化がクリックされた時のイベント
      this.盤面の初期化ToolStripMenuItem.Click += delegate
      {
        ClearSurfaceFunc();
      };

      #endregion

      #region "OCR"

      // Screen OCR starts only from Default. SetDefaultSSD can ask to switch the board to the
      // standard 9x9 shape, and a cancel stops the command before the capture dialog opens.
      this.画面からToolStripMenuItem.Click += delegate
      {
        if(CurrentFormState != FormState.Default)
        {
          return;
        }



        if(SetDefaultSSD() == InputResult.Error)
        {
          return;
        }

        this.Visible = false;

        OCRFromDisplay OP = new OCRFromDisplay();
        OP.ShowDialog();
        // When no usable image was captured, the main window is simply shown again. Errors while
        // building or running the OCR processor produce a message and also show the window again.
        if(OP.IsImageOK)
        {
          try
          {
            SudokuOCRProcessor SOP = new SudokuOCRProcessor(OP.GetImage(), this);
            this.Visible = false;
            SOP.ShowDialog();
            this.Visible = true;
            SOP.Dispose();
          }
          catch
          {
            MessageBox.Show("画像読み込み時にエラーが発生しました。", "エラー");
            this.Visible = true;
          }
        }
        else
        {
          this.Visible = true;
        }
        // The capture dialog is disposed on every path; the OCR processor is disposed only when it
        // ran without throwing.
        OP.Dispose();
      };


      this.ファイルからToolStripMenuItem.Click += delegate
      {
        if(CurrentFormState != FormState.Default)
        {
          return;
        }



        // ImageOpener repeats the state and shape checks after the file is chosen.
        if(SetDefaultSSD() == InputResult.Error)
        {
          return;
        }

        OpenFileDialog OFD = new OpenFileDialog();
        OFD.Filter = "画像ファイル(*.bmp;*.jpeg;*.jpg;*.gif;*.png)|*.bmp;*.jpeg;*.jpg;*.gif;*.png";
        if(OFD.ShowDialog() == DialogResult.Cancel)
        {
          return;
        }

        ImageOpener(OFD.FileName);
      };

      this.現在の画像を出力ToolStripMenuItem.Click += delegate
      {
        if(CurrentFormState != FormState.Default)
        {
          return;
        }

        // The selection is cleared before the current bitmap is written to the file.
        BS.ClearSelection();
        SaveImage();


      };

      #endregion

      #region "クリップボード"
      this.クリップボードから貼り付けToolStripMenuItem.Click += delegate
      {
        if(CurrentFormState != FormState.Default)
        {
          return;
        }

        #region "クリップボードから文字列取得"
        // Only data in text format is accepted; anything else on the clipboard ends the command
        // without a message.
        IDataObject iData = Clipboard.GetDataObject();
        string clipBoardValue = "";

        // 何でもいいのでdataObjectにデータがあって
        // それがテキストか調べる
        if(iData.GetDataPresent(DataFormats.Text))
        {
          // クリップボードからデータを取得
          clipBoardValue = (string)iData.GetData(DataFormats.Text);
        }
        else
        {
          return;
        }
        #endregion

        PasetFromClipBoardWindow PFCBW = new PasetFromClipBoardWindow(this, clipBoardValue);
        // Clipboard text that yields fewer than 10 question cells is ignored without a message.
        // The shape check comes after this, so the user is not asked to reset the board shape for
        // text that cannot be used.
        if(PFCBW.nQuestionCount < 10)
        {
          return;
        }

        if(SetDefaultSSD() == InputResult.Error)
        {
          return;
        }

        PFCBW.ShowDialog();

      };

      this.クリップボードにコピーToolStripMenuItem.Click += delegate
      {
        if(CurrentFormState != FormState.Default)
        {
          return;
        }

        // The second argument true asks Windows Forms to keep the text on the clipboard after the
        // application exits.
        Clipboard.SetDataObject(BS.GetQuestionString() , true);
      };
      #endregion

      this.UnExamineToolStripMenuItem.Click += delegate
      {
        UnExamineFunc();
      };
      #endregion

      #region "OutputSystemの設定，BigSurface"
      // The default shape must exist before the first BigSurface is built from it on the next
      // step.
      CurrentSSD = SurfaceSettingExtension.GetDefaultSurfaceSettingData();
      #endregion

      #region "BSOSといった初期化"
      BS = new BigSurface(this, this.CurrentSSD);
      DisplayAdjustment();
      // Both marshalling delegates are assigned here and wrap the drawing and button-update calls
      // that InvokeDrawCell and InvokeInputButtons run on the UI thread.
      DCB = (ButtonEx Bu) => { MainOutputSystem.DrawCell(Bu, true); };
      SIBND = delegate(List<int> EnableNumberList, bool bIsQuestion) { MainInputButtons.SetAvailableNumberList(EnableNumberList, bIsQuestion); };
      #endregion

      #region "ほか初期化"
      DisableControlListExamine = new List<ToolStripItem>();
      DisableControlListNavi = new List<ToolStripItem>();
      DisableControlListPlayMode = new List<ToolStripItem>();

      DisableControlListDefault = new List<ToolStripItem>();


      naviHtmlSetting = new SaveNavigationSetting();

      #region "ナビゲーションで押せないボタン等の初期化"
      // The examine, navigation and play-mode lists all start with every top-level menu item; the
      // navigation list is then reduced below.
      foreach(ToolStripItem Curt in this.menuStrip1.Items)
      {
        DisableControlListExamine.Add(Curt);
        DisableControlListNavi.Add(Curt);
        DisableControlListPlayMode.Add(Curt);
      }
      DisableControlListNavi.Remove(this.NavigationToolStripMenuItem);
      DisableControlListNavi.Remove(this.StartNavigationToolStripMenuItem);

      // Every toolbar button and separator is added the same way, so those states disable the
      // whole toolbar.
      foreach(ToolStripItem Curt in this.toolStrip1.Items)
      {
        DisableControlListExamine.Add(Curt);
        DisableControlListNavi.Add(Curt);
        DisableControlListPlayMode.Add(Curt);
      }
      // In navigation the start/next and end buttons stay enabled, so the user can step through
      // the navigation or leave it.
      DisableControlListNavi.Remove(this.StartNavigationToolStripButton);
      DisableControlListNavi.Remove(this.EndNavigationToolStripButton);

      #endregion

      // The end-navigation button is enabled only in navigation state, because Default disables
      // it.
      DisableControlListDefault.Add(this.EndNavigationToolStripButton);

      #region "未解析の場合に押せないボタンリスト"
      // ReviseFormStateLabel in Default state enables these items only when BS.bSolved is true.
      DisableControlListNotSolved = new List<ToolStripItem>();
      DisableControlListNotSolved.Add(this.プレイモードToolStripMenuItem);
      DisableControlListNotSolved.Add(this.hTMLファイルToolStripMenuItem);

      #endregion

      #endregion

      // The stack is still empty, so this applies the Default layout and status text to the new
      // window.
      ReviseFormStateLabel();
    }
    #endregion

    #region "画像出力関連"
    /// <summary>
    /// Writes the picture of the board currently shown to an image file, picking the format from
    /// the chosen file's extension.
    /// </summary>
    public void SaveImage()
    {
      SaveFileDialog SFD = new SaveFileDialog();
      SFD.Filter = "画像ファイル(*.bmp;*.jpeg;*.jpg;*.gif;*.png)|*.bmp;*.jpeg;*.jpg;*.gif;*.png";
      if(SFD.ShowDialog() == DialogResult.Cancel)
      {
        return;
      }

      // Bmp is used for any extension not listed below. The extension is lowercased first, so
      // "board.PNG" gives ".png" and is saved as Png.
      ImageFormat SaveImageType = ImageFormat.Bmp;
      string Extention = Path.GetExtension(SFD.FileName);
      switch(Extention.ToLower())
      {
        case ".bmp":
          SaveImageType = ImageFormat.Bmp;
          break;
        case ".jpeg":
        case ".jpg":
          SaveImageType = ImageFormat.Jpeg;
          break;
        case ".png":
          SaveImageType = ImageFormat.Png;
          break;
        case ".gif":
          SaveImageType = ImageFormat.Gif;
          break;
      }
      // Writes the output control's current image, so the file matches the display mode shown on
      // screen.
      MainOutputSystem.Image.Save(SFD.FileName, SaveImageType);
    }
    #endregion

    #region "文字読み込み処理"
    /// <summary>
    /// Opens an image file for OCR, only in Default state and only after the board is confirmed as,
    /// or switched to, the standard 9x9 shape.
    /// </summary>
    private void ImageOpener(string sFileName)
    {
      if(CurrentFormState != FormState.Default)
      {
        return;
      }

      if(SetDefaultSSD() == InputResult.Error)
      {
        return;
      }

      try
      {
        // The second argument to Bitmap applies the file's embedded color correction. An
        // unreadable or missing file throws here and ends up in the catch below.
        SudokuOCRProcessor SOP = new SudokuOCRProcessor(new Bitmap(sFileName, true), this);
        this.Visible = false;
        SOP.ShowDialog();
        this.Visible = true;
        SOP.Dispose();
      }
      catch
      {
        MessageBox.Show("画像読み込み時にエラーが発生しました。", "エラー");
      }
    }
    #endregion

    #region "通常9x9盤面の設定"
    /// <summary>
    /// SurfaceSettingDataを通常の9x9に設定します。
    /// </summary>
    private InputResult SetDefaultSSD()
    {
      // Any one of these counts as a non-standard board: size other than 9, more than one surface,
      // a cross flag, or a surface type other than Default. A standard board returns Success
      // without asking anything.
      if(CurrentSSD.nSize != 9 || CurrentSSD.SurfaceList.Count != 1 || CurrentSSD.SurfaceList[0].bCross || CurrentSSD.SurfaceList[0].SurfaceType != SurfaceTypeEnum.Default)
      {
        if(MessageBox.Show("この操作により、盤面の形状は9x9通常型に変更され、変更後は元に戻すことはできません。\n処理を継続しますか？", "確認", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
        {
          // On Cancel the board is left as it is, and callers treat Error as a reason to stop.
          return InputResult.Error;
        }
        // After confirmation the shape is replaced and a new, empty BigSurface is installed, so
        // the old board's content is dropped.
        CurrentSSD = SurfaceSettingData.GetDefaultSSD();
        BigSurface NewBS = new BigSurface(this, this.CurrentSSD);

        SetNewBS(NewBS);

      }

      return InputResult.Success;
    }
    #endregion

    #region "解析に使用する解法の一つを外部からリセットする"
    /// <summary>
    /// 解析に使用する解法の一つを変更する場合に使用します。
    /// </summary>
    public void ShowESW()
    {
      // The dialog is modal, so the navigation window is updated only after the user closes it.
      ESW.ShowDialog();

      //ナビゲーションウインドウが開かれていた場合，必要な表示情報を再計算
      if(NaviWindow != null)
      {
        // Copies the new detail setting and sets the recalculate flag so that the navigation
        // window can refresh what it shows with the changed settings.
        NaviWindow.bShowDetailInNavigation = ESW.bShowDetailInNavigation;
        NaviWindow.bRecalculate = true;
      }
    }
    #endregion

    #region "アラートを表示する"

    /// <summary>
    /// アラートを発生させます。
    /// </summary>
    /// <param name="sContent">発生させるアラートの内容です。</param>
    /// <param name="sTitle">表示させるタイトルです。</param>
    public void ShowAlert(string sContent, string sTitle)
    {
      MessageBox.Show(sContent, sTitle);
    }
    #endregion

    #region "Form1が持つ座標変換ができる出力、入力クラスを得る"

    /// <summary>
    /// Form1が保持している出力クラスを返却します。
    /// </summary>
    /// <returns>Form1が保持している出力オブジェクトです。</returns>
    public OutputSystem GetOutputSystem()
    {
      return this.MainOutputSystem;
    }

    /// <summary>
    /// Form1が保持している入力クラスを返却します。
    /// </summary>
    /// <returns>Form1が保持している入力オブジェクトです。</returns>
    public InputButtons GetInputSystem()
    {
      return this.MainInputButtons;
    }

    /// <summary>
    /// Form1が保持している解析条件設定ウインドウを返却します。
    /// </summary>
    public ExamineSttingWindow GetExamineSettingSystem()
    {
      return this.ESW;
    }

    #endregion

    #region "キー入力からの対応から"
    /// <summary>
    ///  ほかのコントロールからキーが押された時に使用します。
    /// </summary>
    /// <param name="keyData">押されたキー</param>
    /// <returns>常にtrue。</returns>
    [System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.LinkDemand, Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
    protected override bool ProcessDialogKey(Keys keyData)
    {
      // Called for dialog keys, while menu shortcuts such as Ctrl+Z are handled before this by
      // ProcessCmdKey. Arrow keys move the selection, Escape clears it, and the digits 0–9 on the
      // top row and the number pad go to InputOutsideFunc. Every other key returns true, so the
      // form does no further processing of Tab, Enter and similar keys.
      switch(keyData)
      {
        #region "選択変更"
        case Keys.Down:
          BS.ChangeSelection(ArrowDirections.Down);
          return true;
        case Keys.Up:
          BS.ChangeSelection(ArrowDirections.Up);
          return true;
        case Keys.Right:
          BS.ChangeSelection(ArrowDirections.Right);
          return true;
        case Keys.Left:
          BS.ChangeSelection(ArrowDirections.Left);
          return true;
        #endregion

        #region "選択状態のクリア"
        case Keys.Escape:
          BS.ClearSelection();
          return true;
        #endregion

        #region "数字が押された場合の入力値の設定"

        case Keys.NumPad0:
        case Keys.D0:
          // 0 is passed to BigSurface.InputOutSide like any other digit; the function's state
          // guard ignores keys pressed while a task is running.
          InputOutsideFunc(0);
          return true;

        case Keys.NumPad1:
        case Keys.D1:
          InputOutsideFunc(1);
          return true;
        case Keys.NumPad2:
        case Keys.D2:
          InputOutsideFunc(2);
          return true;
        case Keys.NumPad3:
        case Keys.D3:
          InputOutsideFunc(3);
          return true;
        case Keys.NumPad4:
        case Keys.D4:
          InputOutsideFunc(4);
          return true;
        case Keys.NumPad5:
        case Keys.D5:
          InputOutsideFunc(5);
          return true;
        case Keys.NumPad6:
        case Keys.D6:
          InputOutsideFunc(6);
          return true;
        case Keys.NumPad7:
        case Keys.D7:
          InputOutsideFunc(7);
          return true;

        case Keys.NumPad8:
        case Keys.D8:
          InputOutsideFunc(8);
          return true;

        case Keys.NumPad9:
        case Keys.D9:
          InputOutsideFunc(9);
          return true;
          #endregion

        default:
          return true;
      }
    }

    #endregion

    #region "SurfaceSettingFormを開く"

    /// <summary>
    /// SurfaceSettingFormを開けて，入力された盤面形状設定で問題がないなら適用します。
    /// </summary>
    private void SurfaceSettingMenu_Click(object sender, EventArgs e)
    {
      // The form receives CurrentSSD itself, and a changed board is built from that same object
      // once the dialog closes.
      SurfaceSettingForm sc = new SurfaceSettingForm(CurrentSSD);
      sc.ShowDialog();

      // A new BigSurface replaces the old one only when the form reports a change, so closing the
      // form without changes keeps the current board.
      if(sc.bChanged)
      {
        BigSurface NewBS = new BigSurface(this,CurrentSSD);
        SetNewBS(NewBS);

      }
    }

    #region "コントロールの再描画系"

    /// <summary>
    /// 盤面のBigSurfaceクラスを切り替えます。
    /// </summary>
    /// <param name="NewBS">新しい盤面</param>
    private void SetNewBS(BigSurface NewBS)
    {
      // A null board is ignored, so the current board and layout stay as they are.
      if(NewBS == null)
      {
        return;
      }

      this.BS = NewBS;

      // The rulers get the new surface size before DisplayAdjustment, which redraws them through
      // AdjustColRowNumber.
      this.colPictureBox1.nWidth = this.BS.SurfaceSize.Width;
      this.rowPictureBox1.nHeight = this.BS.SurfaceSize.Height;

      DisplayAdjustment();


    }
    #endregion

    #endregion

    #region "表示モードの切り替え"

    /// <summary>
    /// 表示モードが切り替わった時に使用します。
    /// </summary>
    public void ChangeOutputMode_Click(object sender, EventArgs e)
    {
      // The mode can change only in Default; in any other state the user gets a message and
      // nothing changes.
      if(CurrentFormState != FormState.Default)
      {
        MessageBox.Show("ナビゲーション/プレイモード中に表示モードを変更できません。", "エラー");
        return;
      }


      // All three items are unchecked first and exactly one is checked below, which keeps the
      // modes mutually exclusive.
      PossibilityOutputToolStripMenuItem.Checked = false;
      QuestionAndAnswerOutputToolStripMenuItem.Checked = false;
      QuestionOutputToolStripMenuItem.Checked = false;
      ToolStripMenuItem TSMI = null;
      OutputMode OM = OutputMode.Possibility;
      if(sender.Equals(PossibilityOutputToolStripMenuItem))
      {
        TSMI = PossibilityOutputToolStripMenuItem;
        OM = OutputMode.Possibility;
      }
      else if(sender.Equals(QuestionAndAnswerOutputToolStripMenuItem))
      {
        TSMI = QuestionAndAnswerOutputToolStripMenuItem;
        OM = OutputMode.QuestionAndAnswer;
      }
      else if(sender.Equals(QuestionOutputToolStripMenuItem))
      {
        TSMI = QuestionOutputToolStripMenuItem;
        OM = OutputMode.QuestionOnly;
      }
      // A sender that is not one of the three menu items, which is the toolbar button, steps
      // through the modes in a cycle. For example, QuestionAndAnswer becomes QuestionOnly, and
      // QuestionOnly wraps back to Possibility.
      if(TSMI == null)
      {
        switch(MainOutputSystem.Mode)
        {
          case OutputMode.Possibility:
            OM = OutputMode.QuestionAndAnswer;
            TSMI = QuestionAndAnswerOutputToolStripMenuItem;
            break;
          case OutputMode.QuestionAndAnswer:
            OM = OutputMode.QuestionOnly;
            TSMI = QuestionOutputToolStripMenuItem;
            break;
          case OutputMode.QuestionOnly:
            OM = OutputMode.Possibility;
            TSMI = PossibilityOutputToolStripMenuItem;
            break;
          default:
            break;
        }
      }

      // Setting Mode on the output control switches the display to the chosen mode.
      MainOutputSystem.Mode = OM;
      TSMI.Checked = true;
      #region "Statuslabelの出力"
      // The status text is rebuilt here in the same form ReviseFormStateLabel uses for Default,
      // since that method is not called.
      if(PossibilityOutputToolStripMenuItem.Checked)
      {
        StatusLabel.Text = "完了--表示条件：可能性表示モード";
      }
      else if(QuestionAndAnswerOutputToolStripMenuItem.Checked)
      {
        StatusLabel.Text = "完了--表示条件：問題・解答表示モード";
      }
      else if(QuestionOutputToolStripMenuItem.Checked)
      {
        StatusLabel.Text = "完了--表示条件：問題表示モード（解答は表示されません）";
      }
      #endregion




    }
    #endregion

    #region "フォームのリサイズ"

    private void DefaultWindow_SizeChanged(object sender, EventArgs e)
    {
      DisplayAdjustment();
    }

    /// <summary>
    /// ウインドウのコントロール類の表示を調整します。
    /// </summary>
    public void DisplayAdjustment()
    {
      // Lays out the board panel and the number buttons for the current window size. With the
      // designer sizes, OutputBorder = 34 + 266 + 20 + 100 = 420, so a window at least 420 wide
      // keeps the buttons 20 pixels right of the board.
      int WindowWidth = this.Width;
      int WindowHeight = this.Height;

      //幅
      int OutputBorder = panel1.Location.X + MainOutputSystem.Width + 20 + MainInputButtons.Size.Width;
      int AppSpace = 150;
      if(WindowWidth >= OutputBorder)
      {
        //スペース十分
        if(WindowHeight - AppSpace > MainOutputSystem.Height)
        {
          // When the window height minus the 150 reserved for menus and bars is more than the
          // board height, the panel gets 5 pixels of slack each way and needs no scrollbars.
          panel1.Size = new Size(MainOutputSystem.Size.Width + 5, MainOutputSystem.Size.Height + 5);
        }
        else
        {
          // Otherwise the panel height is capped at window height minus 150, and AutoScroll shows
          // scrollbars for the rest.
          panel1.Size = new Size(MainOutputSystem.Width, WindowHeight - AppSpace);
        }
        MainInputButtons.Location = new Point(panel1.Location.X + MainOutputSystem.Width + 20, 60);
      }
      else
      {
        // When the window is too narrow, the buttons are pinned 30 pixels from the right edge and
        // the panel shrinks to end 20 pixels before them. For a width of 400: buttons X = 400 -
        // 100 - 30 = 270, panel width = 270 - 20 - 34 = 216.
        MainInputButtons.Location = new Point((WindowWidth - MainInputButtons.Size.Width - 30), 60);
        //ボタンが見切れるギリギリまで
        if(WindowHeight - AppSpace > MainOutputSystem.Height)
        {
          panel1.Size = new Size((MainInputButtons.Location.X - 20 - panel1.Location.X), MainOutputSystem.Height);
        }
        else
        {
          panel1.Size = new Size((MainInputButtons.Location.X - 20 - panel1.Location.X), WindowHeight - AppSpace);
        }


      }
      AdjustColRowNumber();
    }

    /// <summary>
    /// AutoScrollPosition is negative once the panel is scrolled, so negating it gives the offset.
    /// For example, after scrolling 40 pixels down Y is -40, and the row ruler starts at 40.
    /// </summary>
    private void AdjustColRowNumber()
    {
      this.colPictureBox1.ShowScale(-panel1.AutoScrollPosition.X, panel1.Size.Width);
      this.rowPictureBox1.ShowScale(-panel1.AutoScrollPosition.Y, panel1.Size.Height);
    }

    #endregion

    #region "ナビゲーション実行"

    /// <summary>
    /// In Default it creates the navigation window and starts navigation on the board, showing the
    /// window only when that start succeeds; the navigation state is not pushed in this method.
    /// During navigation it moves to the next step, and in any other state it does nothing.
    /// </summary>
    public void NavigationNext()
    {
      if(CurrentFormState == FormState.Default)
      {
        NaviWindow = new NavigationWindow(this, BS);
        if(BS.StartNavigation2() == InputResult.Error)
        {
          return;
        }
        NaviWindow.Show();

      }
      else if(CurrentFormState == FormState.Navigation)
      {
        NaviWindow.ShowNext();
      }
    }

    public SaveNavigationSetting naviHtmlSetting { get; private set; }
    /// <summary>
    /// Writes the navigation steps to an HTML file. The NavigationHTML constructor does all the
    /// writing on a worker thread while the Processing state holds the controls disabled.
    /// </summary>
    public async void NaviHTML()
    {
      // The selection is cleared before the state check, so it is cleared even when nothing is
      // exported.
      BS.ClearSelection();
      if(CurrentFormState == FormState.Default)
      {
        SaveFileDialog SFD = new SaveFileDialog();
        SFD.Filter = "HTMLファイル(*.htm;*.html)|*.htm;*.html";
        if(SFD.ShowDialog() == DialogResult.OK)
        {
          this.AddFormStateFunc(FormState.Processing);
          try
          {
            await Task.Run(
              () =>
              {
                //コンストラクタでサイトを作成まで実施
                NavigationHTML naviHtml = new NavigationHTML(naviHtmlSetting, SFD.FileName, this);
              });
          }
          catch(Exception ex)
          {
            //画像の書き込み失敗はGDI+の例外になるため、全ての例外を受ける。途中で止まったナビゲーションは片付ける
            BS.ClearNDS();
            this.MainOutputSystem.DrawAll();
            MessageBox.Show("ファイルの書き込みに失敗しました。\n" + ex.Message, "エラー");
          }
          // The catch handles every exception type, so this pop always runs and the window always
          // returns to its earlier state.
          this.PopFormStateFunc();
        }
      }
    }
    #endregion

    #region "プレイモード"
    /// <summary>
    /// Passes a clicked cell to the play-mode input form. Outside play mode, when PMIF is null, the
    /// call does nothing.
    /// </summary>
    public void PlayModeSetButton(ButtonEx b)
    {
      if(PMIF != null)
      {
        PMIF.SetButtonEx(b);
      }
    }

    /// <summary>
    /// Starts play mode from Default only. The output layer is built on the board's output, the
    /// board is switched into play mode, and the input form is created on the same layer before the
    /// number buttons are hidden. The PlayMode branch of PopFormStateFunc reverses these steps.
    /// </summary>
    private void StartPlayMode(object sender, EventArgs e)
    {
      if(CurrentFormState != FormState.Default)
      {
        return;
      }

      PMOL = new PlayModeOutputLayer(BS.OutputSystem);
      BS.StartPlayMode(PMOL);

      PMIF = new PlayModeInputForm(this, PMOL);

      MainInputButtons.Visible = false;

      MainOutputSystem.StartPlayMode();

      PMIF.Show();
    }
    #endregion

    /// <summary>
    /// Polls BS.bPatternReady on each timer tick and enables the two create buttons only in Default
    /// when a pattern is ready. This repeats on every tick, so it overrides the enabling done by
    /// ReviseFormStateLabel for those two buttons.
    /// </summary>
    private void MainTimer_Tick(object sender, EventArgs e)
    {
      if(CurrentFormState == FormState.Default)
      {
        if(BS.bPatternReady)
        {
          this.CreateAnswerToolStripButton.Enabled = true;
          this.CreateQuestionToolStripButton.Enabled = true;
        }
        else
        {
          this.CreateAnswerToolStripButton.Enabled = false;
          this.CreateQuestionToolStripButton.Enabled = false;
        }
      }
      else
      {
        this.CreateAnswerToolStripButton.Enabled = false;
        this.CreateQuestionToolStripButton.Enabled = false;
      }
    }

    /// <summary>
    /// Saves the board to XML. It is reached from the toolbar button and from the Ctrl+S menu item,
    /// and only in Default.
    /// </summary>
    private void SaveXMLToolStripButton_Click(object sender, EventArgs e)
    {
      if(CurrentFormState != FormState.Default)
      {
        return;
      }

      //Dialogを表示する
      SaveFileDialog SFD = new SaveFileDialog();
      SFD.Filter = "ナンプレメーカー盤面保存ファイル|*.xml";
      if(SFD.ShowDialog() == DialogResult.OK)
      {
        SaveFileFunc(SFD.FileName);
      }
    }

    /// <summary>
    /// Opens a board XML file, from the toolbar or the Ctrl+O menu item, and only in Default.
    /// </summary>
    private void OpenXMLToolStripButton_Click(object sender, EventArgs e)
    {
      if(CurrentFormState != FormState.Default)
      {
        return;
      }

      //Dialogを表示する
      OpenFileDialog OFD = new OpenFileDialog();
      OFD.Filter = "ナンプレメーカー盤面保存ファイル|*.xml";
      if(OFD.ShowDialog() == DialogResult.OK)
      {
        LoadFileFunc(OFD.FileName);
      }
    }

    #region "非同期指令"

    #region "解析関連"

    /// <summary>
    /// Pushing Examining disables the strips and makes any second command return at its own Default
    /// check while this one runs. After the await, execution continues on the UI thread, so the pop
    /// and redraw touch controls safely. The result of Examine is not used.
    /// </summary>
    private async void ExamineFunc(bool bNavigation, bool bAlert)
    {
      if(CurrentFormState != FormState.Default)
      {
        return;
      }
      this.AddFormStateFunc(FormState.Examining);
      await Task.Run(
        () =>
        {
          return BS.Examine(bNavigation, bAlert);
        });
      this.PopFormStateFunc();
      BS.ClearSelection();
      this.MainOutputSystem.DrawAll();
    }

    /// <summary>
    /// Undo runs under the Examining state, so the window shows the examine status text while the
    /// history step is applied.
    /// </summary>
    private async void UndoFunc()
    {
      if(CurrentFormState != FormState.Default)
      {
        return;
      }
      this.AddFormStateFunc(FormState.Examining);
      await Task.Run(
        () =>
        {
          return BS.Undo();
        });
      this.PopFormStateFunc();
      BS.ClearSelection();
      this.MainOutputSystem.DrawAll();
    }

    /// <summary>
    /// Redo follows the same push, worker, pop and redraw order as UndoFunc.
    /// </summary>
    private async void RedoFunc()
    {
      if(CurrentFormState != FormState.Default)
      {
        return;
      }
      this.AddFormStateFunc(FormState.Examining);
      await Task.Run(
        () =>
        {
          return BS.Redo();
        });
      this.PopFormStateFunc();
      BS.ClearSelection();
      this.MainOutputSystem.DrawAll();
    }

    /// <summary>
    /// Runs CheckAll on a worker thread under the Examining state, then redraws the board.
    /// </summary>
    private async void CompleteCheckFunc()
    {
      if(CurrentFormState != FormState.Default)
      {
        return;
      }
      this.AddFormStateFunc(FormState.Examining);
      await Task.Run(
        () =>
        {
          return BS.CheckAll();
        });
      this.PopFormStateFunc();
      BS.ClearSelection();
      this.MainOutputSystem.DrawAll();

    }

    /// <summary>
    /// Restores the board through RestoreUsingOperation under the Input state, so the status text
    /// reads as input while it runs.
    /// </summary>
    private async void UnExamineFunc()
    {
      if(CurrentFormState != FormState.Default)
      {
        return;
      }

      this.AddFormStateFunc(FormState.Input);

      await Task.Run(
        () =>
        {
          BS.RestoreUsingOperation();
        });
      this.PopFormStateFunc();
      BS.ClearSelection();
      this.MainOutputSystem.DrawAll();


    }

    #endregion

    #region "表面をきれいにする"

    /// <summary>
    /// Asks for confirmation before anything else, because the clear drops all board data; Cancel
    /// returns with no change of state.
    /// </summary>
    private async void ClearSurfaceFunc()
    {
      if(CurrentFormState != FormState.Default)
      {
        return;
      }
      if(MessageBox.Show("この処理により盤面の全てのデータが失われます。", "確認", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
      {
        return;
      }

      this.AddFormStateFunc(FormState.Input);

      await Task.Run(
        () =>
        {
          // The selection is cleared inside the task before ClearAll and once more on the UI
          // thread after the task.
          BS.ClearSelection();
          BS.ClearAll();
        });
      this.PopFormStateFunc();
      BS.ClearSelection();
      this.MainOutputSystem.DrawAll();

    }

    #endregion

    #region "数字入力"

    /// <summary>
    /// Public, so other controls can send a digit here. Unlike the other commands it leaves the
    /// selection in place, so the next number goes to the same cell.
    /// </summary>
    public async void InputOutsideFunc(int n)
    {
      if(CurrentFormState != FormState.Default)
      {
        return;
      }

      this.AddFormStateFunc(FormState.Input);

      await Task.Run(
        () =>
        {
          BS.InputOutSide(n);
        });
      this.PopFormStateFunc();

      this.MainOutputSystem.DrawAll();

    }

    #endregion

    #region "問題，解答の作成"

    /// <summary>
    /// Runs under the Creating state; meanwhile MainTimer_Tick keeps both create buttons disabled
    /// because the state is not Default.
    /// </summary>
    private async void CreateAnswerFunc()
    {
      if(CurrentFormState != FormState.Default)
      {
        return;
      }

      this.AddFormStateFunc(FormState.Creating);

      await Task.Run(
        () =>
        {
          BS.CreateAnswer();
        });

      this.PopFormStateFunc();
      BS.ClearSelection();
      this.MainOutputSystem.DrawAll();

    }

    /// <summary>
    /// Builds a question on a worker thread under the Creating state, then clears the selection and
    /// redraws.
    /// </summary>
    private async void CreateQuestionFunc()
    {
      if(CurrentFormState != FormState.Default)
      {
        return;
      }

      this.AddFormStateFunc(FormState.Creating);

      await Task.Run(
        () =>
        {
          BS.CreateQuestion();
        });

      this.PopFormStateFunc();
      BS.ClearSelection();
      this.MainOutputSystem.DrawAll();

    }

    /// <summary>
    /// Created once in the constructor with this window as owner and shown modally from the
    /// batch-creation menu.
    /// </summary>
    private ManyQuestions ManyQuestionsWindow;

    #endregion

    #region "XMLファイルの入出力"

    /// <summary>
    /// 盤面情報をファイルに保存します。
    /// </summary>
    /// <param name="sFileName"></param>
    private async void SaveFileFunc(string sFileName)
    {
      if(CurrentFormState != FormState.Default)
      {
        return;
      }
      // Only IOException and UnauthorizedAccessException are caught and shown; after either of
      // them the pop and redraw still run.
      this.AddFormStateFunc(FormState.Processing);
      try
      {
        await Task.Run(
          () =>
          {
            XMLProcessor.Save(BS, sFileName);
          });
      }
      catch(Exception ex) when(ex is IOException || ex is UnauthorizedAccessException)
      {
        MessageBox.Show("ファイルの書き込みに失敗しました。\n" + ex.Message, "エラー");
      }
      this.PopFormStateFunc();
      BS.ClearSelection();
      this.MainOutputSystem.DrawAll();
    }

    /// <summary>
    /// 盤面情報をファイルから読み込みます。
    /// </summary>
    private async void LoadFileFunc(string sFileName)
    {
      // Loads a board file in Default only. On a worker thread it reads the file, installs a new
      // board when the shape differs, sets the question and, when the question is accepted,
      // examines it.
      if(CurrentFormState != FormState.Default)
      {
        return;
      }
      this.AddFormStateFunc(FormState.Processing);
      try
      {
        await Task.Run(
          () =>
          {
            //ロード
            XMLSaveClass XSC = XMLProcessor.Load(sFileName);

            //盤面形状が異なっていた場合に盤面を切り替える
            if(!SurfaceSettingData.IsSame(BS.SSD, XSC.SSD))
            {
              //盤面の切り替えはコントロールを操作するため，UIスレッドで行う
              this.Invoke((Action)(() =>
              {
                // Invoke blocks the worker until the UI thread has installed the new board, so the
                // BS reads below already use the new board.
                BigSurface NewBS = XSC.GetBS(this);
                SetNewBS(NewBS);
              }));
              // CurrentSSD is updated after the swap so that later shape checks and the settings
              // form use the loaded shape.
              CurrentSSD = XSC.SSD;
            }
              //問題をセットする
            if(BS.SetQuestionArray(XSC.GetQuestion(BS.SurfaceSize)) == InputResult.Success)
            {
              // Examine runs only when the question array was accepted by the board.
              BS.Examine(false, true);
            }
          });
      }
      catch(Exception ex) when(ex is InvalidOperationException || ex is IOException || ex is UnauthorizedAccessException)
      {
        //盤面ファイルとして読めないファイル
        MessageBox.Show("ファイルの読み込みに失敗しました。\n" + ex.Message, "エラー");
      }
      // Runs after success and after any of the caught exceptions, so the Processing state is
      // always removed.
      this.PopFormStateFunc();
      BS.ClearSelection();
      this.MainOutputSystem.DrawAll();
    }

    #endregion

    #region "文字読み込みから"
    /// <summary>
    /// Public entry that takes a question array: it sets the question, examines when the array is
    /// accepted, and then redraws under the Examining state.
    /// </summary>
    public async void SetQuestion(int[,] arrQuestion)
    {
      if(CurrentFormState != FormState.Default)
      {
        return;
      }

      this.AddFormStateFunc(FormState.Examining);

      await Task.Run(
        () =>
        {
          if(BS.SetQuestionArray(arrQuestion) == InputResult.Success)
          {
            BS.Examine(false, true);
          }
        });
      this.PopFormStateFunc();
      BS.ClearSelection();
      this.MainOutputSystem.DrawAll();
    }
    #endregion

    #endregion

    #region "問題のHTML形式での書き出し"
    /// <summary>
    /// Writes the question, the answer, both, or a JavaScript page to the chosen file on the UI
    /// thread, without a state check. In every case the stylesheet from the design window is
    /// written to the same folder.
    /// </summary>
    private void SaveHTML(bool bOutputQuestion, bool bOutputAnswer, bool bJavaScript)
    {
      SaveFileDialog SFD = new SaveFileDialog();
      SFD.Filter = "HTMLファイル|*.htm";
      if(SFD.ShowDialog() == DialogResult.OK)
      {
        if(!bJavaScript)
        {
          // The 0 passed here is the same first argument that CreateScript gets below.
          this.BS.CreateHTML(0, bOutputQuestion, bOutputAnswer, SFD.FileName);
        }
        else
        {
          this.BS.CreateScript(SFD.FileName, 0);
        }
        this.HtmlDesignWindow.CreateCss(System.IO.Path.GetDirectoryName(SFD.FileName));
      }
    }
    #endregion

    #region "ドラッグ＆ドロップ"

    /// <summary>
    /// ドラッグ＆ドロップが行われようとしている時に使用します。
    /// </summary>
    private void DefaultWindow_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
    {
      //ドロップされたデータがFileDrop形式か調べる
      if(e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
      {
        //ドロップされたすべてのファイル名を取得する
        string[] fileName = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
        // When any dropped path is not an existing file, such as a folder, the handler returns
        // with Effect unchanged and the drop is refused. Copy is shown only when every path is a
        // file.
        foreach(string curt in fileName)
        {
          //ファイルでない場合は終了
          if(!File.Exists(curt))
          {
            return;
          }
        }

        //ファイルの場合，Copyを表示
        e.Effect = System.Windows.Forms.DragDropEffects.Copy;
      }
      return;
    }

    /// <summary>
    ///ドラッグ＆ドロップが行われたときに使用します。
    /// </summary>
    private void DefaultWindow_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
    {
      //ドロップされたすべてのファイル名を取得する
      string[] arrFileName = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);

      #region "ファイル読み込み"
      // Only the first dropped file is loaded, and it is read as a board XML file; LoadFileFunc
      // ignores the drop unless the state is Default.
      LoadFileFunc(arrFileName[0]);
      #endregion
    }
    #endregion
  }
}
