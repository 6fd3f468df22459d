/*
 * Builds step-by-step navigation explanations for fish techniques (X-Wing to Squirmbag, and finned
 * fish) on column and row groups of a number-place grid. It also runs the finned fish search over
 * the group's locked sets. The naked and hidden forms share one builder and differ only in which
 * button list is treated as the primary lines. Each builder appends NavigationData steps to the
 * given NavigationDataSet in display order. Each step pairs a Japanese text with colours for cells
 * and candidate possibilities, and later steps reuse the common cell list built at the start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NumberPlaceMakerForm.Tools;

namespace NumberPlaceMakerForm.Surface
{
    /// <summary>
    /// 列・行の存在するクラス
    /// </summary>
    public class ColRowGroup : GroupBase<NumberButton, NumberButton>
    {
        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="SS">Surface</param>
        /// <param name="BLA">ボタンリスト</param>
        public ColRowGroup(SmallSurface SS, List<NumberButton> BLA, List<NumberButton> BLB)
            : base(SS.BS, SS, BLA, BLB, false, false)
        {
        }

        /// <summary>
        /// In the naked form, ButtonListA holds the primary lines searched for the number and
        /// ButtonListB holds the cross lines that lose it; the shared builder gets them in that
        /// order.
        /// </summary>
        public override void CreateNakedTurpleExplanation(int nNumberOfButtons,
                                                          IEnumerable<NumberButton> ButtonListA, IEnumerable<NumberButton> ButtonListB,
                                                          IEnumerable<PossibilityBase> TruePOList, IEnumerable<PossibilityBase> DisablePOList,
                                                          Navigation.NavigationDataSet NDS)
        {
            TurpleExplanation(nNumberOfButtons, ButtonListA, ButtonListB, TruePOList, DisablePOList, NDS);
        }
        public override void CreateHiddenTurpleExplanation(int nNumberOfButtons,
                                                           IEnumerable<NumberButton> ButtonListA, IEnumerable<NumberButton> ButtonListB,
                                                           IEnumerable<PossibilityBase> TruePOList, IEnumerable<PossibilityBase> DisablePOList,
                                                           Navigation.NavigationDataSet NDS)
        {
            // The lists are passed swapped, so in the hidden form ButtonListB becomes the primary
            // (light blue) set and ButtonListA the cross (light green) set in both text and
            // colours.
            TurpleExplanation(nNumberOfButtons, ButtonListB, ButtonListA, TruePOList, DisablePOList, NDS);
        }

        /// <summary>
        /// Appends three steps to NDS: the primary lines with the cells holding the number, then
        /// the cross lines containing those cells, then a summary that marks the eliminations. The
        /// number named in the text comes from the first true possibility only, so every entry of
        /// TruePOList is expected to carry that same number.
        /// </summary>
        private void TurpleExplanation(int nNumberOfButtons,
                                       IEnumerable<NumberButton> ButtonListA, IEnumerable<NumberButton> ButtonListB,
                                       IEnumerable<PossibilityBase> TruePOList, IEnumerable<PossibilityBase> DisablePOList,
                                       Navigation.NavigationDataSet NDS)
        {
            // With no true possibility there is no number to name, so NDS is left untouched.
            if (TruePOList.Count() == 0) return;
            int nNumber = TruePOList.ElementAt(0).nNumber;
            string sTitle = "";

            string sListA = "[" + ButtonListA.ListToString() + "]";
            string sListB = "[" + ButtonListB.ListToString() + "]";

            // A set, so each cell appears once in the orange list even when several true
            // possibilities belong to the same cell.
            HashSet<ButtonEx> CommonButtonList = new HashSet<ButtonEx>();
            foreach (PossibilityBase po in TruePOList)
            {
                CommonButtonList.Add(po.Button);
            }
            // Only the common cells are sorted; the two line lists above are shown in enumeration
            // order.
            string sCommonButtonList = "[" + CommonButtonList.OrderBy(n => n).ListToString() + "]";

            // The title follows the line count; for example, 3 gives "Sword Fish". Any count
            // outside 2 to 5 leaves the title empty, so the step titles consist of the detail
            // suffix alone.
            switch (nNumberOfButtons)
            {
            case 2: sTitle = "X-Wing"; break;
            case 3: sTitle = "Sword Fish"; break;
            case 4: sTitle = "Jerry Fish"; break;
            case 5: sTitle = "Squirmbag"; break;
            }

            Navigation.NavigationData ND = new Navigation.NavigationData();
            ND.sTitle = sTitle + "(詳細解説1/2)";
            ND.sContent = sListA + "(薄青で表示)において、数字" + nNumber.ToString() + "の入るマスを探します。\n"
                        + "この数字が入るのは、" + sCommonButtonList + "(橙で表示)のみです。";
            // The two detail steps use flag 4, and the summary step uses 0.
            ND.nFlag = 4;
            foreach (NumberButton button in ButtonListA)
            {
                ND.AddButtonColor(button, ColorSelector.SubColor_Blue);
            }
            // The common cells were just coloured blue by the loop above; they are cleared first
            // and then given orange, so they are set apart from the rest of the primary lines.
            ND.ClearButtonColor(CommonButtonList);
            ND.AddButtonColor(CommonButtonList, ColorSelector.SubColor_Orange);
            ND.AddPossibilityColor(TruePOList, ColorSelector.ExplanationPossibilityColorYellow);
            NDS.AddND(ND);

            // The second step shows only the cross lines in green, with the same orange cells and
            // yellow possibilities as the first step.
            ND = new Navigation.NavigationData();
            ND.sTitle = sTitle + "(詳細解説2/2)";
            ND.sContent = "次に" + sListB + "(薄緑で表示)に注目します。\n"
                        + "橙で表示したマスは全て" + sListB + "(薄緑で表示)に含まれています。\n";
            ND.nFlag = 4;
            foreach (NumberButton button in ButtonListB)
            {
                ND.AddButtonColor(button, ColorSelector.SubColor_Green);
            }
            ND.ClearButtonColor(CommonButtonList);
            ND.AddButtonColor(CommonButtonList, ColorSelector.SubColor_Orange);
            ND.AddPossibilityColor(TruePOList, ColorSelector.ExplanationPossibilityColorYellow);
            NDS.AddND(ND);

            // The summary shows both line sets at once, so the explanation can point at the
            // cross-line cells outside the orange ones.
            ND = new Navigation.NavigationData();
            ND.sTitle = sTitle;
            ND.sContent = sListA + "(薄青で表示)において、数字" + nNumber.ToString() + "の入るマスは" + sCommonButtonList + "(橙で表示)のみです。\n"
                        + "これらのマスは全て" + sListB + "(薄緑で表示)に含まれています。\n"
                        + "このとき、" + sListB + "(薄緑)のマスのうち、" + sListA + "(薄青)に共有されていないマス(橙以外)には" + nNumber.ToString() + "が入りません。\n"
                        + "この処理によって影響を受けるマスが濃緑で示されています。";
            ND.nFlag = 0;
            foreach (NumberButton button in ButtonListA)
            {
                ND.AddButtonColor(button, ColorSelector.SubColor_Blue);
            }
            foreach (NumberButton button in ButtonListB)
            {
                ND.AddButtonColor(button, ColorSelector.SubColor_Green);
            }
            ND.ClearButtonColor(CommonButtonList);
            ND.AddButtonColor(CommonButtonList, ColorSelector.SubColor_Orange);
            // The eliminated possibilities drive both the cell colour (cleared, then dark green)
            // and, after the yellow true possibilities, the deny colour on the possibilities
            // themselves.
            ND.ClearButtonColor(DisablePOList);
            ND.AddButtonColor(DisablePOList, ColorSelector.MainColor_Green);
            ND.AddPossibilityColor(TruePOList, ColorSelector.ExplanationPossibilityColorYellow);
            ND.AddPossibilityColor(DisablePOList, ColorSelector.DenyPossibilityColor);
            NDS.AddND(ND);
        }

        /// <summary>
        /// フィンを持つフィッシュテクニックを実行する
        /// </summary>
        /// <param name="nNumberOfButtons">繰り返す回数</param>
        /// <param name="bNavigation">ステップ型にするかどうか</param>
        /// <param name="bOutput">処理の結果を出力するかどうか</param>
        /// <param name="bAlert">動作を通知するかどうか</param>
        public InputResult FinnedFish(int nNumberOfButtons, bool bNavigation, bool bOutput, bool bAlert)
        {
            // Each locked set is tried first in the naked form and then in the hidden form. The
            // first attempt that changes anything ends the search, so at most one finned fish is
            // applied per call.
            foreach (LockedSetBase<NumberButton, NumberButton> LS in LSList)
            {
                InputResult IR = LS.FinnedFishTech(nNumberOfButtons, TurplesType.Naked, bNavigation, bOutput, bAlert);
                if (IR != InputResult.NotChanged)
                {
                    // Any changing result other than Error is reported to the caller as Success.
                    if (IR == InputResult.Error) return InputResult.Error;
                    return InputResult.Success;
                }
                IR = LS.FinnedFishTech(nNumberOfButtons, TurplesType.Hidden, bNavigation, bOutput, bAlert);
                if (IR != InputResult.NotChanged)
                {
                    if (IR == InputResult.Error) return InputResult.Error;
                    return InputResult.Success;
                }
            }
            // Reached only when every locked set returned NotChanged for both forms, which
            // includes the case of an empty LSList.
            return InputResult.NotChanged;
        }


        /// <summary>
        /// フィンを持つフィッシュの解説を作成する。
        /// </summary>
        /// <param name="nNumberOfButtons">ボタンの数</param>
        /// <param name="ButtonListA">主列・行</param>
        /// <param name="ButtonListB">副列・行</param>
        /// <param name="TruePOList">解答に入る数字オブジェクトのリスト</param>
        /// <param name="DisablePOList">削除できる数字オブジェクトのリスト</param>
        /// <param name="TT">列か行か</param>
        /// <param name="NDS">ナビゲーションのデータ</param>
        public override void CreateFinnedFishExplanation(int nNumberOfButtons,
                                                         IEnumerable<ButtonElement> ButtonListA, IEnumerable<ButtonElement> ButtonListB,
                                                         IEnumerable<PossibilityObject> TruePOList, IEnumerable<PossibilityObject> DisablePOList, TurplesType TT,
                                                         Navigation.NavigationDataSet NDS)
        {
            // There is no empty check here: ElementAt(0) throws on an empty TruePOList, so callers
            // must supply at least one true possibility.
            int nNumber = TruePOList.ElementAt(0).nNumber;
            string sTitle = "Finned Fish";

            // Unlike the plain fish text, both line lists are sorted before they are shown.
            string sListA = "[" + ButtonListA.OrderBy(n => n).ListToString() + "]";
            string sListB = "[" + ButtonListB.OrderBy(n => n).ListToString() + "]";

            HashSet<ButtonEx> CommonButtonList = new HashSet<ButtonEx>();
            foreach (PossibilityBase po in TruePOList)
            {
                CommonButtonList.Add(po.Button);
            }
            string sCommonButtonList = "[" + CommonButtonList.OrderBy(n => n).ListToString() + "]";

            // In the naked form the primary lines are named 列 (columns) and the cross lines 行
            // (rows); the hidden form swaps the two words.
            string sNaked = TT == TurplesType.Naked ? "列" : "行";
            string sHidden = TT == TurplesType.Naked ? "行" : "列";

            // Distinct cells holding eliminated possibilities, kept in first-seen order and sorted
            // only when step 4 displays them.
            List<ButtonEx> FinButtonList = new List<ButtonEx>();
            foreach (PossibilityObject po in DisablePOList)
            {
                if (FinButtonList.Contains(po.Button) == false)
                {
                    FinButtonList.Add(po.Button);
                }
            }
            // lstFinLocation only records which coordinates have already been handled, and its
            // values are never displayed. lstBeCountered collects the cells that step 4 colours
            // red.
            List<int> lstFinLocation = new List<int>();
            List<ButtonElement> lstBeCountered = new List<ButtonElement>();
            if(TT == TurplesType.Naked)
            {
                foreach (PossibilityObject po1 in TruePOList)
                {
                    foreach (PossibilityObject po2 in DisablePOList)
                    {
                        // A true possibility counts when its LookAtPOList contains an eliminated
                        // possibility. Example: two such true possibilities at Y=3 — the first
                        // adds 4 to lstFinLocation and scans, and the second finds 4 already
                        // present and is skipped.
                        if (po1.LookAtPOList.Contains(po2))
                        {
                            if (!lstFinLocation.Contains(po1.Button.pAbsoluteLocation.Y + 1))
                            {
                                lstFinLocation.Add(po1.Button.pAbsoluteLocation.Y + 1);
                                // this.ButtonListB is the group's own member, not the parameter of
                                // the same name. The scan therefore covers the group's cells
                                // rather than the lines passed in.
                                foreach (ButtonElement button in this.ButtonListB)
                                {
                                    if (button.arrPossibility.Contains(po1)) lstBeCountered.Add(button);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (PossibilityObject po1 in TruePOList)
                {
                    foreach (PossibilityObject po2 in DisablePOList)
                    {
                        if (po1.LookAtPOList.Contains(po2))
                        {
                            if (!lstFinLocation.Contains(po1.Button.pAbsoluteLocation.X + 1))
                            {
                                lstFinLocation.Add(po1.Button.pAbsoluteLocation.X + 1);
                                // The hidden form keys on X instead of Y and scans the group's own
                                // ButtonListA member.
                                foreach (ButtonElement button in this.ButtonListA)
                                {
                                    if (button.arrPossibility.Contains(po1)) lstBeCountered.Add(button);
                                }
                            }
                        }
                    }
                }
            }
            string sBeCounteredList = "[" + lstBeCountered.OrderBy(n => n).ListToString() + "]";

            Navigation.NavigationData ND = new Navigation.NavigationData();
            ND.sTitle = sTitle + "(詳細解説1/4)";
            // Step 1 leaves nFlag unset, while steps 2 to 5 assign it explicitly.
            ND.sContent = ButtonListA.Count().ToString() + "つの" + sNaked + "、"
                        + sListA + "(薄青で表示)において、数字" + nNumber.ToString() + "の入るマスを探します。\n"
                        + "この数字が入るのは、" + sCommonButtonList + "(橙で表示)のみです。\n";
            // foreach casts each ButtonElement to NumberButton, so every element of both lists
            // must be a NumberButton, or the loop throws InvalidCastException.
            foreach (NumberButton button in ButtonListA)
            {
                ND.AddButtonColor(button, ColorSelector.SubColor_Blue);
            }
            ND.ClearButtonColor(CommonButtonList);
            ND.AddButtonColor(CommonButtonList, ColorSelector.SubColor_Orange);
            ND.AddPossibilityColor(TruePOList, ColorSelector.ExplanationPossibilityColorYellow);
            NDS.AddND(ND);

            ND = new Navigation.NavigationData();
            ND.sTitle = sTitle + "(詳細解説2/4)";
            ND.sContent = "次に" + ButtonListB.Count().ToString() + "つの" + sHidden + "、" + sListB + "(薄緑で表示)に注目します。\n"
                        + "橙で表示したマス" + sCommonButtonList + "は全てこれらの" + sHidden + "に含まれています。\n";
            ND.nFlag = 4;
            foreach (NumberButton button in ButtonListB)
            {
                ND.AddButtonColor(button, ColorSelector.SubColor_Green);
            }
            ND.ClearButtonColor(CommonButtonList);
            ND.AddButtonColor(CommonButtonList, ColorSelector.SubColor_Orange);
            ND.AddPossibilityColor(TruePOList, ColorSelector.ExplanationPossibilityColorYellow);
            NDS.AddND(ND);
            
            ND = new Navigation.NavigationData();
            ND.sTitle = sTitle + "(詳細解説3/4)";
            // The count of cross lines that must keep the number is B − A + 1. For example, 2
            // primary columns and 3 cross rows give 3 − 2 + 1 = 2.
            ND.sContent = "さて、ここで" + ButtonListA.Count().ToString() + "つの" + sNaked
                        + "での" + nNumber.ToString() + "の可能性を持つマスが全て" + ButtonListB.Count().ToString() + "つの" + sHidden
                        + "に含まれることが分かりました。\n"
                        + "1つの行、列には最終的に" + nNumber.ToString() + "は1箇所にしか入りませんから、"
                        + sListA + "に入る" + nNumber.ToString() + "を満たすには" + ButtonListA.Count().ToString() + "つの" + sHidden + "が必要です。\n"
                        + "言い換えると、これらの" + sHidden + "のうち、"
                        + (ButtonListB.Count() - ButtonListA.Count() + 1).ToString() + "つから、"
                        + sListA + "における" + nNumber.ToString() + "の可能性を削除することはできません。";
            ND.nFlag = 0;
            foreach (NumberButton button in ButtonListA)
            {
                ND.AddButtonColor(button, ColorSelector.SubColor_Blue);
            }
            foreach (NumberButton button in ButtonListB)
            {
                ND.AddButtonColor(button, ColorSelector.SubColor_Green);
            }
            ND.ClearButtonColor(CommonButtonList);
            ND.AddButtonColor(CommonButtonList, ColorSelector.SubColor_Orange);
            ND.AddPossibilityColor(TruePOList, ColorSelector.ExplanationPossibilityColorYellow);
            NDS.AddND(ND);

            ND = new Navigation.NavigationData();
            ND.sTitle = sTitle + "(詳細解説4/4)";
            // Step 4 names the fin cells (the cells of the eliminated possibilities) and the red
            // cells in which the primary lines' possibilities would all be ruled out.
            ND.sContent = "ここで、" + FinButtonList.OrderBy(n => n).ListToString()
                        + "に数字" + nNumber.ToString() + "が入ってしまうと、"
                        + sBeCounteredList + "(薄赤)において、" + sListA + "の"
                        + nNumber.ToString() + "の可能性が全て否定されます。\n"
                        + "結果、残った" + sHidden + "だけでは、"
                        + sListA + "において、数字" + nNumber.ToString() + "を正しく入れることができなくなってしまいます。";
            ND.nFlag = 0;
            foreach (NumberButton button in ButtonListA)
            {
                ND.AddButtonColor(button, ColorSelector.SubColor_Blue);
            }
            foreach (NumberButton button in ButtonListB)
            {
                ND.AddButtonColor(button, ColorSelector.SubColor_Green);
            }
            // Red goes on first; the clear-then-add calls for the common and eliminated cells
            // follow, so those cells receive their own colours after it.
            foreach (ButtonElement button in lstBeCountered)
            {
                ND.AddButtonColor(button, ColorSelector.SubColor_Red);
            }
            ND.ClearButtonColor(CommonButtonList);
            ND.AddButtonColor(CommonButtonList, ColorSelector.SubColor_Orange);
            ND.ClearButtonColor(DisablePOList);
            ND.AddButtonColor(DisablePOList, ColorSelector.MainColor_Green);
            ND.AddPossibilityColor(TruePOList, ColorSelector.ExplanationPossibilityColorYellow);
            // True possibilities lying in a red cell have their yellow cleared and are marked
            // brown instead. A possibility found in several red cells is simply recoloured again.
            foreach (PossibilityObject poTrue in TruePOList)
            {
                foreach (ButtonElement button in lstBeCountered)
                {
                    if (button.arrPossibility.Contains(poTrue))
                    {
                        ND.ClearPossibilityColor(poTrue);
                        ND.AddPossibilityColor(poTrue, ColorSelector.ExplanationPossibilityColorBrown);
                    }
                }
            }
            // The deny colour is added last, after the yellow and brown true possibilities.
            ND.AddPossibilityColor(DisablePOList, ColorSelector.DenyPossibilityColor);
            NDS.AddND(ND);


            // The summary repeats step 4's colouring, including the brown possibilities, but
            // leaves out the red cells. Its count text uses the same B − A + 1 value as step 3.
            ND = new Navigation.NavigationData();
            ND.sTitle = sTitle;
            ND.sContent = sListA + "(薄青で表示)において、数字" + nNumber.ToString() + "の入るマスは"
                        + sCommonButtonList + "(橙で表示)のみです。\n"
                        + "これらのマスは全て" + sListB + "(薄緑で表示)に含まれています。\n"
                        + "このとき、これらの" + sHidden + "のうち、"
                        + (ButtonListB.Count() - ButtonListA.Count() + 1).ToString() + "つから、"
                        + sListA + "における" + nNumber.ToString() + "の可能性を削除することはできません。\n"
                        + "この処理によって影響を受けるマスが濃緑で示されています。";
            // Like steps 3 and 4, the summary uses flag 0.
            ND.nFlag = 0;
            foreach (NumberButton button in ButtonListA)
            {
                ND.AddButtonColor(button, ColorSelector.SubColor_Blue);
            }
            foreach (NumberButton button in ButtonListB)
            {
                ND.AddButtonColor(button, ColorSelector.SubColor_Green);
            }
            ND.ClearButtonColor(CommonButtonList);
            ND.AddButtonColor(CommonButtonList, ColorSelector.SubColor_Orange);
            ND.ClearButtonColor(DisablePOList);
            ND.AddButtonColor(DisablePOList, ColorSelector.MainColor_Green);
            ND.AddPossibilityColor(TruePOList, ColorSelector.ExplanationPossibilityColorYellow);
            foreach (PossibilityObject poTrue in TruePOList)
            {
                foreach (ButtonElement button in lstBeCountered)
                {
                    if (button.arrPossibility.Contains(poTrue))
                    {
                        ND.ClearPossibilityColor(poTrue);
                        ND.AddPossibilityColor(poTrue, ColorSelector.ExplanationPossibilityColorBrown);
                    }
                }
            }
            ND.AddPossibilityColor(DisablePOList, ColorSelector.DenyPossibilityColor);
            NDS.AddND(ND);
        }
    }
}
