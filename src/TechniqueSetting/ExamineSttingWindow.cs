/*
 * Holds the three technique lists of the analysis settings dialog and runs the chosen techniques
 * against the puzzle board. The unselected list, the execution list and the checked navigation
 * list all hold the same TechBase objects. The click handlers move an object between the first two
 * lists and add or remove it in the navigation list at the same time, so the execution and
 * navigation lists keep the same order, with the basic technique at index 0 in both. SetBS must
 * hand over the board before Examine runs the techniques in list order.
 */
using System;
using System.Windows.Forms;
using NumberPlaceMakerForm.Surface;

namespace NumberPlaceMakerForm.TechniqueSetting
{
    //どの手法での処理を実行するかの設定窓
    public partial class ExamineSttingWindow : Form
    {
        /// <summary>
        /// Board that Examine analyses; it stays null until SetBS is called.
        /// </summary>
        private BigSurface BS = null; //NP配置クラス

        public ExamineSttingWindow()
        {
            InitializeComponent();

            // TechBasic gets this window so it can read BasicPriorNakedCheckBox at each execution.
            // It is added first so it sits at index 0 of both lists, which the execution-list
            // click handler and CheckExceptBasicButton_Click rely on.
            ExecuteTechList.Items.Add(new TechBasic(this));
            NavigationTechList.CheckOnClick = true;
            NavigationTechList.Items.Add(ExecuteTechList.Items[0], true);

            ExecuteTechList.Items.Add(new TechLockedCandidate1());
            NavigationTechList.CheckOnClick = true;
            NavigationTechList.Items.Add(ExecuteTechList.Items[1], true);

            // A technique moved back here is reinserted before the first entry whose nTechNumber
            // is not below its own, which keeps its place only while this list stays in ascending
            // nTechNumber order.
            NotSelectedTechList.Items.Add(new TechLockedCandidate2());
            NotSelectedTechList.Items.Add(new TechLockedCandidate3());

            NotSelectedTechList.Items.Add(new TechTurples2());
            NotSelectedTechList.Items.Add(new TechTurples3());
            NotSelectedTechList.Items.Add(new TechTurples4());

            NotSelectedTechList.Items.Add(new XWing());
            NotSelectedTechList.Items.Add(new SwordFish());
            NotSelectedTechList.Items.Add(new JerryFish());
            NotSelectedTechList.Items.Add(new Squirmbag());
            NotSelectedTechList.Items.Add(new Skyscraper());
            NotSelectedTechList.Items.Add(new TwoStringKite());
            NotSelectedTechList.Items.Add(new TurbotFish());
            NotSelectedTechList.Items.Add(new FinnedFish());

            NotSelectedTechList.Items.Add(new XYwing());
            NotSelectedTechList.Items.Add(new XYZwing());
            NotSelectedTechList.Items.Add(new WXYZwing());
            NotSelectedTechList.Items.Add(new SueDeCoq());
            NotSelectedTechList.Items.Add(new PairSearch());

            NotSelectedTechList.Items.Add(new Xchain());
            NotSelectedTechList.Items.Add(new GroupedXchain());
            NotSelectedTechList.Items.Add(new XYchain());


            NotSelectedTechList.Items.Add(new NiceLoop());
            NotSelectedTechList.Items.Add(new GroupedNiceLoop());
            
            NotSelectedTechList.Items.Add(new ALSALCChain());
            NotSelectedTechList.Items.Add(new GroupedALSALCChain());
        }

        /// <summary>
        /// 未選択の解法一覧をクリックした際の処理
        /// 選択済の解法一覧リストの末尾に移す
        /// </summary>
        private void NotSelectedTechList_SelectedIndexChanged(object sender, EventArgs e)
        {
            //何も選択していない場合は何もしない
            if (NotSelectedTechList.SelectedIndex == -1)
            {
                return;
            }
            //Removeでズレないようにしてから入れ替えなので削除処理が必ず先に必要
            if (NotSelectedTechList.Items.Count > NotSelectedTechList.SelectedIndex)
            {
                var obj = NotSelectedTechList.SelectedItem;

                // The item leaves the unselected list first and is then appended to both other
                // lists with its navigation check on; the flag is set explicitly so it matches
                // that check mark.
                NotSelectedTechList.Items.Remove(obj);

                this.ExecuteTechList.Items.Add(obj);
                this.NavigationTechList.Items.Add(obj, true);
                (obj as TechBase).bShowInNavigation = true;
            }
        }

