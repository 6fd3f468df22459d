/*
 * Specializes the group for locked candidates: both button lists hold ButtonElement, and both take
 * part in backups. It also collects ALS objects from every button. It builds a three-page
 * navigation explanation, with the naked and hidden entry points sharing TurpleExplanation. The
 * two entry points differ only in which list is drawn as the blue group searched for the number
 * and which as the green group whose other cells lose it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NumberPlaceMakerForm.Surface.ALSSystem;
using NumberPlaceMakerForm.Surface.Navigation;
using NumberPlaceMakerForm.Tools;

namespace NumberPlaceMakerForm.Surface
{
    /// <summary>
    /// ロックされた候補用の機能を持つGroup
    /// </summary>
    public class LockedCandidateGroup : GroupBase<ButtonElement,ButtonElement>
    {

        /// <summary>
        /// Both backup flags are true, so snapshots and clears always reach the buttons of both
        /// lists.
        /// </summary>
        public LockedCandidateGroup(BigSurface BS, SmallSurface SS, List<ButtonElement> ButtonListA, List<ButtonElement> ButtonListB)
            : base(BS, SS, ButtonListA, ButtonListB, true,true)
        {
        }

        #region StatusDisplay methods

        /// <summary>
        /// グループ化されたALSリストを取得する
        /// </summary>
        public List<ALSClass> GetGroupedALSList(bool bNavigation)
        {
            // Asks every button, list A first and then list B, for an ALS and keeps only the
            // non-null results.
            var ALSList = new List<ALSClass>();
            foreach (ButtonElement Button in ButtonListA)
            {
                ALSClass ALS = Button.CreateALS(bNavigation);
                if (ALS != null)
                {
                    ALSList.Add(ALS);
                }
            }
            foreach (ButtonElement Button in ButtonListB)
            {
                ALSClass ALS = Button.CreateALS(bNavigation);
                if (ALS != null)
                {
                    ALSList.Add(ALS);
                }

            }
            return ALSList;
        }

        #endregion
        #region Turples methods

        /// <summary>
        /// 立ったマスを除外できる数字の候補に対して、余剰数字の候補の解説を追加する
        /// </summary>
        public override void CreateNakedTurpleExplanation(int nNumberOfButtons, IEnumerable<ButtonElement> ButtonListA, IEnumerable<ButtonElement> ButtonListB, IEnumerable<PossibilityBase> TruePOList, IEnumerable<PossibilityBase> DisablePOList, NavigationDataSet NDS)
        {

            TurpleExplanation(nNumberOfButtons, ButtonListA, ButtonListB, TruePOList, DisablePOList, NDS);
        }

        /// <summary>
        /// 隠れた数字の候補の解説を追加する
        /// </summary>
        public override void CreateHiddenTurpleExplanation(int nNumberOfButtons, IEnumerable<ButtonElement> ButtonListA, IEnumerable<ButtonElement> ButtonListB, IEnumerable<PossibilityBase> TruePOList, IEnumerable<PossibilityBase> DisablePOList, NavigationDataSet NDS)
        {     

            // The lists are swapped, so in a hidden explanation list B is drawn as the blue group
            // and list A as the green one.
            TurpleExplanation(nNumberOfButtons, ButtonListB,ButtonListA,TruePOList,DisablePOList,NDS); 
        }

        /// <summary>
        /// 全共通の解説文を用意する
        /// </summary>
        private void TurpleExplanation(int nNumberOfButtons, IEnumerable<ButtonElement> ButtonListA, IEnumerable<ButtonElement> ButtonListB, IEnumerable<PossibilityBase> TruePOList, IEnumerable<PossibilityBase> DisablePOList, NavigationDataSet NDS)
        {

            // Without true possibilities there is no number to explain, so no page is added.
            if (TruePOList.Count() == 0)
                return;


            // The number comes from the first true possibility only; later entries are not read
            // for it.
            int nNumber = TruePOList.ElementAt(0).nNumber;

            string sTitleA = "LockedCandidate";

            // Collects each distinct cell where any true possibility is still possible; the
            // HashSet drops cells reached twice, and the sorted text of these cells appears on
            // every page.
            var HS = new HashSet<ButtonEx>(from PB in TruePOList from PO in PB.ReadOnlyPossibilityList where PO.bPossible select (PO ).Button);

            string sButtonList = "[" + (from Button in HS orderby Button select Button ).ListToString() + "]";


            {
                // First page, with nFlag 4: the first list is drawn in light blue, the candidate
                // cells in orange and the true possibilities in yellow.
                var ND = new NavigationData();
                ND.sTitle = sTitleA + "(詳細解説1/2)";
                ND.sContent = "薄青で表示したグループにおいて、数字" + nNumber.ToString() + "の入るマスを探します。\nこの数字が入るのは、" + sButtonList + "(橙で表示)のみです。";
                ND.nFlag = 4;

                foreach (ButtonElement Button in ButtonListA)
                {
                    ND.AddButtonColor(Button, ColorSelector.SubColor_Blue);
                }
                // The clear comes after the group colouring and before the orange one, so orange
                // is the last colour set on the candidate cells.
                ND.ClearButtonColor(HS);
                ND.AddButtonColor(HS, ColorSelector.SubColor_Orange);

                ND.AddPossibilityColor(TruePOList, ColorSelector.ExplanationPossibilityColorYellow);

                NDS.AddND(ND);

            }
            {
                // Second page, also with nFlag 4, shows the same candidate cells against the
                // second list in light green.
                var ND = new NavigationData();
                ND.sTitle = sTitleA + "(詳細解説2/2)";
                ND.sContent = "次に" + sButtonList + "(薄緑で表示)に注目します。\n橙で表示したマスは全て薄緑で表示したグループに含まれています。\n";
                ND.nFlag = 4;

                foreach (ButtonElement Button in ButtonListB)
                {
                    ND.AddButtonColor(Button, ColorSelector.SubColor_Green);
                }

                ND.ClearButtonColor(HS);
                ND.AddButtonColor(HS, ColorSelector.SubColor_Orange);
                ND.AddPossibilityColor(TruePOList, ColorSelector.ExplanationPossibilityColorYellow);

                NDS.AddND(ND);

            }

            {
                // The final summary page is the only one with nFlag 0; it draws both groups, the
                // candidate cells, and the cells of DisablePOList in dark green with their
                // possibilities in the deny colour.
                var ND = new NavigationData();
                ND.sTitle = sTitleA;
                ND.sContent = "薄青で表示したグループにおいて、数字" + nNumber.ToString() + "の入るマスは" + sButtonList + "(橙で表示)のみです。\nこれらのマスは全て薄緑で表示したグループに含まれています。\nこのとき、薄緑のマスのうち、薄青のグループに共有されていないマス(橙以外)には" + nNumber.ToString() + "が入りません。\nこの処理によって影響を受けるマスが濃緑で示されています。";
                ND.nFlag = 0;

                foreach (ButtonElement Button in ButtonListA)
                {
                    ND.AddButtonColor(Button, ColorSelector.SubColor_Blue);
                }
                foreach (ButtonElement Button in ButtonListB)
                {
                    ND.AddButtonColor(Button, ColorSelector.SubColor_Green);
                }
                ND.ClearButtonColor(HS);
                ND.AddButtonColor(HS, ColorSelector.SubColor_Orange);

                // The disabled cells are cleared and then set after both group colours, so dark
                // green is applied last over blue or green.
                ND.ClearButtonColor(DisablePOList);
                ND.AddButtonColor(DisablePOList, ColorSelector.MainColor_Green);

                ND.AddPossibilityColor(TruePOList, ColorSelector.ExplanationPossibilityColorYellow);
                ND.AddPossibilityColor(DisablePOList, ColorSelector.DenyPossibilityColor);

                NDS.AddND(ND);
            }
        }
        #endregion

    }
}
