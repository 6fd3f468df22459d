/*
 * Builds an ALS in one of two ways and stores its GroupPossibility objects in the inherited
 * DGPList, registering itself on each. The group form takes two lists of PossibilityObject, finds
 * a ButtonElement that sees every possibility in each list, and builds one possibility per list,
 * so DGPList holds exactly two. The direct form takes cells and numbers with one fewer cell than
 * numbers, and builds one possibility per number from the group's NumberButton. bGroupALS records
 * which form was used, and the navigation method branches on it for coloring and text.
 */
using NumberPlaceMakerForm.Surface;
using NumberPlaceMakerForm.Surface.Navigation;
using NumberPlaceMakerForm.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NumberPlaceMakerForm.Surface.ALSSystem
{
    /// <summary>
    /// ALSのクラス
    /// </summary>
    public class ALSClass : ALSALCBaseSub<ButtonEx, NumberButton>, IRealALSALC
    {
        /// <summary>
        /// ALSを含むグループ
        /// </summary>
        private Group g;
        /// <summary>
        /// このALSに属す数字が入るマスの集合
        /// </summary>
        public HashSet<ButtonEx> ButtonList { get; protected set; }
        /// <summary>
        /// このALSを作成する数字の集合
        /// </summary>
        public HashSet<int> NumberList;
        /// <summary>
        /// ２つのグループの可能性で作ったALSについてである場合はtrue。
        /// </summary>
        private bool bGroupALS = false;
        /// <summary>
        /// ALSクラスの作成
        /// </summary>
        /// <param name="IsGroupALS">グループALSについての作成か</param>
        /// <param name="TargetGroup">このALSを含むグループ。グループALSでは2つ渡ってくるが、それぞれ同じものが渡される。</param>
        /// <param name="POList1">数字の可能性1を含むリスト。グループALSでない場合は見えるボタン、数字が全て同じならALSとして判定される</param>
        /// <param name="POList2">数字の可能性2を含むリスト。グループALSでない場合の動作は未定義</param>
        public ALSClass(Group TargetGroup, IEnumerable<PossibilityObject> POList1, IEnumerable<PossibilityObject> POList2, List<NavigationDataSet> ReasonNDSList) : base(ReasonNDSList)
        {
            // Constructor for the two-list form: both lists must be non-empty, and each must have
            // at least one ButtonElement seeing all of its possibilities, or an
            // InvalidOperationException is thrown.
            g = TargetGroup;

            if (POList1.Count() == 0 || POList2.Count() == 0)
            {
                throw new InvalidOperationException("グループALSを作成しようとしましたが、可能性の存在しない命題が含まれています。");
            }
            //数字が同じかどうか(違う場合はnumberListに複数要素が入ることに注意)
            NumberList = new HashSet<int>();
            // NumberList receives only the number of the first possibility in POList1.
            NumberList.Add(POList1.ElementAt(0).nNumber);

            ButtonList = new HashSet<ButtonEx>();

            HashSet<ButtonElement> CommonButtonList1 = new HashSet<ButtonElement>();
            HashSet<ButtonElement> CommonButtonList2;
            // Seeds the shared set with the cells seen by the first possibility, then intersects
            // it with each other possibility's RealButtonList. For example, {x,y,z} and {y,z,w}
            // leave {y,z}.
            foreach (ButtonElement CommonButton in POList1.ElementAt(0).RealButtonList)
            {
                CommonButtonList1.Add(CommonButton);
            }
            foreach (PossibilityObject PO in POList1)
            {
                ButtonList.Add(PO.Button);
                // The first possibility is skipped because intersecting the set with its own list
                // changes nothing.
                if (PO.Equals(POList1.ElementAt(0)) == false)
                {
                    //共有できるボタンを特定する
                    CommonButtonList1 = CommonButtonList1.GetListOverlap(PO.RealButtonList);
                }
            }
            if (CommonButtonList1.Count == 0)
            {
                throw new InvalidOperationException("グループALSを作成しようとしましたが、与えられた可能性全てを見ることができるマスが存在しませんでした。");
            }

            //ボタンからグループ可能性を作り、DGPListに追加する
            DGPList.Add(CommonButtonList1.ElementAt(0).GetDGP(POList1));


            // Same intersection for the second list. Its cells are added to the same ButtonList,
            // so pink covers both halves.
            CommonButtonList2 = new HashSet<ButtonElement>();
            foreach (ButtonElement CommonButton in POList2.ElementAt(0).RealButtonList)
            {
                CommonButtonList2.Add(CommonButton);
            }
            foreach (PossibilityObject PO in POList2)
            {
                ButtonList.Add(PO.Button);
                if (PO.Equals(POList2.ElementAt(0)) == false)
                {
                    //共有できるボタンを特定する
                    CommonButtonList2 = CommonButtonList2.GetListOverlap(PO.RealButtonList);
                }
            }
            if (CommonButtonList2.Count == 0)
            {
                throw new InvalidOperationException("グループALSを作成しようとしましたが、与えられた可能性全てを見ることができるマスが存在しませんでした。");
            }

            //ボタンからグループ可能性を作り、DGPListに追加する
            DGPList.Add(CommonButtonList2.ElementAt(0).GetDGP(POList2));

            //[DGP用メソッドを使用して、このGroupPossibilityがALSALCに含まれることを知らせる]
            foreach (GroupPossibility DGP in DGPList)
            {
                DGP.SetALSALC(this);
            }
            // Set only once both possibilities are built and registered; a throw above leaves no
            // object.
            bGroupALS = true;
        }
        /// <summary>
        /// ALSクラスを作成する。解を直接使用して作成する場合に用いられる。
        /// </summary>
        /// <param name="SenderGroup">このALSを作成する数字で含まれるグループ</param>
        /// <param name="ButtonList">このALSが作成される数字が入りうるマス</param>
        /// <param name="NumberList">このALSを作成する数字</param>
        public ALSClass(Group SenderGroup, IEnumerable<ButtonEx> ButtonList, IEnumerable<int> NumberList, List<NavigationDataSet> ReasonNDSList) :base(ReasonNDSList)
        {
            // Direct form: inputs go into HashSets, so duplicates are removed before the size
            // check.
            g = SenderGroup;
            this.ButtonList = new HashSet<ButtonEx>();
            foreach (ButtonEx Button in ButtonList)
            {
                this.ButtonList.Add(Button);
            }
            this.NumberList = new HashSet<int>();
            foreach (int nNumber in NumberList)
            {
                this.NumberList.Add(nNumber);
            }
            // Requires cells = numbers − 1. For example, 2 distinct cells with numbers {1,4,6}
            // pass, and 2 cells with {1,4} throw.
            if (this.ButtonList.Count() != this.NumberList.Count() - 1)
            {
                throw new InvalidOperationException("ALS作成過程で、マスの数と数字の数が一致していません。");
            }

            foreach (int nNumber in this.NumberList)
            {
                // Gathers the cells in this ALS that still hold nNumber; that number's
                // NumberButton in the group turns them into one possibility.
                List<ButtonEx> TemporalList = new List<ButtonEx>();
                foreach (ButtonEx ButtonInList in this.ButtonList)
                {
                    //もし、共有マスであれば
                    if (ButtonInList.IsExist(nNumber))
                    {
                        TemporalList.Add(ButtonInList);
                    }
                }
                //ボタンからグループ可能性を作り、DGPListに追加する
                this.DGPList.Add(SenderGroup.GetNumberButton(nNumber).GetDGP(TemporalList));
            }

            //[DGP用メソッドを使用して、このGroupPossibilityがALSに含まれることを知らせる]
            foreach (GroupPossibility DGP in DGPList)
            {
                DGP.SetALSALC(this);
            }
        }

        public override string ToString()
        {
            return "[ALS:(" + DGPList.ListToString() + ")]";
        }

        /// <summary>
        /// ALSの解説表示種類の時のナビゲーションを作成する
        /// </summary>
        /// <param name="ND">解説を格納するNavigationDataクラス</param>
        /// <param name="nALSALCNumber">ALC,ALS,ALSALCの個数</param>
        /// <param name="OutputType">ナビゲーションの属性</param>
        public override void CreateNavigationDataCreateVersion(NavigationData ND, int nALSALCNumber, LinkNavigationType OutputType)
        {
            // The shared show-version step runs before any coloring or text.
            CreateNavigationDataShowVersion(ND, nALSALCNumber);
            if (bGroupALS == true)
            {
                ND.AddButtonColor(g, ColorSelector.LSColor_Yellow);
                ND.ClearButtonColor(ButtonList);
                ND.AddButtonColor(ButtonList, ColorSelector.LSColor_Pink);
                //共有しているグループのリストを設定する
                Group tempG1 = null;
                Group tempG2 = null;
                // Other groups shared by each half's cells. The ALS group itself is removed,
                // leaving the neighboring groups to color. This relies on the two-list form having
                // put exactly two entries in DGPList.
                HashSet<Group> tempGroupList1 = DGPList.ElementAt(0).POButtonList.GetOverlapGroupList();
                tempGroupList1.Remove(g);
                HashSet<Group> tempGroupList2 = DGPList.ElementAt(1).POButtonList.GetOverlapGroupList();
                tempGroupList2.Remove(g);
                // If a half's cells share no other group, no extra color is added for it and
                // tempG1 or tempG2 stays null.
                if (tempGroupList1.Count != 0)
                {
                    tempG1 = tempGroupList1.ElementAt(0);
                    ND.AddButtonColor(tempG1, ColorSelector.SubColor_Green);
                }
                if (tempGroupList2.Count != 0)
                {
                    tempG2 = tempGroupList2.ElementAt(0);
                    ND.AddButtonColor(tempG2, ColorSelector.SubColor_Blue);
                }
                //ナビゲーションの属性によって
                if (OutputType == LinkNavigationType.ALSALC)
                {
                    //解説生成
                    ND.sTitle = "ALCの形成(グルーピング)";
                    ND.sContent = "ピンク色・黄色で示されたグループにおいて、数字" + NumberList.ListToString() + "に注目します。\n"
                        + NumberList.ListToString() + "が入りうるマスは" + ButtonList.ListToString() + "(ピンク色)です。\n"
                        + "これらのマスは、全て薄青色、薄緑色で示されたグループのどちらか一方に含まれます。\n"
                        + "言い換えると、ピンク色・黄色のグループにおいて、" + NumberList.ListToString() + "が薄青色のグループとの共有マスに入らないならば、薄緑色との共有マスに"
                        + NumberList.ListToString() + "が入ります。\n"
                        + "同様に、薄緑色との共有マスに入らないのであれば薄青色との共有マスに入ります。\n"
                        + "つまり、" + DGPList.ElementAt(0).POButtonList.ListToString() + "での" + NumberList.ListToString() + "の可能性と、"
                        + DGPList.ElementAt(1).POButtonList.ListToString() + "での" + NumberList.ListToString() + "の可能性の間にはALCが存在します。";
                }
                else
                {
                    //解説生成
                    ND.sTitle = "強いリンクの形成(グルーピング)";
                    ND.sContent = "ピンク色・黄色で示されたグループにおいて、数字" + NumberList.ListToString() + "に注目します。\n"
                        + NumberList.ListToString() + "が入りうるマスは" + ButtonList.ListToString() + "(ピンク色)です。\n"
                        + "これらのマスは、全て薄青色、薄緑色で示されたグループのどちらか一方に含まれます。\n"
                        + "言い換えると、ピンク色・黄色のグループにおいて、" + NumberList.ListToString() + "が薄青色のグループとの共有マスに入らないならば、薄緑色との共有マスに"
                        + NumberList.ListToString() + "が入ります。\n"
                        + "同様に、薄緑色との共有マスに入らないのであれば薄青色との共有マスに入ります。\n"
                        + "つまり、" + DGPList.ElementAt(0).POButtonList.ListToString() + "での" + NumberList.ListToString() + "の可能性と、"
                        + DGPList.ElementAt(1).POButtonList.ListToString() + "での" + NumberList.ListToString() + "の可能性の間には強いリンクが存在します。";
                }
            }
            else
            {
                ND.AddButtonColor(ButtonList, ColorSelector.LSColor_Pink);
                //1セル上で作ったALSがALSである場合
                if (NumberList.Count != 2)
                {
                    OutputType = LinkNavigationType.ALSALC;
                }
                //ナビゲーションの属性によって
                if (OutputType == LinkNavigationType.ALSALC)
                {
                    //解説生成
                    ND.sTitle = "ALS形成解説";
                    // The cell count in the text is derived as numbers − 1, matching the direct
                    // constructor's check.
                    ND.sContent = "ピンク色で示されたマス(" + (NumberList.Count - 1).ToString() + "個)に注目します。\n"
                        + "これらのマスに入りうる全ての数字を列挙すると、" + NumberList.ToList().ListToString() + "となり、全部で" + NumberList.Count.ToString() + "個の可能性を持っていることになります。\n"
                        + "従って、これらの可能性はALSを形成していることになります。\n"
                        + "言い換えると、" + NumberList.ToList().ListToString() + "のうち1つが否定されるとき、\n残りの数字は全てピンク色で示されたマスに必ず入ることを意味します。";
                }
                else
                {
                    //解説生成
                    ND.sTitle = "強いリンクの形成";
                    // Reached only for a single cell with exactly two candidates, so the wording
                    // fixes both the count and the either-or relation.
                    ND.sContent = ButtonList.ListToString() + "(ピンク色)のマスの可能性は" + NumberList.ListToString() + "(2つ)です。\n"
                        + "これら2つの数字の間には、一方がこのマスに入らないのであれば、他方がこのマスに入る、"
                        + "という関係が成り立ちます。\n"
                        + "つまり、" + ButtonList.ListToString() + "の" + NumberList.ListToString() + "の可能性の間には強いリンクが存在します。";
                }
            }



        }
    }
}