        /// <summary>
        /// 選択済の解法一覧をクリックした際に未選択の解法一覧に移す
        /// </summary>
        private void ExecuteTechList_SelectedIndexChanged(object sender, EventArgs e)
        {
            //何も選択していない場合は何もしない
            if (ExecuteTechList.SelectedIndex == -1)
            {
                return;
            }

            //基本解法が選択された場合は何もしない
            if (ExecuteTechList.SelectedIndex == 0)
            {
                // Index 0 is the basic technique, which nothing here moves out of the execution
                // list.
                return;
            }

            //Removeでズレないようにしてから入れ替えなので削除処理が必ず先に必要
            if (ExecuteTechList.Items.Count > ExecuteTechList.SelectedIndex)
            {
                var obj = ExecuteTechList.SelectedItem;

                ExecuteTechList.Items.Remove(obj);
                NavigationTechList.Items.Remove(obj);
                
                // Finds the first unselected entry whose nTechNumber is not below the moved one.
                // With numbers 1, 10, 20 and a moved number of 11, the search stops at i = 2 and
                // the item lands between 10 and 20. If the list is empty or has no larger entry, i
                // ends at the count and the item is appended.
                int i = 0;
                //unselectedListが1つ以上の場合
                if (NotSelectedTechList.Items.Count != 0)
                {
                    //挿入位置を調べる
                    while ((NotSelectedTechList.Items[i] as TechBase).nTechNumber < (obj as TechBase).nTechNumber)
                    {
                        i++;
                        if (NotSelectedTechList.Items.Count == i)
                        {
                            //未挿入時最後に挿入する
                            break;
                        }
                    }
                }

                NotSelectedTechList.Items.Insert(i, obj);                
            }
        }

        /// <summary>
        /// ナビゲーション表示一覧をクリックした際の挙動
        /// クリックされたオブジェクトのナビゲーション表示フラグを反転させる
        /// </summary>
        private void NavigationTechList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            (NavigationTechList.Items[e.Index] as TechBase).bShowInNavigation = (e.NewValue == CheckState.Checked) ;
        }

        /// <summary>
        /// NP配置クラスの参照をコピーする
        /// </summary>
        /// <param name="BS"></param>
        public void SetBS(BigSurface BS)
        {
            // Must be called before Examine, which reads nSize from this board and passes it to
            // every technique.
            this.BS = BS;
        }

        /// <summary>
        /// 解析を行う関数
        /// 現在選択されている順序で解析を行いbS内のフラグを更新する
        /// </summary>
        /// <param name="bNavigation">ナビゲーションかどうか</param>
        /// <param name="bAlert">アラートを表示するかどうか</param>
        /// <param name="bQuestionMaking">問題作成処理から呼ばれたかどうか</param>
        /// <returns>入力が発生したか、エラー終了したか、0入力終了したか</returns>
        public InputResult Examine(bool bNavigation, bool bAlert, bool bQuestionMaking)
        {
            //ここから解析開始
            var ItemList = this.ExecuteTechList.Items;

            //問題作成処理から呼ばれた場合は基本解法のみ実行するListを作成し
            //そのListをItemListに代入する
            if (bQuestionMaking)
            {
                // For puzzle making, a throwaway ListBox supplies a collection holding only a new
                // basic technique with navigation off, so the user's lists and flags are left
                // untouched.
                ItemList = new ListBox.ObjectCollection(new ListBox());

                //基本ルールのみを作って入れる
                ItemList.Add(new TechBasic(this));

                //Nevigation表示は全て無効化しておく
                foreach (var obj in ItemList)
                {
                    (obj as TechBase).bShowInNavigation = false;
                }
            }

            //メインループ
            bool bRoopFlag = true;
            // bWorked is set on the first success and never cleared. The result is therefore
            // Success if any technique changed the board during the run, and NotChanged only when
            // the first full pass found nothing.
            bool bWorked = false;

            while (bRoopFlag)
            {
                bRoopFlag = false;
                // After a success the for loop is left and the while loop starts again from index
                // 0, so earlier techniques are always retried before later ones.
                for (int nIndex = 0; nIndex < ItemList.Count; nIndex++)
                {
                    //16x16以上の場合はoneCandidateとBasicのみ
                    if (BS.nSize > 9 && nIndex > 0)
                    {
                        // On boards larger than 9, only the entry at index 0 runs, and that entry
                        // is the basic technique in either list.
                        break;
                    }

                    // The per-technique flag only matters during navigation: with bNavigation
                    // false, the output flag passed on is always false.
                    var Technique = ItemList[nIndex] as TechBase;

                    //有効/無効設定を行う
                    bool bNavigationThisTime = Technique.bShowInNavigation & bNavigation;

                    //解析を行いステータスを調べる
                    switch (Technique.Execute(BS, bNavigation, bNavigationThisTime, bAlert))
                    {
                        //成功の場合はで確定したかをチェックして更新処理を行う
                        case InputResult.Success:
                            //ナビゲーションの場合は最初のinput中断でreturn
                            if (bNavigation && BS.bInputOccurred)
                            {
                                // In navigation mode the run stops at the first success that made
                                // BS report an input, so only one step is shown; a success without
                                // an input keeps the loop going.
                                return InputResult.Success;
                            }
                            //ナビゲーション以外は全体処理に戻す
                            else
                            {
                                bRoopFlag = true;
                                bWorked = true;
                                // This break only leaves the switch; the bRoopFlag check below
                                // then leaves the for loop.
                                break;
                            }

                        //未変更は何もしない
                        case InputResult.NotChanged:
                            break;

                        case InputResult.Error:
                            EndProcess(bQuestionMaking);
                            return InputResult.Error;
                    }
                    //このメインループで結果を調べた際は配置可能手法をリセットするためにloopを抜ける
                    if (bRoopFlag)
                    {
                        break;
                    }
                }
                //調べた際に1回も結果を得られなかった場合は抜ける
                if (!bWorked)
                {
                    EndProcess(bQuestionMaking);
                    return InputResult.NotChanged;
                }
            }
            EndProcess(bQuestionMaking);
            return InputResult.Success;
        }

