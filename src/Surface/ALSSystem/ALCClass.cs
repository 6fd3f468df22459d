/*
 * Builds an ALC within one group: a set of number candidates spread over exactly one more cell
 * than there are numbers. The constructor turns each cell into a GroupPossibility via GetDGP,
 * built from the numbers whose NumberButton includes that cell, and stores it in the inherited
 * DGPList. It then registers itself on every such possibility. The navigation method colors the
 * group and its cells, calls the shared show-version step, and writes an explanation chosen by the
 * output type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NumberPlaceMakerForm.Surface.Navigation;
using NumberPlaceMakerForm.Tools;

namespace NumberPlaceMakerForm.Surface.ALSSystem
{
    /// <summary>
    /// ALCのクラス
    /// </summary>
    public class ALCClass :ALSALCBaseSub<NumberButton, ButtonEx> , IRealALSALC
    {
        /// <summary>
        /// ALCを形成する数字で一つのグループに属す数字全
        /// </summary>
        private HashSet<NumberButton> NumberButtonList;
        /// <summary>
        /// ALCを形成するマスを含んでいるグループ
        /// </summary>
        private Group g;

        /// <summary>
        /// ALC同士の共有マス
        /// </summary>
        public HashSet<ButtonEx> ButtonList { get; protected set; }

        /// <summary>
        /// ALCを作成する
        /// </summary>
        /// <param name="SenderGroup">ALCを形成するマスを含んでいるグループ</param>
        /// <param name="NumberButtonList">ALCを形成する数字で一つのグループに属す数字全</param>
        /// <param name="ButtonList">ALC同士の共有マス</param>
        public ALCClass(Group SenderGroup, IEnumerable<NumberButton> NumberButtonList, IEnumerable<ButtonEx> ButtonList ,List<NavigationDataSet> ReasonNDSList) :base(ReasonNDSList)
        {
            // Inputs are copied into HashSets, so duplicates collapse before the count check
            // below.
            this.g = SenderGroup;
            this.NumberButtonList = new HashSet<NumberButton>();
            foreach (NumberButton NB in NumberButtonList)
            {
                this.NumberButtonList.Add(NB);
            }
            this.ButtonList = new HashSet<ButtonEx>();
            foreach (ButtonEx Button in ButtonList)
            {
                this.ButtonList.Add(Button);
            }
            // Requires cells = numbers + 1. For example, numbers {3,7} must be spread over exactly
            // 3 distinct cells, or an InvalidOperationException is thrown.
            if (this.NumberButtonList.Count() != this.ButtonList.Count - 1)
            {
                throw new InvalidOperationException("ALC作成過程で、マスの数と数字の数が一致していません。");
            }

            foreach (ButtonEx Button in this.ButtonList)
            {
                // Collects, for this cell, the numbers whose candidate cells include it. For
                // example, a cell holding 3 but not 7 yields [3].
                List<int> TemporalList = new List<int>();
                foreach (NumberButton NB in this.NumberButtonList)
                {
                    //もし、共有マスであれば
                    if (NB.IsExist(Button))
                    {
                        TemporalList.Add(NB.n);
                    }
                }
                //ボタンからグループ可能性を作り、DGPListに追加する
                this.DGPList.Add(Button.GetDGP(TemporalList));
            }

            //[DGP用メソッドを使用して、このGroupPossibilityがALCに含まれることを知らせる]
            foreach (GroupPossibility DGP in DGPList)
            {
                // Registration runs only after every possibility has been built, so each one
                // points back to a fully constructed ALC.
                DGP.SetALSALC(this);
            }

        }

        public override string ToString()
        {
            return "[ALC:(" + DGPList.ListToString() + ")]";
        }

        /// <summary>
        /// ALCの解説表示種類の時のナビゲーションを作成する
        /// </summary>
        /// <param name="ND">解説を格納するNavigationDataクラス</param>
        /// <param name="nALSALCNumber">ALC,ALS,ALSALCの個数</param>
        /// <param name="OutputType">ナビゲーションの属性</param>
        public override void CreateNavigationDataCreateVersion(NavigationData ND, int nALSALCNumber, LinkNavigationType OutputType)
        {
            // The numbers' n values, used only for the explanation text.
            List<int> NumberList = new List<int>();
            foreach (NumberButton NB in NumberButtonList)
            {
                NumberList.Add(NB.n);
            }
            // The whole group is marked yellow first; the ALC cells are then cleared and recolored
            // pink.
            ND.AddButtonColor(g, ColorSelector.LSColor_Yellow);
            ND.ClearButtonColor(ButtonList);
            ND.AddButtonColor(ButtonList, ColorSelector.LSColor_Pink);

            CreateNavigationDataShowVersion(ND, nALSALCNumber);
            //ナビゲーションの属性によって
            if (OutputType == LinkNavigationType.ALSALC)
            {
                //解説生成
                ND.sTitle = "ALC形成解説";
                // The cell count stated in the text is derived as numbers + 1, matching the
                // constructor's check.
                ND.sContent = "ピンク色・黄色で示されたグループにおいて、数字" + NumberList.ListToString() + "(" + NumberList.Count.ToString() + "個)に注目します。\n"
                    + "これらの数字に入りうる全てのマスがピンク色で示されており、そのようなマスは" + (NumberList.Count + 1).ToString() + "個です。\n"
                    + "従って、これらの可能性はALCを形成していることになります。\n"
                    + "言い換えると、ピンク色のマスが" + NumberList.ToList().ListToString() + "全てを解に持たないならば、\nこれらの数字は全てピンク色で示されたマスに必ず入ることを意味します。";
            }
            else
            {
                //解説生成
                ND.sTitle = "強いリンクの形成";
                ND.sContent = "ピンク色・黄色で示されたグループにおいて、数字" + NumberList.ListToString() + "に注目します。\n"
                    + NumberList.ListToString() + "が入りうるマスは" + ButtonList.ListToString() + "(ピンク色)です。\n"
                    + "これらのマスでは、一方に" + NumberList.ListToString() + "が入らないならば他方に" + NumberList.ListToString() + "が入る、"
                    + "という関係が成り立ちます。\n"
                    + "つまり、" + ButtonList.ListToString() + "での" + NumberList.ListToString() + "の可能性の間には強いリンクが存在します。";
            }


        }
    }
}
