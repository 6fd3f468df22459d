/*
 * Solves with locked sets: paired lists of A-side and B-side buttons of equal length, owned by a
 * group g. Turples first tries naked and then hidden subsets. When k buttons on one side use
 * exactly k candidate numbers and those candidates fall in exactly k buttons on the other side,
 * other candidates there are disabled. The subset is then split off: it is removed from this set,
 * and g is asked to create a new locked set for it. FinnedFishTech handles a combination whose
 * candidates spread over one or two extra opposite buttons. It disables objects seen by every
 * possible placement. The flags turn on navigation data, explanation output through g, and alert
 * boxes.
 */
using NumberPlaceMakerForm.Surface.ALSSystem;
using NumberPlaceMakerForm.Surface.Navigation;
using NumberPlaceMakerForm.Tools;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace NumberPlaceMakerForm.Surface
{
    /// <summary>
    /// 整合性の取れている数列と位置を持つようなもの。数列と位置の組み合わせが同数ならButtonList同士を要素番号で入れ替える。
    /// ButtonTypeAはButtonListAの中で入れ替えられる時はButtonTypeAクラスであり、ButtonList内の個数もButtonListB内の個数と等しくなるように入れ替えられる。
    /// ButtonTypeBも同じである。
    /// </summary>
    /// <typeparam name="ButtonTypeA">グループA、つまり入れ替え前のグループ</typeparam>
    /// <typeparam name="ButtonTypeB">グループB、つまり入れ替え後のグループ</typeparam>
    public class LockedSetBase<ButtonTypeA, ButtonTypeB> : NewRegionSystemBase<ButtonTypeA, ButtonTypeB> where ButtonTypeA : ButtonElement where ButtonTypeB : ButtonElement
    {
        /// <summary>
        /// Number of candidate numbers per button; arrPossibility is indexed from 0 to nSize−1.
        /// </summary>
        public int nSize { get { return BS.nSize; } }
        public GroupBase<ButtonTypeA, ButtonTypeB> g { get; private set; }
        public List<NavigationDataSet> ReasonNDSList;
        public LockedSetBase(BigSurface BS, SmallSurface SS, IEnumerable<ButtonTypeA> ButtonListA, IEnumerable<ButtonTypeB> ButtonListB, GroupBase<ButtonTypeA, ButtonTypeB> g) : base(BS, SS, ButtonListA, ButtonListB)
        {
            this.g = g;
            this.ReasonNDSList = new List<NavigationDataSet>();
        }
        public void ClearNDS()
        {
            this.ReasonNDSList.Clear();
        }
        /// <summary>
        /// Naked is tried before Hidden, and the first Success or Error is returned without running
        /// the other search.
        /// </summary>
        public InputResult Turples(int nNumberOfButtons, bool bNavigation, bool bOutput, bool bAlert)
        {
            InputResult Result;

            Result = NewTurples(nNumberOfButtons, TurplesType.Naked, bNavigation, bOutput, bAlert);
            switch (Result)
            {
                case InputResult.NotChanged: break;
                case InputResult.Success: return InputResult.Success;
                case InputResult.Error: return InputResult.Error;
            }

            Result = NewTurples(nNumberOfButtons, TurplesType.Hidden, bNavigation, bOutput, bAlert);
            switch (Result)
            {
                case InputResult.NotChanged: break;
                case InputResult.Success: return InputResult.Success;
                case InputResult.Error: return InputResult.Error;
            }

            return InputResult.NotChanged;
        }
        private InputResult NewTurples(int nNumberOfButtons, TurplesType TT, bool bNavigation, bool bOutput, bool bAlert)
        {
            //nNumberOfButtons個の数が同時に特定のボタンにしか入らなくなっているかを調べる
            //つまり、置かれている位置の集合と確定していない数の可能性の集合の数が等しくなっている場合に発動
            if (this.nNumberOfButtons <= nNumberOfButtons) { return InputResult.NotChanged; }
            List<ButtonElement> List1, List2;

            // Naked draws combinations from the A side and matches on B; Hidden swaps the two
            // roles.
            if (TT == TurplesType.Naked)
            {
                List1 = new List<ButtonElement>(ButtonListA);
                List2 = new List<ButtonElement>(ButtonListB);
            }
            else
            {
                List1 = new List<ButtonElement>(ButtonListB);
                List2 = new List<ButtonElement>(ButtonListA);
            }

            //Listから抜き出してくるボタンを列挙する
            foreach (var combi in List1.TypeMatch<ButtonElement>(nNumberOfButtons))
            {
                // PList receives every still-possible candidate object of the combination's
                // buttons, one per button and number.
                List<PossibilityBase> PList = new List<PossibilityBase>();
                //考慮すべきボタン一覧combiについて、全ての数に対して
                bool[] PossIncl = new bool[nSize];
                for (int num = 0; num < nSize; num++)
                {
                    PossIncl[num] = false;
                }
                foreach (var b in combi)
                {
                    for (int num = 0; num < nSize; num++)
                    {
                        if (b.arrPossibility[num].bPossible)
                        {
                            PossIncl[num] = true;
                            PList.Add(b.arrPossibility[num]);
                        }
                    }
                }

                int PossInclCount = 0;
                foreach (var a in PossIncl) { if (a) { PossInclCount++; } }

                // For example, with k=2, buttons with {1,3} and {3} give the union {1,3}, whose
                // count of 2 equals k, so the combination qualifies.
                if (PossInclCount == nNumberOfButtons)
                {
                    NavigationDataSet NDS = null;
                    if (bNavigation)
                    {
                        // The reasons for every number that is impossible across the combination
                        // are yielded into the data set as the grounds for the lock.
                        NDS = new NavigationDataSet(BS);
                        foreach (var b in combi)
                        {
                            for (int num = 0; num < nSize; num++)
                            {
                                if (!PossIncl[num])
                                {
                                    //消去理由に追加
                                    NDS.AddYieldNDS(b.arrPossibility[num].ReasonNDSList);
                                }
                            }
                        }
                    }

                    //PListが含まれているボタンを取得
                    List<ButtonElement> combi2 = new List<ButtonElement>();
                    foreach (var b in List2)
                    {
                        // Which buttons count as containing PList is decided by
                        // ContainPossibilityObject.
                        if (b.ContainPossibilityObject(PList))
                        { combi2.Add(b); }
                    }

                    //PListの可能性が、ちょうどcombi2の要素にしか含まれていないかを確認
                    if (combi2.Count == nNumberOfButtons)
                    {
                        //PListに含まれているが、combi2の要素に含まれている可能性でないものを算出
                        List<PossibilityBase> PRemoveList = new List<PossibilityBase>();
                        // PRemoveList collects the other still-possible candidates in the matched
                        // opposite buttons; these are the ones to eliminate.
                        foreach (var b in combi2)
                        {
                            foreach (var p in b.arrPossibility)
                            {
                                if (p.bPossible && !PList.Contains(p))
                                {
                                    PRemoveList.Add(p);
                                }
                            }
                        }

                        // With nothing to eliminate the subset is still closed, so it is only
                        // split off. The search then restarts on the smaller set; each split
                        // removes k pairs, so the size check at the top eventually ends the
                        // recursion.
                        if (PRemoveList.Count == 0)
                        {
                            //これはLockedSetをSeperateすることになる。
                            if (SeperateLockedSet2(combi, combi2, NDS) == InputResult.Error)
                            {
                                //LockedSetの分割に失敗したのでエラー
                                if (bAlert) { MessageBox.Show("Locked Set系解法の途中でエラーが発生しました。\nLockedSetを分割できません。", "エラー"); }
                                return InputResult.Error;
                            }
                            else
                            {
                                //LockedSetの分割終了。もう一度解法を初めから回す
                                return NewTurples(nNumberOfButtons, TT, bNavigation, bOutput, bAlert);
                            }
                        }
                        else
                        {
                            //ナビゲーションに追加
                            if (bNavigation)
                            {
                                // The deletion is recorded as an edit order, and each underlying
                                // object that will be removed gets the data set as a reference.
                                NDS.AddEO(new DeletePossibilityEditOrder(PRemoveList));
                                //確認のため消去してしまう可能性たちを参照する
                                foreach (var p in PRemoveList)
                                {
                                    //消えてしまう可能性たちに対して言及
                                    foreach (var po in p.ReadOnlyPossibilityList)
                                    {
                                        po.AddNDS(NDS);
                                    }
                                }

                                //出力があるならば返答
                                if (bOutput)
                                {
                                    // The explanation always takes A-type buttons first, so for
                                    // Hidden the matched buttons and the combination swap places;
                                    // the `as` cast gives null for a button of another type.
                                    if (TT == TurplesType.Naked)
                                    {
                                        List<ButtonTypeA> list1 = new List<ButtonTypeA>();
                                        foreach (var c in combi) { list1.Add(c as ButtonTypeA); }
                                        List<ButtonTypeB> list2 = new List<ButtonTypeB>();
                                        foreach (var c in combi2) { list2.Add(c as ButtonTypeB); }

                                        if (bOutput) { g.CreateNakedTurpleExplanation(nNumberOfButtons, list1, list2, PList, PRemoveList, NDS); }
                                    }
                                    else
                                    {
                                        List<ButtonTypeA> list1 = new List<ButtonTypeA>();
                                        foreach (var c in combi2) { list1.Add(c as ButtonTypeA); }
                                        List<ButtonTypeB> list2 = new List<ButtonTypeB>();
                                        foreach (var c in combi) { list2.Add(c as ButtonTypeB); }
                                        if (bOutput) { g.CreateHiddenTurpleExplanation(nNumberOfButtons, list1, list2, PList, PRemoveList, NDS); }
                                    }
                                }
                            }

                            // The first Error aborts, and candidates disabled before it stay
                            // disabled.
                            foreach (var p in PRemoveList)
                            {
                                if (p.Disable() == InputResult.Error)
                                {
                                    //消去処理に失敗したらエラーを返す
                                    if (bAlert) { MessageBox.Show("Locked Set系解法の途中でエラーが発生しました。\n可能性を正常に排除できません。", "エラー"); }
                                    return InputResult.Error;
                                }
                            }
                            //NDSを利用して新しいGroupを発生させる
                            if (SeperateLockedSet2(combi, combi2, NDS) == InputResult.Error)
                            {
                                //LockedSetの分割に失敗したのでエラー
                                if (bAlert) { MessageBox.Show("Locked Set系解法の途中でエラーが発生しました。\nLockedSetを分割できません。", "エラー"); }
                                return InputResult.Error;
                            }
                            // Returns after the first successful combination; callers run the
                            // method again to find more.
                            return InputResult.Success;
                        }
                    }
                    else { continue; }
                }
                else { continue; }
            }

            return InputResult.NotChanged;
        }
        public virtual LockedSetBase<ButtonTypeA, ButtonTypeB> Copy()
        {
            // The base constructor copies the button lists; BS, SS and g are shared, and
            // ReasonNDSList starts empty.
            return new LockedSetBase<ButtonTypeA, ButtonTypeB>(BS, SS, ButtonListA, ButtonListB, g);
        }
        //フィンテヒニック法
        public InputResult FinnedFishTech(int nNumberOfButtons, TurplesType TT, bool bNavigation, bool bOutput, bool bAlert)
        {
            // At least k+2 buttons are needed, so that k buttons plus one or two extra opposite
            // buttons fit inside the set.
            if (this.nNumberOfButtons <= nNumberOfButtons + 1) { return InputResult.NotChanged; }
            List<ButtonElement> List1, List2;
            if (TT == TurplesType.Naked)
            {
                List1 = new List<ButtonElement>(ButtonListA);
                List2 = new List<ButtonElement>(ButtonListB);
            }
            else
            {
                List1 = new List<ButtonElement>(ButtonListB);
                List2 = new List<ButtonElement>(ButtonListA);
            }
            // Every k-combination of buttons on the searching side.
            List<ButtonElement[]> combi1 = List1.TypeMatch<ButtonElement>(nNumberOfButtons);

            // Possibilities[j] holds the combination's candidates that also occur in List2[j], and
            // combi2 holds those indices j. Both are reset for each combination.
            List<PossibilityBase>[] Possibilities = new List<PossibilityBase>[nSize];
            for (int i = 0; i < nSize; i++)
            {
                Possibilities[i] = new List<PossibilityBase>();
            }
            HashSet<int> combi2;

            foreach (var combi in combi1)
            {
                combi2 = new HashSet<int>();
                for (int i = 0; i < this.nNumberOfButtons; i++)
                {
                    Possibilities[i].Clear();
                }
                //combi2にBase1のcombiのボタンたちが含まれる、あるいはこれからなるであろう数が含まれるようなボタンの番号を格納する
                foreach (var b in combi)
                {
                    for (int i = 0; i < nSize; i++)
                    {
                        if (b.arrPossibility[i].bPossible)
                        {
                            for (int j = 0; j < this.nNumberOfButtons; j++)
                            {
                                // Matches by Contains on the opposite button's arrPossibility, so
                                // the same candidate object must be reachable from both buttons.
                                if (List2[j].arrPossibility.Contains(b.arrPossibility[i]))
                                {
                                    Possibilities[j].Add(b.arrPossibility[i]);
                                    combi2.Add(j);
                                }
                            }
                        }
                    }
                }


                // Proceeds only when the candidates reach k+1 or k+2 opposite buttons, that is,
                // one or two more than the combination size.
                if (combi2.Count() >= nNumberOfButtons + 1 && combi2.Count() <= nNumberOfButtons + 2)
                {
                    //このとき、filterListに加える余分な数の取り方がどこにあるかがポイント。
                    //nNumberOfButtons個に加えて、余計な数が何個存在するかを数える。
                    //もしこの数がが1もしくは2であった場合、全ての消去対象となり得る組み合わせを発見できるはず。
                    List<PossibilityObject>[] Child = new List<PossibilityObject>[nSize];
                    // Child[j] caches, for this combination, the still-possible objects seen by
                    // every candidate at index j; null means it has not been computed yet.
                    for (int i = 0; i < nSize; i++)
                    {
                        Child[i] = null;
                    }
                    // Subsets of size c−k+1 are drawn from the c reached indices, so each leaves
                    // out only c−k of them. For example, with k=2, c=3 gives pairs and c=4 gives
                    // triples.
                    foreach (var arrIndex in combi2.TypeMatch<int>(combi2.Count() - nNumberOfButtons + 1))
                    {
                        //PossibilitesのarrIndex番に入っている可能性の組み合わせの対象となっている数が、一意に決まるかを確認する
                        HashSet<PossibilityObject> NotPossibilities = null;
                        foreach (var nIndex in arrIndex)
                        {
                            //Possibilities[nIndex]で得られる可能性が二つ以上見つかった場合は
                            if (Child[nIndex] == null)
                            {
                                Child[nIndex] = new List<PossibilityObject>();
                                // A single candidate contributes its own LookAtPOList; several
                                // contribute only the objects that every one of them sees.
                                if (Possibilities[nIndex].Count() == 1)
                                {
                                    Child[nIndex].AddRange(Possibilities[nIndex].ElementAt(0).LookAtPOList);
                                }
                                else
                                {
                                    var CommonLookAt = new HashSet<PossibilityObject>();
                                    foreach (var po in Possibilities[nIndex].ElementAt(0).LookAtPOList)
                                    {
                                        CommonLookAt.Add(po);
                                    }
                                    for (int k = 1; k < Possibilities[nIndex].Count(); k++)
                                    {
                                        CommonLookAt.IntersectWith(Possibilities[nIndex].ElementAt(k).LookAtPOList);
                                    }
                                    Child[nIndex].AddRange(CommonLookAt);
                                }
                                // Drops objects that are no longer possible; the index steps back
                                // after RemoveAt so the next element is not skipped.
                                for (int i = 0; i < Child[nIndex].Count; i++)
                                {
                                    if (!Child[nIndex][i].bPossible)
                                    {
                                        Child[nIndex].RemoveAt(i);
                                        i--;
                                    }
                                }
                            }



                            // NotPossibilities becomes the intersection of the Child lists over
                            // the subset; the loop breaks as soon as it is empty.
                            if (NotPossibilities == null)
                            {
                                NotPossibilities = new HashSet<PossibilityObject>();
                                foreach (var v in Child[nIndex])
                                {
                                    NotPossibilities.Add(v);
                                }
                            }
                            else
                            {
                                NotPossibilities.IntersectWith(Child[nIndex]);
                            }
                            if (NotPossibilities.Count() == 0) { break; }
                        }

                        //n個の数が出る箇所の可能性
                        List<PossibilityObject> Possibility = new List<PossibilityObject>();
                        // Every underlying object that could itself be the placement at the
                        // reached indices; these must never be deleted.
                        foreach (var comb in combi2)
                        {
                            foreach (var pb in Possibilities[comb])
                            {
                                Possibility.AddRange(pb.ReadOnlyPossibilityList);
                            }
                        }

                        //n個の数が出る箇所の可能性と消去対象がかぶっていないかを確認し、消去出来るなら消去する
                        if (Possibility.Intersect(NotPossibilities).Count() == 0
                            && NotPossibilities.Count != 0)
                        {
                            //ナビゲーション
                            if (bNavigation)
                            {
                                // Each deleted object gets the data set and its own delete order.
                                // The reasons of the combination's already-eliminated candidates
                                // are yielded as grounds.
                                var NDS = new NavigationDataSet(BS);
                                //言及
                                foreach (var po in NotPossibilities)
                                {
                                    po.AddNDS(NDS);
                                    NDS.AddEO(new DeletePossibilityEditOrder(po));
                                }
                                foreach (var button in combi)
                                {
                                    foreach (var possibility in button.arrPossibility)
                                    {
                                        if (!possibility.bPossible
                                            && possibility.ReasonNDSList.Count() != 0)
                                        {
                                            NDS.AddYieldNDS(possibility.ReasonNDSList);
                                        }
                                    }
                                }
                                if (bOutput)
                                {
                                    var buttonArray2 = new List<ButtonElement>();
                                    foreach (var comb in combi2)
                                    {
                                        // combi2 holds indices, so they are mapped back to the
                                        // opposite-side buttons for the explanation.
                                        buttonArray2.Add(List2.ElementAt(comb));
                                    }
                                    g.CreateFinnedFishExplanation(nNumberOfButtons, combi, buttonArray2, Possibility, NotPossibilities, TT, NDS);
                                }
                            }
                            foreach (var po in NotPossibilities)
                            {
                                // The first Error aborts, and objects disabled before it stay
                                // disabled.
                                if (po.Disable() == InputResult.Error)
                                {
                                    if (bAlert) { BS.DW.ShowAlert("Finned Fish系解法の途中でエラーが発生しました。\n可能性を正常に排除できません。", "エラー"); }
                                    return InputResult.Error;
                                }
                            }
                            // Returns Success after the first elimination, without trying further
                            // subsets or combinations.
                            return InputResult.Success;
                        }
                        else { continue; }
                    }
                }
            }
            return InputResult.NotChanged;
        }
        public void NewALSALC(int nNumberOfButtons, int nPlus, TurplesType TT)
        {

            // Requires more buttons than k+nPlus.
            if (this.nNumberOfButtons <= nNumberOfButtons + nPlus) { return; }

            List<ButtonElement> list1, list2;
            if (TT == TurplesType.Naked)
            {
                list1 = new List<ButtonElement>(ButtonListA);
                list2 = new List<ButtonElement>(ButtonListB);
            }
            else
            {
                list1 = new List<ButtonElement>(ButtonListB);
                list2 = new List<ButtonElement>(ButtonListA);
            }
            // The opposite side's first button supplies the attribute that GetButton uses to find
            // which opposite button holds each candidate.
            ButtonAttribute Attr1 = list1[0].Attr;
            ButtonAttribute Attr2 = list2[0].Attr;

            foreach (var tmps in list1.TypeMatch<ButtonElement>(nNumberOfButtons))
            {
                var PossibilityList = new List<PossibilityBase>[nSize];
                for (int i = 0; i < nSize; i++)
                {
                    PossibilityList[i] = new List<PossibilityBase>();
                }
                var PossibilityNumberContained = new bool[nSize];
                for (int i = 0; i < nSize; i++)
                {
                    PossibilityNumberContained[i] = false;
                }

                foreach (var button in tmps)
                {
                    for (int i = 0; i < nSize; i++)
                    {
                        if (button.arrPossibility[i].bPossible)
                        {
                            // Maps each possible candidate to the index of its opposite button,
                            // and marks that index as reached.
                            var target = list2.IndexOf(button.arrPossibility[i].GetButton(SS, Attr2));
                            PossibilityList[target].Add(button.arrPossibility[i]);
                            PossibilityNumberContained[target] = true;
                        }
                    }
                }

                int TrueContainedNumberCount = 0;
                foreach (var b in PossibilityNumberContained)
                {
                    if (b) { TrueContainedNumberCount++; }
                }
                // Requires the k buttons' candidates to reach exactly k+nPlus opposite buttons;
                // for example, k=2 and nPlus=1 needs 3.
                if (TrueContainedNumberCount == nNumberOfButtons + nPlus)
                {
                    //nNumberOfButtons個のボタンに存在する可能性のある数の個数とbuttonsの要素数がnPlus要素数以上 のときだけ使える

                    List<GroupPossibility> PO = new List<GroupPossibility>();
                    for (int i = 0; i < nSize; i++)
                    {
                        if (PossibilityNumberContained[i])
                        {
                            // Builds one GroupPossibility per reached opposite button from the
                            // candidates that land there.
                            PO.Add(list2[i].GetDGP(PossibilityList[i]));
                        }
                    }

                }
            }
        }
        //Remove系
        public virtual InputResult RemoveButtonPair(ButtonTypeA ButtonA, ButtonTypeB ButtonB)
        {
            //ボタンが見つからなかったらエラー
            if (!ButtonListA.Contains(ButtonA) || !ButtonListB.Contains(ButtonB)) { return InputResult.Error; }

            //共通してあるボタンそれぞれを消去する
            ButtonListA.Remove(ButtonA);
            // Both lists lose one entry together, which keeps their counts equal; the check above
            // ensures nothing is removed when either button is missing.
            ButtonListB.Remove(ButtonB);

            return InputResult.Success;
        }

        private InputResult SeperateLockedSet2(IEnumerable<ButtonElement> List1, IEnumerable<ButtonElement> List2, NavigationDataSet NDS)
        {
            // Both sides must be non-empty and of equal size, or nothing is split.
            if (List1.Count() != List2.Count()) { return InputResult.Error; }
            if (List1.Count() == 0) { return InputResult.Error; }
            // Orientation is decided by the exact runtime type of List1's first element: if it is
            // ButtonTypeA, List1 is the A side, otherwise the lists are swapped. This lets Naked
            // and Hidden callers pass their lists in either order.
            var type = List1.ElementAt(0).GetType();

            if (type == typeof(ButtonTypeA))
            {
                var l1 = new List<ButtonTypeA>();
                foreach (var l in List1)
                {
                    // Exact type comparison, so an element of a derived type makes the split fail.
                    if (l.GetType() != typeof(ButtonTypeA)) { return InputResult.Error; }
                    l1.Add(l as ButtonTypeA);
                }
                var l2 = new List<ButtonTypeB>();
                foreach (var l in List2)
                {
                    if (l.GetType() != typeof(ButtonTypeB)) { return InputResult.Error; }
                    l2.Add(l as ButtonTypeB);
                }
                if (NDS != null)
                {
                    // The split is recorded before it is applied, and only when navigation data is
                    // being collected.
                    NDS.AddEO(new SeperateLockedSetOrder<ButtonTypeA, ButtonTypeB>(this, l1, l2));
                }
                SeperateLockedSet(l1, l2);
            }
            else
            {
                var l1 = new List<ButtonTypeA>();
                foreach (var l in List2)
                {
                    if (l.GetType() != typeof(ButtonTypeA)) { return InputResult.Error; }
                    l1.Add(l as ButtonTypeA);
                }
                var l2 = new List<ButtonTypeB>();
                foreach (var l in List1)
                {
                    if (l.GetType() != typeof(ButtonTypeB)) { return InputResult.Error; }
                    l2.Add(l as ButtonTypeB);
                }
                if (NDS != null)
                {
                    NDS.AddEO(new SeperateLockedSetOrder<ButtonTypeA, ButtonTypeB>(this, l1, l2));
                }
                SeperateLockedSet(l1, l2);
            }

            return InputResult.Success;
        }
        /// <summary>
        /// Each given button is removed from this set by its first match. The same sequences are
        /// then handed to g, which creates the new locked set for them.
        /// </summary>
        public virtual void SeperateLockedSet(IEnumerable<ButtonTypeA> ButtonListA, IEnumerable<ButtonTypeB> ButtonListB)
        {
            //このLockedSetのボタンの中からButtonListに包含されているボタンを削除する
            foreach (var a in ButtonListA)
            {
                this.ButtonListA.Remove(a);
            }
            foreach (var b in ButtonListB)
            {
                this.ButtonListB.Remove(b);
            }

            //増えるはずのLockedSetをGroupに作成させる
            g.AddLockedSet(ButtonListA, ButtonListB);
        }
    }
}
