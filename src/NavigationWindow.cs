/*
 * Runs the step-by-step solving navigation in its own window, coordinating the main window DW with
 * the board logic BS. Constructing the window adds the Navigation form state, and loading it calls
 * ShowNext. ShowNext adds an Examining state and asks BS, on a worker task, for the next step
 * until CurrentND is set or a final result comes back; it then stores that result and pops
 * Examining. ShowSearchResult reads the stored result and either shows the step or, on NotChanged,
 * ends navigation or offers the technique settings. EndNavigationProcess redraws the board, clears
 * the temporary image, pops the state and clears the navigation data in BS.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

using NumberPlaceMakerForm.Surface;
using NumberPlaceMakerForm.Surface.Navigation;

namespace NumberPlaceMakerForm
{
    //the interface of navigation
    public partial class NavigationWindow : Form ,INavigationElement
    {
        DefaultWindow DW;
        BigSurface BS;

        //current navigation data
        public NavigationData CurrentND { get; set; }

        //whether or not need more time to examine what will be the next navigation
        public bool bRecalculate { get; set; }

        //the result of calculation as to search the next navigation
        InputResult SearchNextNavigationResult = InputResult.NotChanged;

        public NavigationWindow(DefaultWindow DW, BigSurface BS)
        {
            this.DW = DW;
            // ShowNext refuses to run unless this Navigation state is current, and
            // EndNavigationProcess pops it again.
            this.DW.AddFormStateFunc(FormState.Navigation);
            this.BS = BS;

            InitializeComponent();

            //event setting
            //"next"button
            this.BuNaviNext.Click += (sender, e) => { this.DW.NavigationNext(); };
            //"quit"button
            this.BuNaviQuit.Click += (sender, e) => { this.EndNavigationProcess(); };
            //"set technique"button
            this.BuTechSet.Click += (sender, e) => { this.DW.ShowESW(); };
            //"show detail"button
            this.ShowDetailButton.Click += (sender, e) => { this.ShowMoreExplanation(); };
            //"output bitmap"button
            this.BuBitmap.Click += (sender, e) => { this.DW.SaveImage(); };

            //datas
            this.CurrentND = null;
            this.bRecalculate = false;
            // Because the checkbox starts unchecked, a saved value of true raises CheckedChanged,
            // which writes that same value back to DW.ESW.
            this.bShowDetailInNavigation = DW.ESW.bShowDetailInNavigation;

            //show alert button
            this.BuShowInDialog.Click += (sender, e) => { this.DW.ShowAlert(this.NaviContent.Text, this.NaviTechName.Text); };
        }

        //show the CurrentND
        private void ShowCurrentNavigation()
        {
            //If not create the bitmap, bitmap is created
            if( this.CurrentND.BigBitmap == null )
            {
                // The bitmap is drawn only the first time a step is shown and is reused from
                // CurrentND.BigBitmap after that.
                this.DW.GetOutputSystem().DrawNavigation(this.CurrentND);                
            }
            this.DW.GetOutputSystem().SetTempImage(this.CurrentND.BigBitmap);
            //set the title and content
            this.NaviTechName.Text = this.CurrentND.sTitle;
            this.NaviContent.Text = this.CurrentND.sContent;
        }

        //calculate the next navigation before asking to Large surface next
        public async void ShowNext()
        {
            if( this.DW.CurrentFormState != FormState.Navigation )
            {
                return;
            }
            // The labels are emptied so that no old step text shows while the search runs.
            this.NaviTechName.Text = "";
            this.NaviContent.Text = "";
            this.SearchNextNavigationResult = InputResult.NotChanged;
            this.DW.AddFormStateFunc(FormState.Examining);
            // NavigationShowNext2 runs off the UI thread. A Success that leaves CurrentND null, or
            // any result the switch does not list, loops and asks again.
            do
            {
                //before large surface shows the alert
                InputResult result = await Task.Run(() => { return this.BS.NavigationShowNext2(this); });
                switch (result)
                {
                    case InputResult.Success:
                        if( this.CurrentND != null)
                        {
                            // Each exit pops the Examining state added above before returning.
                            this.SearchNextNavigationResult = InputResult.Success;
                            this.DW.PopFormStateFunc();
                            return;
                        }
                        break;
                    case InputResult.Error:
                        this.SearchNextNavigationResult = InputResult.Error;
                        this.DW.PopFormStateFunc();
                        return;
                    case InputResult.NotChanged:
                        this.SearchNextNavigationResult = InputResult.NotChanged;
                        this.DW.PopFormStateFunc();
                        return;
                }
            } while (this.CurrentND == null);
            // This line is reached only when a result the switch does not list came back with
            // CurrentND set, and that case is recorded as NotChanged.
            this.SearchNextNavigationResult = InputResult.NotChanged;
            //change surface state to Default
            this.DW.PopFormStateFunc();
        }

        public void ShowSearchResult()
        {
            // An Error result matches no case, so nothing is shown for it.
            switch (this.SearchNextNavigationResult)
            {
                case InputResult.Success:
                    this.ShowCurrentNavigation();
                    break;
                case InputResult.NotChanged:
                    this.DW.GetOutputSystem().DrawAll();
                    this.DW.GetOutputSystem().ClearTempImage();
                    // If BS reports the puzzle solved, a notice is shown and navigation ends.
                    // Otherwise the user chooses between ending navigation and opening the
                    // technique settings.
                    if (this.BS.bSolved)
                    {
                        MessageBox.Show("ナンプレの解が得られました。\nナビゲーションを終了します。", "通知");
                        this.EndNavigationProcess();
                        break;
                    }
                    if (MessageBox.Show("現在の解法で解析できるのはここまでです。解法を変更しますか？", "確認", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        this.EndNavigationProcess();
                        break;
                    }
                    this.DW.ShowESW();
                    break;
            }
        }

        //change the setting when show navigation detail
        void ShowMoreExplanation() 
        {
            // The step is redisplayed only when BS reports that the detailed version was produced.
            if (this.BS.NavigationShowDetail2(this) == InputResult.Success)
            {
                this.ShowCurrentNavigation();
            }
        }

        //window fuctions
        //1 End navigation window.
        public void EndNavigationProcess()
        {
            this.DW.GetOutputSystem().DrawAll();
            this.DW.GetOutputSystem().ClearTempImage();
            this.DW.PopFormStateFunc();
            this.BS.ClearNDS();
        }

        /// <summary>
        /// This is backed directly by the checkbox, and CheckedChanged copies each change into
        /// DW.ESW.
        /// </summary>
        public bool bShowDetailInNavigation
        {
            get { return this.ShowDetailCheckBox.Checked; }
            set { this.ShowDetailCheckBox.Checked = value; }
        }
        private void ShowDetailCheckBox_CheckedChanged(object sender, EventArgs e) 
        {
            DW.ESW.bShowDetailInNavigation = this.ShowDetailCheckBox.Checked;
        }

        //show first 
        private void NavigationWindow_Load(object sender, EventArgs e)
        {
            // The first step is searched for as soon as the window loads.
            this.ShowNext();
        }
    }
}