        /// <summary>
        /// 解析終了時の処理
        /// </summary>
        private void EndProcess(bool bQuestionMaking)
        {
            if (bQuestionMaking)
            {
                return;
            }
        }

        /// <summary>
        /// すべての手法の追加ボタンが押された際の処理
        /// </summary>
        private void AddAll_Click(object sender, EventArgs e)
        {
            // Appends every unselected technique in its current order with navigation checked; the
            // list is cleared after the loop rather than changed while it is being enumerated.
            foreach (var obj in this.NotSelectedTechList.Items)
            {
                this.ExecuteTechList.Items.Add(obj);
                this.NavigationTechList.Items.Add(obj, true);
                (obj as TechBase).bShowInNavigation = true;
            }

            this.NotSelectedTechList.Items.Clear();
        }

        //全てナビゲーション表示するボタンにチェック
        private void CheckAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < NavigationTechList.Items.Count; i++)
            {
                // Each SetItemChecked call raises ItemCheck, so NavigationTechList_ItemCheck
                // updates the technique's flag along with the check mark.
                NavigationTechList.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Okボタンを押したら設定ウィンドウを閉じる
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //全てナビゲーション表示するボタンのチェックを外す
        private void UnCheckAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < NavigationTechList.Items.Count; i++)
            {
                NavigationTechList.SetItemChecked(i, false);
            }
        }
        
        /// <summary>
        /// 実行するプロセスのうち基本解法以外を削除する
        /// </summary>
        private void DeleteAllExceptBasic_Click(object sender, EventArgs e)
        {
            while (ExecuteTechList.Items.Count >= 2)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, and that handler moves the
                // item at index 1 back to the unselected list. The loop repeats until only the
                // basic technique at index 0 remains.
                ExecuteTechList.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// すべてのナビゲーションをチェック状態にするが
        /// 基本解法に関してはナビゲーション表示を行わない
        /// </summary>
        private void CheckExceptBasicButton_Click(object sender, EventArgs e)
        {
            this.CheckAll_Click(sender, e);
            // Index 0 of the navigation list is the basic technique, so after checking everything
            // only that one is unchecked.
            this.NavigationTechList.SetItemChecked(0, false);
        }

        /// <summary>
        /// 詳細表示の有無を切り替える
        /// </summary>
        public bool bShowDetailInNavigation
        {
            get
            {
                return ShowDetailCheckBox.Checked;
            }
            set
            {
                ShowDetailCheckBox.Checked = value;
            }
        }
    }
}
