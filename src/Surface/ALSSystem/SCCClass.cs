/*
 * Holds a set of GroupPossibility nodes joined by arrow links, records which other such sets it
 * can reach, and uses those connections to find chains and loops that disable possibilities or fix
 * answers on the BigSurface. Setup must run in order: the constructor stamps each node's SCC,
 * AddDirectArrowLinkSCC records edges in both directions, and SearchAndAddIndirectArrowLinkSCC
 * builds the reach table from tables its direct targets have already filled. SearchShadowSCC then
 * picks a paired set. Path finding puts a breadth-first search inside one set
 * (SearchConnectionInSCC) under route search between sets (FindWayTo/FindWayToEx), and the static
 * SearchConnection methods join both into one flat node list. CompleteLoop, StrongLink and
 * WeakLink apply deductions, optionally filling a NavigationDataSet before calling Disable or
 * SetAnswer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using NumberPlaceMakerForm;
using NumberPlaceMakerForm.TechniqueSetting;
using NumberPlaceMakerForm.Surface.Navigation;
using NumberPlaceMakerForm.Tools;


namespace NumberPlaceMakerForm.Surface.ALSSystem
{
    public class SCCClass
    {
        /// <summary>
        /// Sets reached through one arrow link from a member node. AddDirectArrowLinkSCC keeps this
        /// set itself out of the list.
        /// </summary>
        public HashSet<SCCClass> DirectArrowLinkSCCList { get; private set; }
        /// <summary>
        /// Each pair is (reachable set, next hop from this set toward it). The next hop is null
        /// when the set is a direct target. FindWayTo and FindWayToEx follow the next hops
        /// recursively.
        /// </summary>
        public HashSet<Tuple<SCCClass,SCCClass>> IndirectArrowLinkSCCList { get; private set; }
        /// <summary>
        /// Mirror of DirectArrowLinkSCCList. It is filled when another set calls
        /// AddDirectArrowLinkSCC with this one as the target.
        /// </summary>
        public HashSet<SCCClass> DirectReverseArrowLinkSCCList { get; private set; }

        /// <summary>
        /// Member nodes. The constructor copies its input into a new HashSet, so repeated nodes in
        /// the argument collapse to one entry.
        /// </summary>
        public HashSet<GroupPossibility> LOList { get; private set; }
        /// <summary>
        /// Number that orders this set against its ShadowSCC. CompleteLoop uses it so that a pair
        /// of sets is analysed only once.
        /// </summary>
        public int nSCCNumber { get; private set; }

        /// <summary>
        /// Paired set found by SearchShadowSCC. It stays null until a link is found there, and
        /// CompleteLoop returns NotChanged while it is null.
        /// </summary>
        public SCCClass ShadowSCC { get; set; }

        public BigSurface BS { get; private set; }

        public SCCClass(IEnumerable<GroupPossibility> LOList , int nSCCNumber , BigSurface BS)
        {
            this.BS = BS;
            this.nSCCNumber = nSCCNumber;
            DirectArrowLinkSCCList = new HashSet<SCCClass>();
            DirectReverseArrowLinkSCCList = new HashSet<SCCClass>();
            // LOList is filled before the loop below, so that loop walks the de-duplicated members
            // rather than the caller's sequence.
            this.LOList = new HashSet<GroupPossibility>(LOList);
            IndirectArrowLinkSCCList = new HashSet<Tuple<SCCClass,SCCClass>>();
            // Back-pointer from each node to this set. The static search methods and
            // SearchConnectionReason reach a node's set only through DGP.SCC.
            foreach (var DGP in this.LOList)
            {
                DGP.SCC = this;
            }
            ShadowSCC = null;
        }

        /// <summary>
        /// Cache for LookAtPOList. It is null until the property is first read.
        /// </summary>
        private HashSet<PossibilityObject> _LookAtPOList;
        public HashSet<PossibilityObject> LookAtPOList
        {
            get
            {
                // Built once and reused afterwards. UnionWith copies the elements, so changes made
                // later to a member's own LookAtPOList do not show up here.
                if (_LookAtPOList != null) return _LookAtPOList;

                _LookAtPOList = new HashSet<PossibilityObject>();

                foreach (GroupPossibility DGP in LOList)
                {
                    _LookAtPOList.UnionWith(DGP.LookAtPOList);
                }

                return _LookAtPOList;
            }
        }

        /// <summary>
        /// Breadth-first search over arrow links inside this set, from StartDGP until some link
        /// leads back to StartDGP. The loop found is passed to an ALSALCChain to produce ALSALC
        /// navigation data. Nothing happens if StartDGP is not a member.
        /// </summary>
        private void CreateCircle(NavigationDataSet NDS, GroupPossibility StartDGP)
        {
            if (!LOList.Contains(StartDGP))
            {
                return;
            }

            var RemainList = new List<GroupPossibility>();
            RemainList.AddRange(LOList);
            //基礎、フラッグ、次のフラッグ、同じニッカンのフラッグ
            var SearchedList = new List<Tuple<GroupPossibility, GroupPossibility, int , GroupPossibility>>();

            // Root entry: no parent, and parent index -1 marks where the backtrack below stops.
            SearchedList.Add(new Tuple<GroupPossibility, GroupPossibility, int, GroupPossibility>(StartDGP, null, -1, null));
            RemainList.Remove(StartDGP);
            int SCCSelected = 0;
            GroupPossibility AnswerStartLockGroup = null;
            // SCCSelected is the read position of the queue, and SearchedList only grows at its
            // end. The loop runs while unread entries remain.
            while (SearchedList.Count >= SCCSelected + 1)
            {
                bool bEnd = false;

                GroupPossibility DGP1 = SearchedList[SCCSelected].Item1;
                foreach (var LD in DGP1.ArrowLinkClass)
                {
                    // A link whose MainLO is the start closes the loop. Its SubLO is kept as the
                    // node just before the start in the final chain.
                    if (LD.MainLO.Equals(StartDGP))
                    {
                        AnswerStartLockGroup = LD.SubLO;
                        bEnd = true;
                        break;
                    }
                    // Removing a node from RemainList when it is queued means each member is
                    // queued at most once, so the search cannot loop forever.
                    if (RemainList.Contains(LD.MainLO))
                    {
                        RemainList.Remove(LD.MainLO);
                        SearchedList.Add(new Tuple<GroupPossibility, GroupPossibility, int, GroupPossibility>(LD.MainLO, DGP1, SCCSelected, LD.SubLO));
                    }
                }

                if (bEnd)
                {
                    break;
                }

                SCCSelected++;
            }

            // Backtrack through parent indices from the entry that closed the loop. Each entry
            // adds its node and then the SubLO used to reach it.
            var RootList = new List<GroupPossibility>();
            RootList.Add(StartDGP);
            RootList.Add(AnswerStartLockGroup);
            while (SCCSelected != -1)
            {
                RootList.Add(SearchedList[SCCSelected].Item1);
                RootList.Add(SearchedList[SCCSelected].Item4);
                SCCSelected = SearchedList[SCCSelected].Item3;
            }
            // Only the root's null Item4 is present, and List.Remove deletes the first null it
            // finds.
            RootList.Remove(null);
            // Example: Start→n1 via s1 and n1→Start via c collects [Start, c, n1, s1, Start],
            // which reverses to [Start, s1, n1, c, Start]. Nodes and link middles alternate.
            RootList.Reverse();

            ALSALCChain ACP = new ALSALCChain(RootList, BS, 0);
            ACP.CreatenNavigationData(NDS, LinkNavigationType.ALSALC);
        }

        /// <summary>
        /// Records an edge in both directions, so this set's forward list and the target's reverse
        /// list stay in step.
        /// </summary>
        public void AddDirectArrowLinkSCC(SCCClass scc)
        {
            // Reference comparison, which ignores any Equals override. A set never lists itself as
            // a target.
            if ((object)scc == (object)this) return;

            DirectArrowLinkSCCList.Add(scc);

            scc.DirectReverseArrowLinkSCCList.Add(this);
        }

        /// <summary>
        /// Builds the reach table from the direct targets' reach tables. Each target must have run
        /// this first, or its indirect reach is lost. The HashSet of tuples compares by value, so a
        /// (target, hop) pair is stored only once.
        /// </summary>
        public void SearchAndAddIndirectArrowLinkSCC()
        {
            foreach (SCCClass scc in DirectArrowLinkSCCList)
            {
                // A direct target is also reachable, with no intermediate hop.
                IndirectArrowLinkSCCList.Add(new Tuple<SCCClass, SCCClass>(scc, null));

                foreach (Tuple<SCCClass,SCCClass> ISCC in scc.IndirectArrowLinkSCCList)
                {
                    // Anything the target reaches is reached from here with that target as the
                    // next hop.
                    IndirectArrowLinkSCCList.Add(new Tuple<SCCClass, SCCClass>(ISCC.Item1, scc));
                }
            }
        }

        /// <summary>
        /// Finds the paired set: the set that owns the SubLO of an arrow link from the first member
        /// back into this set. A single-member set never gets a shadow.
        /// </summary>
        public InputResult SearchShadowSCC()
        {
            if (LOList.Count == 1)
            {
                return InputResult.NotChanged;
            }

            // ElementAt(0) follows HashSet enumeration order, so which member is checked first
            // depends on the order nodes were added.
            foreach (LinkData LD in LOList.ElementAt(0).ArrowLinkClass)
            {
                if (LOList.Contains(LD.MainLO))
                {
                    ShadowSCC = LD.SubLO.SCC;
                    return InputResult.Success;
                }
            }

            return InputResult.NotChanged;
        }

        /// <summary>
        /// True when scc appears as a destination in the reach table. This covers direct targets
        /// too, since they are stored with a null hop.
        /// </summary>
        public bool IsContainIndirectArrowLink(SCCClass scc)
        {
            foreach (Tuple<SCCClass , SCCClass> ISCC in IndirectArrowLinkSCCList)
            {
                if (scc.Equals(ISCC.Item1))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns one route to Goal. It is ordered from the last hop back to the first, and each
        /// entry is (set entered, reason sets for that step). It returns null when Goal is neither
        /// a direct target nor in the reach table.
        /// </summary>
        public List<Tuple<SCCClass , List<SCCClass>>> FindWayTo(SCCClass Goal )
        {
            List<Tuple<SCCClass , List<SCCClass>>> Result = null;

            // Direct case: a one-entry route. The reason sets come from this set's arrow links
            // into Goal.
            if (DirectArrowLinkSCCList.Contains(Goal))
            {
                Result = new List<Tuple<SCCClass, List<SCCClass>>>();
                Result.Add(new Tuple<SCCClass, List<SCCClass>>(Goal, SearchConnectionReason(Goal)));
            }
            else
            {
                foreach (Tuple<SCCClass , SCCClass> ISCC in IndirectArrowLinkSCCList)
                {
                    // Only the first table entry whose destination is Goal is used. Its hop is
                    // never null here, because direct targets were handled above.
                    if (!ISCC.Item1.Equals(Goal))
                    {
                        continue;
                    }
                    // Recurse from the next hop, then append the step into that hop. Example:
                    // this→H→Goal gives [(Goal, reasons H→Goal), (H, reasons this→H)].
                    Result = ISCC.Item2.FindWayTo(Goal);
                    Result.Add(new Tuple<SCCClass, List<SCCClass>>(ISCC.Item2, SearchConnectionReason(ISCC.Item2)));
                    return Result ;
                }
            }
            return Result;
        }

        /// <summary>
        /// Like FindWayTo, but it returns every route through every matching table entry. Each
        /// route uses the same last-hop-first order. When nothing matches it returns an empty list,
        /// not null.
        /// </summary>
        public List<List<Tuple<SCCClass, List<SCCClass>>>> FindWayToEx(SCCClass Goal)
        {
            List<List<Tuple<SCCClass, List<SCCClass>>>> Result = null;

            if (DirectArrowLinkSCCList.Contains(Goal))
            {
                List<Tuple<SCCClass, List<SCCClass>>> DirectResult = null;
                DirectResult = new List<Tuple<SCCClass, List<SCCClass>>>();
                DirectResult.Add(new Tuple<SCCClass, List<SCCClass>>(Goal, SearchConnectionReason(Goal)));
                Result = new List<List<Tuple<SCCClass, List<SCCClass>>>>();
                Result.Add(DirectResult);
            }
            else
            {
                Result = new List<List<Tuple<SCCClass, List<SCCClass>>>>();
                foreach (Tuple<SCCClass, SCCClass> ISCC in IndirectArrowLinkSCCList)
                {
                    if (ISCC.Item1.Equals(Goal))
                    {
                        // Every recursive call builds new route lists, so appending to a branch
                        // here does not change any other route.
                        foreach (List<Tuple<SCCClass, List<SCCClass>>> branch in ISCC.Item2.FindWayToEx(Goal))
                        {
                            branch.Add(new Tuple<SCCClass, List<SCCClass>>(ISCC.Item2, SearchConnectionReason(ISCC.Item2)));
                            Result.Add(branch);
                        }
                    }
                }
            }

            return Result;
        }

        /// <summary>
        /// Collects the distinct sets that own the SubLO of each arrow link from a node here to a
        /// node of sccA. The result order follows HashSet enumeration and is unspecified.
        /// </summary>
        public List<SCCClass> SearchConnectionReason(SCCClass sccA)
        {
            HashSet<SCCClass> ReasonList = new HashSet<SCCClass>();

            foreach (GroupPossibility dgpB in LOList)
            {
                foreach (GroupPossibility dgpA in sccA.LOList)
                {
                    foreach (LinkData LD in dgpB.ArrowLinkClass)
                    {
                        if (LD.MainLO.Equals(dgpA))
                        {
                            ReasonList.Add(LD.SubLO.SCC);
                        }
                    }
                }
            }

            return ReasonList.ToList();
        }

        /// <summary>
        /// Breadth-first search inside this set from DGPFrom to DGPTo along IsArrowLinkExist. The
        /// result alternates node, middle node from SearchMiddleArrowDGP, node. It is null if
        /// either end is not a member, and [DGPFrom] if both ends are the same node.
        /// </summary>
        public List<GroupPossibility> SearchConnectionInSCC(GroupPossibility DGPFrom, GroupPossibility DGPTo)
        {
            if (!LOList.Contains(DGPFrom) || !LOList.Contains(DGPTo))
            {
                return null;
            }

            List<GroupPossibility> Result = new List<GroupPossibility>();
            if (DGPFrom.Equals(DGPTo))
            {
                Result.Add(DGPFrom);
                return Result;
            }

            int SCCSelected = 0;
            var RemainList = new List<GroupPossibility>(LOList);
            // Each entry is (node, index of the entry it was reached from). The start uses -1.
            var SearchedList = new List<Tuple<GroupPossibility, int>>();

            SearchedList.Add(new Tuple<GroupPossibility, int>(DGPFrom, -1));
            RemainList.Remove(DGPFrom);

            do
            {
                bool bEnd = false;

                // Each member is tested against the node at the front of the queue.
                for (int CnS = 0; CnS < RemainList.Count; CnS++)
                {
                    GroupPossibility DGP1 = RemainList[CnS];

                    if (SearchedList[SCCSelected].Item1.IsArrowLinkExist(DGP1))
                    {
                        RemainList.Remove(DGP1);
                        // The list shrank at CnS, so the index is stepped back to avoid skipping
                        // the element that moved into that slot.
                        CnS--;
                        SearchedList.Add(new Tuple<GroupPossibility, int>(DGP1, SCCSelected));
                        // The search stops as soon as DGPTo is queued, which makes it the last
                        // entry for the backtrack below.
                        if (DGP1.Equals(DGPTo))
                        {
                            bEnd = true;
                            break;
                        }
                    }
                }

                if (bEnd)
                {
                    break;
                }

                SCCSelected++;

            } while (SCCSelected < SearchedList.Count && RemainList.Count != 0);

            // Backtrack from the last queued entry, which is DGPTo when the search stopped on
            // finding it.
            var RootList = SearchedList[SearchedList.Count - 1];
            while (RootList.Item2 != -1)
            {
                // Example: From→B→To gives [To, mid(B,To), B, mid(From,B)], then From is added and
                // the list reversed: [From, mid, B, mid, To]. k hops give 2k+1 entries.
                Result.Add(RootList.Item1);
                Result.Add(SearchedList[RootList.Item2].Item1.SearchMiddleArrowDGP(RootList.Item1));
                RootList = SearchedList[RootList.Item2];
            }
            Result.Add(DGPFrom);
            Result.Reverse();

            return Result;
        }

        /// <summary>
        /// Same test as IsContainIndirectArrowLink: whether scc is a destination anywhere in the
        /// reach table.
        /// </summary>
        public bool IsLinkedIndirectly( SCCClass scc)
        {
            foreach (Tuple<SCCClass , SCCClass> TSCC in IndirectArrowLinkSCCList)
            {
                if(TSCC.Item1.Equals(scc))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds one node chain from DGPFrom to DGPTo. Within a set it uses SearchConnectionInSCC.
        /// Across sets it follows a single FindWayTo route, leaving each set through a strong link
        /// into a reason set and then a weak link into the next set.
        /// </summary>
        public static List<GroupPossibility> SearchConnection(GroupPossibility DGPFrom, GroupPossibility DGPTo)
        {
            if (DGPFrom.SCC.Equals(DGPTo.SCC))
            {
                return DGPFrom.SCC.SearchConnectionInSCC(DGPFrom, DGPTo);
            }

            if (!DGPFrom.SCC.IsLinkedIndirectly(DGPTo.SCC))
            {
                return null;
            }

            List<GroupPossibility> ConnectionList = new List<GroupPossibility>();
            // The route from FindWayTo is ordered last hop first, so it is reversed to walk from
            // DGPFrom's set outward.
            List<Tuple<SCCClass, List<SCCClass>>> RootList = DGPFrom.SCC.FindWayTo(DGPTo.SCC);
            RootList.Reverse();
            GroupPossibility DGPSelected = DGPFrom;

            foreach (var SCCD in RootList)
            {
                GroupPossibility StrongToDGP = null;
                GroupPossibility WeakToDGP = null;
                GroupPossibility WeakFromDGP = null;
                GroupPossibility StrongFromDGP = null;

                // Only the first reason set of each hop is used. The current node is tried first,
                // so the in-set path can be as short as [DGPSelected].
                StrongToDGP = DGPSelected.IsStrongLinkedToSCCDirectly(SCCD.Item2[0]);
                if (StrongToDGP == null)
                {
                    foreach (GroupPossibility dgp in DGPSelected.SCC.LOList)
                    {
                        StrongToDGP = dgp.IsStrongLinkedToSCCDirectly(SCCD.Item2[0]);
                        if (StrongToDGP != null)
                        {
                            StrongFromDGP = dgp;
                            break;
                        }
                    }
                }
                else
                {
                    StrongFromDGP = DGPSelected;
                }

                // A route from the reach table is expected to have such a link. Without one, the
                // method stops with an exception instead of returning a partial chain.
                if (StrongToDGP == null)
                {
                    throw new InvalidOperationException();
                }

                // In-set path to the strong-link source. Its last node is StrongFromDGP, so the
                // next segment starts across that strong link.
                ConnectionList.AddRange(DGPSelected.SCC.SearchConnectionInSCC(DGPSelected, StrongFromDGP));

                // The same search from the strong-link target: it or another node in its set must
                // be weakly linked into the next set on the route.
                WeakToDGP = StrongToDGP.IsWeakLinkedToSCCDirectly(SCCD.Item1);
                if (WeakToDGP == null)
                {
                    foreach (GroupPossibility dgp in StrongToDGP.SCC.LOList)
                    {
                        WeakToDGP = dgp.IsWeakLinkedToSCCDirectly(SCCD.Item1);
                        if (WeakToDGP != null)
                        {
                            WeakFromDGP = dgp;
                            break;
                        }
                    }
                }
                else
                {
                    WeakFromDGP = StrongToDGP;
                }

                if (WeakToDGP == null)
                {
                    throw new InvalidOperationException();
                }

                // The in-set path from WeakFromDGP to StrongToDGP is reversed so the chain runs
                // from StrongToDGP to WeakFromDGP. The chain then continues across the weak link.
                var TmpList = StrongToDGP.SCC.SearchConnectionInSCC(WeakFromDGP, StrongToDGP);
                TmpList.Reverse();
                ConnectionList.AddRange(TmpList);
                // The weak-link target becomes the entry node of the next set on the route.
                DGPSelected = WeakToDGP;
            }

            // The last segment runs inside the goal set from the entry node to DGPTo.
            ConnectionList.AddRange(DGPTo.SCC.SearchConnectionInSCC(DGPSelected, DGPTo));

            return ConnectionList;
        }

        /// <summary>
        /// Builds the best chain along one route of (set, reason sets) hops, ordered first hop
        /// first. DGPM maps each reachable exit node to its best chain so far from DGPFrom. DGPSCCL
        /// holds, for each reason set of the current hop, the strong pairs (exit node, node in
        /// reason set).
        /// </summary>
        private static List<GroupPossibility> SearchConnectionExFromSCCWay(GroupPossibility DGPFrom, GroupPossibility DGPTo, List<Tuple<SCCClass, List<SCCClass>>> SCCWay)
        {
            //DGPM ; From->To
            var DGPM = new List<Tuple<GroupPossibility, List<GroupPossibility>>>();
            //From->Next , Next->To ; SCC
            var DGPSCCL = new List<List<Tuple<GroupPossibility, GroupPossibility>>>();

            //最初(nLoop==0)
            foreach (var SSCC in SCCWay[0].Item2)
            {
                // First hop: strong pairs from DGPFrom's set into each reason set. The index in
                // DGPSCCL matches the index in the Item2 list, and the loop below relies on that.
                var Tmp1 = SearchSCCStrongConnection(DGPFrom.SCC, SSCC);
                DGPSCCL.Add(Tmp1);
                foreach (var Tmp2 in Tmp1)
                {
                    bool bContain = false;
                    // A node that is the source of several strong links gets only one in-set path
                    // from DGPFrom.
                    foreach (var Tmp3 in DGPM)
                    {
                        if (Tmp3.Item1.Equals(Tmp2.Item1))
                        {
                            bContain = true;
                            break;
                        }
                    }
                    if (bContain) continue;
                    DGPM.Add(new Tuple<GroupPossibility, List<GroupPossibility>>(Tmp2.Item1, DGPFrom.SCC.SearchConnectionInSCC(DGPFrom, Tmp2.Item1)));
                }
            }

            // Each pass moves DGPM from the exits of the previous set to the exits of this hop's
            // set (or to DGPTo on the last hop). Every reason set is tried as the bridge.
            for (int nLoop = 0; nLoop < SCCWay.Count; nLoop++)
            {
                var Tmp1 = SCCWay[nLoop];
                var SCC = Tmp1.Item1;
                var DGPSCCNL = new List<List<Tuple<GroupPossibility, GroupPossibility>>>();
                var DGPMNL = new List<Tuple<GroupPossibility, List<GroupPossibility>>>();
                var VisitStock = new List<GroupPossibility>();
                //最後(nLoop == SCCWay.Count - 1)
                if (nLoop == SCCWay.Count - 1)
                {
                    // On the last hop the only target is DGPTo itself.
                    VisitStock.Add(DGPTo);
                }
                else
                {
                    // Otherwise the targets are the nodes of this set with strong links into any
                    // reason set of the next hop. Their strong pairs are saved for the next pass
                    // in the same index order.
                    var VisitStockB = new HashSet<GroupPossibility>();
                    foreach (var SSCC in SCCWay[nLoop + 1].Item2)
                    {
                        var Tmp2 = SearchSCCStrongConnection(SCC, SSCC);
                        DGPSCCNL.Add(Tmp2);
                        foreach (var Tmp3 in Tmp2)
                        {
                            VisitStockB.Add(Tmp3.Item1);
                        }
                    }
                    VisitStock = VisitStockB.ToList();
                }
                for (int SccSelectIndex = 0; SccSelectIndex < Tmp1.Item2.Count; SccSelectIndex++)
                {
                    var SCCB = Tmp1.Item2[SccSelectIndex];
                    var ToSCCList = DGPSCCL[SccSelectIndex];
                    // Weak pairs (node in reason set, node in this hop's set) are the ways back
                    // out of the reason set.
                    var FromSCCListT = SearchSCCWeakConnection(SCCB, SCC);

                    foreach (GroupPossibility DGP1 in VisitStock)
                    {
                        List<GroupPossibility> BetterRootList = null;

                        foreach (var ToSCC in ToSCCList)
                        {
                            Tuple<GroupPossibility, List<GroupPossibility>> DGPM2 = null;
                            //通過エリアの選定(FromSCCを求める)
                            foreach (var DGPM1 in DGPM)
                            {
                                // No break here, so if a node appears more than once in DGPM, the
                                // last matching entry is used.
                                if (DGPM1.Item1.Equals(ToSCC.Item1))
                                {
                                    DGPM2 = DGPM1;
                                }
                            }

                            if (DGPM2 != null)
                            {
                                foreach (var FromSCC in FromSCCListT)
                                {
                                    //SCC間接続(DGP同士)
                                    //DGPFrom内接続、FromからTo接続、TofromからGoal接続
                                    List<GroupPossibility> SCCConnection = new List<GroupPossibility>();

                                    // The in-reason-set path from the weak-link source to the
                                    // strong-link target is reversed, so the joined chain runs
                                    // strong target → weak source → weak target → DGP1.
                                    var SCCA = ToSCC.Item2.SCC.SearchConnectionInSCC(FromSCC.Item1, ToSCC.Item2);
                                    SCCA.Reverse();

                                    var SCCBList = (FromSCC.Item2.SCC.SearchConnectionInSCC(FromSCC.Item2, DGP1));

                                    SCCConnection.AddRange(DGPM2.Item2);
                                    SCCConnection.AddRange(SCCA);
                                    SCCConnection.AddRange(SCCBList);

                                    if (BetterRootList == null)
                                    {
                                        BetterRootList = SCCConnection;
                                    }
                                    else
                                    {
                                        // Among every strong/weak pair for this target, the
                                        // shorter chain, or the one with fewer repeated nodes, is
                                        // kept.
                                        BetterRootList = SelectBetterConnection(BetterRootList, SCCConnection);
                                    }
                                }
                            }
                        }
                        if (BetterRootList != null)
                        {
                            // One entry per target and bridging reason set, so the same node can
                            // appear several times in the new map.
                            DGPMNL.Add(new Tuple<GroupPossibility, List<GroupPossibility>>(DGP1, BetterRootList));
                        }
                    }
                }
                // The new map and the new strong pairs replace the old ones before the next hop.
                DGPM = DGPMNL;
                DGPSCCL = DGPSCCNL;
            }

            // After the last hop every entry is for DGPTo. An empty map means no bridge worked,
            // and the method throws instead of returning null.
            if (DGPM.Count == 0)
            {
                throw new InvalidOperationException();
            }
            if ((object)DGPM[0].Item1 != (object)DGPTo)
            {
                throw new InvalidOperationException();
            }
            // Only the first DGPTo entry is returned, which is the chain found through the first
            // reason set that gave a result.
            return DGPM[0].Item2;
        }

        /// <summary>
        /// Like SearchConnection, but it builds a chain along every route from FindWayToEx and
        /// keeps the best one according to SelectBetterConnection.
        /// </summary>
        public static List<GroupPossibility> SearchConnectionEx(GroupPossibility DGPFrom, GroupPossibility DGPTo)
        {
            if (DGPFrom.SCC.Equals(DGPTo.SCC))
            {
                return DGPFrom.SCC.SearchConnectionInSCC(DGPFrom, DGPTo);
            }

            if (!DGPFrom.SCC.IsLinkedIndirectly(DGPTo.SCC))
            {
                return null;
            }

            List<GroupPossibility> ConnectionList = null;
            foreach (var WayList in DGPFrom.SCC.FindWayToEx(DGPTo.SCC))
            {
                // Routes come back last hop first. Reversing puts them into the first-hop-first
                // order that SearchConnectionExFromSCCWay indexes.
                WayList.Reverse();
                if (ConnectionList == null)
                {
                    ConnectionList = SearchConnectionExFromSCCWay(DGPFrom, DGPTo, WayList);
                }
                else
                {
                    ConnectionList = SelectBetterConnection(ConnectionList, SearchConnectionExFromSCCWay(DGPFrom, DGPTo, WayList));
                }
            }

            return ConnectionList;
        }

        /// <summary>
        /// The shorter list wins. For equal lengths it counts index pairs holding the same node,
        /// and fewer wins. A full tie returns RootA. Example: [A,B,A,C] has one repeat and
        /// [A,B,C,D] none, so RootB is chosen.
        /// </summary>
        private static List<GroupPossibility> SelectBetterConnection(List<GroupPossibility> RootA, List<GroupPossibility> RootB)
        {
            if (RootA.Count > RootB.Count) return RootB;
            if (RootA.Count < RootB.Count) return RootA;
            //Aの循環回数
            int i = 0;
            for (int CnA1 = 0; CnA1 < RootA.Count - 1; CnA1++)
            {
                GroupPossibility DGP = RootA[CnA1];
                for (int CnA2 = CnA1 + 1; CnA2 < RootA.Count; CnA2++)
                {
                    if (RootA[CnA2].Equals(DGP)) i++;
                }
            }
            //Bの循環回数
            int j = 0;
            for (int CnB1 = 0; CnB1 < RootB.Count - 1; CnB1++)
            {
                GroupPossibility DGP = RootB[CnB1];
                for (int CnB2 = CnB1 + 1; CnB2 < RootB.Count; CnB2++)
                {
                    if (RootB[CnB2].Equals(DGP)) j++;
                }
            }

            if (i > j) return RootB;
            return RootA;
        }

        /// <summary>
        /// All (node in SCCA, node in SCCB) pairs where the first lists the second in
        /// StrongLinkClass. The order follows HashSet enumeration.
        /// </summary>
        private static List<Tuple<GroupPossibility, GroupPossibility>> SearchSCCStrongConnection(SCCClass SCCA, SCCClass SCCB)
        {
            List<Tuple<GroupPossibility, GroupPossibility>> ResultList = new List<Tuple<GroupPossibility, GroupPossibility>>();

            foreach (GroupPossibility dgp1 in SCCA.LOList)
            {
                foreach (GroupPossibility dgp2 in SCCB.LOList)
                {
                    if (dgp1.StrongLinkClass.Contains(dgp2))
                    {
                        ResultList.Add(new Tuple<GroupPossibility, GroupPossibility>(dgp1, dgp2));
                    }
                }
            }

            return ResultList;
        }

        /// <summary>
        /// Same as SearchSCCStrongConnection but tests WeakLinkClass.
        /// </summary>
        private static List<Tuple<GroupPossibility, GroupPossibility>> SearchSCCWeakConnection(SCCClass SCCA, SCCClass SCCB)
        {
            List<Tuple<GroupPossibility, GroupPossibility>> ResultList = new List<Tuple<GroupPossibility, GroupPossibility>>();

            foreach (GroupPossibility dgp1 in SCCA.LOList)
            {
                foreach (GroupPossibility dgp2 in SCCB.LOList)
                {
                    if (dgp1.WeakLinkClass.Contains(dgp2))
                    {
                        ResultList.Add(new Tuple<GroupPossibility, GroupPossibility>(dgp1, dgp2));
                    }
                }
            }

            return ResultList;
        }

        /// <summary>
        /// Deduction from a loop through this set and its shadow. Without navigation it disables
        /// common possibilities directly. With navigation it builds a loop chain for each
        /// qualifying member pair and either processes it at once or keeps the best candidate.
        /// bCloseLimit restricts the work to pairs joined by a weak link.
        /// </summary>
        public InputResult CompleteLoop(bool bCloseLimit, bool bNavigation, bool bOutput, bool bAlert, LinkTechNames LTN)
        {
            // Of a set and its shadow, only the one with the smaller number continues, so each
            // pair is analysed once.
            if (ShadowSCC != null && nSCCNumber > ShadowSCC.nSCCNumber)
            {
                //SCCを対にして2回解析してしまうのを防ぐため
                //自身のSCC番号が影SCCのSCC番号より大きい場合は2回目なので解析を中断する
                return InputResult.NotChanged;
            }

            if (LOList.Count == 1 || ShadowSCC == null) return InputResult.NotChanged;

            List<GroupPossibility> RootList = new List<GroupPossibility>();

            string ChainName = "";
            LinkNavigationType LNT = LinkNavigationType.ALSALC;

            // Any other technique value keeps the empty label and ALSALC navigation type.
            switch (LTN)
            {
                case LinkTechNames.Xchain:
                    LNT = LinkNavigationType.StrongWeak;
                    ChainName = "X-chain:";
                    break;
                case LinkTechNames.AIC:
                    LNT = LinkNavigationType.StrongWeak;
                    ChainName = "Nice Loop/Alternate Inference Chain:";
                    break;
                case LinkTechNames.XYchain:
                    LNT = LinkNavigationType.StrongWeak;
                    ChainName = "XY-chain:";
                    break;
                case LinkTechNames.ALSALCChain:
                    LNT = LinkNavigationType.ALSALC;
                    ChainName = "ALS/ALC-chain:";
                    break;
            }

            Tuple<List<GroupPossibility>, Tuple<HashSet<PossibilityObject>, List<Tuple<GroupPossibility, GroupPossibility, List<PossibilityObject>>>>, int> PreData = null;

            if (!bNavigation)
            {
                if (!bCloseLimit)
                {
                    // Possibilities seen from both this set and its shadow. Each one still
                    // possible is disabled.
                    var CommonPOList = LookAtPOList.Intersect(ShadowSCC.LookAtPOList);
                    InputResult Result = InputResult.NotChanged;
                    if (CommonPOList.Count() == 0) return InputResult.NotChanged;
                    foreach (var PO in CommonPOList)
                    {
                        if (PO.bPossible)
                        {
                            var IR = PO.Disable();
                            switch (IR)
                            {
                                case InputResult.Success:
                                    Result = InputResult.Success;
                                    break;
                                case InputResult.Error:
                                    // The first Disable error ends the method at once, and any
                                    // remaining possibilities are left as they are.
                                    if (bAlert) BS.DW.ShowAlert("「完全ループ」で" + PO.ToString() + "を否定する際にエラーが発生しました。", "解析エラー");
                                    return InputResult.Error;
                            }
                        }
                    }
                    return Result;
                }
                else
                {
                    InputResult Result = InputResult.NotChanged;
                    foreach (var DGP in LOList)
                    {
                        foreach (var DGP2 in ShadowSCC.LOList)
                        {
                            // Only pairs joined by a weak link count here. Their common
                            // possibilities go to Disable without a bPossible check.
                            if (DGP.WeakLinkClass.Contains(DGP2))
                            {
                                foreach (var PO in DGP.LookAtPOList.Intersect(DGP2.LookAtPOList))
                                {
                                    var IR = PO.Disable();
                                    switch (IR)
                                    {
                                        case InputResult.Success:
                                            Result = InputResult.Success;
                                            break;
                                        case InputResult.Error:
                                            if (bAlert) BS.DW.ShowAlert("「完全ループ」で" + PO.ToString() + "を否定する際にエラーが発生しました。" , "解析エラー");
                                            return InputResult.Error;
                                    }
                                }
                            }
                        }
                    }
                    return Result;
                }

            }

            foreach (var DGP1 in LOList)
            {
                foreach (var DGP2 in ShadowSCC.LOList)
                {
                    // Under bCloseLimit, pairs without a weak link are skipped, the same rule the
                    // non-navigation branch uses.
                    if (bCloseLimit && DGP1.WeakLinkClass.Contains(DGP2) == false)
                    {
                        continue;
                    }

                    // A pair is analysed only if at least one still-possible possibility is seen
                    // by both nodes.
                    if (SearchDisablePOList(DGP1, DGP2).Count == 0)//否定すべき可能性があることが前提
                    {
                        continue;
                    }
                    RootList.Clear();
                    GroupPossibility ToLink = null;
                    GroupPossibility FromLink = null;
                    if (bCloseLimit)
                    {
                        // The entry in DGP1's ReverseArrowLinkClass whose SubLO is DGP2 supplies
                        // ToLink. Because FromLink is DGP1, the return path is just [DGP1].
                        foreach (var LD in DGP1.ReverseArrowLinkClass)
                        {
                            if (LD.SubLO.Equals(DGP2))
                            {
                                ToLink = LD.MainLO;
                                break;
                            }
                        }
                        if (ToLink == null)
                        {
                            if (bAlert) BS.DW.ShowAlert("「完全ループ」で" + DGP2.ToString() + "へのリンク経路が見つかりませんでした。", "解析エラー");
                            return InputResult.Error;
                        }
                        FromLink = DGP1;
                    }
                    else
                    {
                        // Otherwise any arrow link inside this set whose middle node is DGP2 is
                        // used: its source becomes ToLink and its MainLO becomes FromLink.
                        foreach (var tmpD in LOList)
                        {
                            foreach (var LD in tmpD.ArrowLinkClass)
                            {
                                if (LD.SubLO.Equals(DGP2) && LOList.Contains(LD.MainLO))
                                {
                                    ToLink = tmpD;
                                    FromLink = LD.MainLO;
                                    break;
                                }
                            }
                            if (FromLink != null)
                            {
                                break;
                            }
                        }
                        if (FromLink == null)
                        {
                            if (bAlert) BS.DW.ShowAlert("「完全ループ」で" + DGP2.ToString() + "への強いリンク経路が見つかりませんでした。" , "解析エラー");
                            return InputResult.Error;
                        }
                    }

                    // The loop is DGP1 ⇒ ToLink, DGP2, FromLink ⇒ DGP1. It always starts and ends
                    // with DGP1.
                    RootList.AddRange(SearchConnectionInSCC(DGP1, ToLink));
                    RootList.Add(DGP2);
                    RootList.AddRange(SearchConnectionInSCC(FromLink, DGP1));
                    var CLoopDisablePO = GetDisablePOListByCompleteLoop(RootList, bCloseLimit);

                    bool bCombo = true;
                    // Symmetric-loop test: length 3, 7, 11… and equal to itself reversed. Example:
                    // [D1,m,X,D2,X,m,D1] has length 7 and is a palindrome.
                    if ((RootList.Count - 3) % 4 != 0)
                    {
                        bCombo = false;
                    }
                    if (bCombo)
                    {
                        for (int CnL = 0; CnL < (RootList.Count / 2); CnL++)
                        {
                            if (!RootList[CnL].Equals(RootList[RootList.Count - 1 - CnL]))
                            {
                                bCombo = false;
                                break;
                            }
                        }
                    }
                    if (bCombo)
                    {
                        //RootListは左右対象で中心にDGP2があり、双方から伸びるリンクが同一かつ奇数
                        NavigationDataSet NDS = new NavigationDataSet(BS);
                        // The third argument is true, so a failed yield shows an alert whatever
                        // this method's bAlert says.
                        if (SetYieldNDS(NDS, RootList, true) == InputResult.Error)
                        {
                            return InputResult.Error;
                        }
                        var tmpL = new List<GroupPossibility>();
                        // Half of the loop up to and including the centre DGP2. For length 7 that
                        // is entries 0–3, a chain from DGP1 to DGP2.
                        for (int CnL = 0; CnL < ((RootList.Count / 2) + 1); CnL++)
                        {
                            tmpL.Add(RootList[CnL]);
                        }
                        var tmpPO = SearchDisablePOList(DGP1, DGP2);
                        if (bOutput && CreateWeakLinkNavigationData(NDS, tmpL, tmpPO, ChainName, LNT, bAlert) == InputResult.Error)
                        {
                            return InputResult.Error;
                        }
                        // Each possibility gets the navigation set before Disable. A Success
                        // result is returned even if no possibility changed.
                        foreach (var PO in tmpPO)
                        {
                            PO.AddNDS(NDS);
                            var IR = PO.Disable();
                            if (IR == InputResult.Error)
                            {
                                if (bAlert) BS.DW.ShowAlert("「弱いリンクによる不完全ループ」で" + PO.ToString() + "を否定する際にエラーが発生しました。" , "解析エラー");
                                return InputResult.Error;
                            }
                        }
                        NDS.AddEO(new DeletePossibilityEditOrder(tmpPO));

                        return InputResult.Success;
                    }
                    else//いずれかのリンク終点部が複数回かぶる場合はループを解析しない
                    {
                        // Counts index pairs holding the same node. The shared ends of the loop
                        // (DGP1) always add at least one.
                        int nSameDGPNum = 0;
                        for (int CnL = 0; CnL < RootList.Count - 1; CnL++)
                        {
                            for (int CnL2 = CnL + 1; CnL2 < RootList.Count; CnL2++)
                            {
                                if (RootList[CnL].Equals(RootList[CnL2]))
                                {
                                    nSameDGPNum++;
                                }
                            }
                        }
                        // A count of 1 means the only repeat is the closing DGP1, so this loop is
                        // processed at once.
                        if (nSameDGPNum == 1)//繋がりが一箇所で重複していてもループーを解析可能な時
                        {
                            return ProcessByCompleteLoopNavi(RootList, CLoopDisablePO, ChainName, LNT, bOutput, bAlert);
                        }

                        //最もループが短く、ループが同一のDGPを通っていないものを保存
                        if (PreData == null)
                        {
                            // Candidates with fewer repeats win, and for equal repeats the shorter
                            // loop wins. The first candidate found is kept when everything is
                            // equal.
                            PreData = new Tuple<List<GroupPossibility>, Tuple<HashSet<PossibilityObject>, List<Tuple<GroupPossibility, GroupPossibility, List<PossibilityObject>>>>, int>(RootList, CLoopDisablePO, nSameDGPNum);
                        }
                        else if (PreData.Item3 > nSameDGPNum)
                        {
                            PreData = new Tuple<List<GroupPossibility>, Tuple<HashSet<PossibilityObject>, List<Tuple<GroupPossibility, GroupPossibility, List<PossibilityObject>>>>, int>(RootList, CLoopDisablePO, nSameDGPNum);
                        }
                        else if (PreData.Item3 == nSameDGPNum && PreData.Item1.Count > RootList.Count)
                        {
                            PreData = new Tuple<List<GroupPossibility>, Tuple<HashSet<PossibilityObject>, List<Tuple<GroupPossibility, GroupPossibility, List<PossibilityObject>>>>, int>(RootList, CLoopDisablePO, nSameDGPNum);
                        }
                        // A new list is needed because RootList.Clear() at the top of the loop
                        // would otherwise empty the list stored in PreData.
                        RootList = new List<GroupPossibility>();
                    }
                }
            }

            // Reached only when no loop had exactly one repeat. The best kept candidate is
            // processed.
            if (PreData != null)
            {
                return ProcessByCompleteLoopNavi(PreData.Item1, PreData.Item2, ChainName, LNT, bOutput, bAlert);
            }

            return InputResult.NotChanged;
        }

        /// <summary>
        /// Adds the loop's yields to a new navigation set and, if bOutput, an explanation step for
        /// each disable group and a final summary. It then disables every possibility in
        /// DisablePOData.Item2, stopping at the first error.
        /// </summary>
        public InputResult ProcessByCompleteLoopNavi(List<GroupPossibility> LinkList , Tuple<HashSet<PossibilityObject>,
            List<Tuple<GroupPossibility,GroupPossibility,List<PossibilityObject>>>> DisablePOData ,string sTechName , LinkNavigationType LNT , bool bOutput ,bool bAlert  )
        {
            NavigationDataSet NDS = new NavigationDataSet(BS);
            if (SetYieldNDS(NDS, LinkList, true) == InputResult.Error)
            {
                return InputResult.Error;
            }

            if (bOutput)
            {
                ALSALCChain Chain = new ALSALCChain(LinkList, BS, 0);
                Chain.CreatenNavigationData(NDS, LNT);
                NavigationData DataA = Chain.GetChainNavigationData();

                DataA.sTitle = sTechName + "完全ループの完成";
                DataA.sContent = "以上により、強いリンクと弱いリンクが交互に繋がり、環状構造を形成することが分かりました。\n" +
                    Chain.ToString();
                NDS.AddND(DataA);

                // Every group comes from GetDisablePOListByCompleteLoop, which adds only non-empty
                // lists, so Item3[0] always exists.
                foreach (var data in DisablePOData.Item2)
                {
                    DataA = Chain.GetChainNavigationData();
                    DataA.AddLineData(data.Item1, data.Item3[0].GetDGP(), NavigationLineType.ExplanationLink);
                    DataA.AddLineData(data.Item2, data.Item3[0].GetDGP(), NavigationLineType.ExplanationLink);
                    DataA.sTitle = sTechName + "完全ループ：" + data.Item3[0].ToString() + "の否定";
                    DataA.sContent = "ここで、" + data.Item3[0].ToString() + "に注目します。\nこの可能性は、" + data.Item1 + "、" + data.Item2 +
                        "両方から見られています。\n" + data.Item1 + "、" + data.Item2 + "は両方とも先程のループの構成要素です。\nこのとき、" + data.Item3[0].ToString() +
                        "は否定されます。\n検出されたループ：\n" + Chain.ToString();
                    DataA.AddPossibilityColor(data.Item3[0], ColorSelector.DenyPossibilityColor);
                    NDS.AddND(DataA);
                    if (data.Item3.Count > 1)
                    {
                        DataA = Chain.GetChainNavigationData();
                        DataA.sTitle = sTechName + "完全ループ：その他の可能性の否定";
                        DataA.sContent = "同様に、" + data.Item1 + "と" + data.Item2 + "の双方から見られる、以下の可能性が否定されます。\n" +
                            data.Item3.ListToString() + "\n検出されたループ：\n" + Chain.ToString();
                        DataA.AddPossibilityColor(data.Item3, ColorSelector.DenyPossibilityColor);
                        NDS.AddND(DataA);
                    }
                }
                DataA = Chain.GetChainNavigationData();
                DataA.sTitle = sTechName + "完全ループ(結論)";
                DataA.sContent = "完全ループが検出されました。このループにより、以下の全ての可能性は否定されます。\n" +
                    DisablePOData.Item1.ListToString() + "\n検出されたループ：\n" + Chain.ToString();
                DataA.AddPossibilityColor(DisablePOData.Item1, ColorSelector.DenyPossibilityColor);
                NDS.AddND(DataA);
            }

            InputResult Result;

            foreach (var data in DisablePOData.Item2)
            {
                // The edit order is added before the group's possibilities are disabled. A Success
                // result is returned even when nothing changed.
                NDS.AddEO(new DeletePossibilityEditOrder(data.Item3));
                foreach (var PO in data.Item3)
                {
                    Result = PO.Disable();
                    if (Result == InputResult.Error)
                    {
                        if (bAlert) BS.DW.ShowAlert("「完全ループ」で" + PO.ToString() + "を否定する際にエラーが発生しました。", "解析エラー");
                        return InputResult.Error;
                    }
                    PO.AddNDS(NDS);
                }
            }

            return InputResult.Success;
        }

        /// <summary>
        /// Returns the set of possibilities to disable and the groups (two loop nodes,
        /// possibilities seen by both). A possibility joins only the first group that finds it and
        /// must still be possible.
        /// </summary>
        public Tuple<HashSet<PossibilityObject>,List<Tuple<GroupPossibility,GroupPossibility,List<PossibilityObject>>>> GetDisablePOListByCompleteLoop ( List<GroupPossibility> LinkList , bool bCloseLimit )
        {
            var DisPOList2 = new List<Tuple<GroupPossibility, GroupPossibility, List<PossibilityObject>>>();
            HashSet<PossibilityObject> DisPOList1 = new HashSet<PossibilityObject>();

            if (bCloseLimit)
            {
                // Under bCloseLimit, pairs (1,2), (3,4), … are checked. Example: length 7 gives
                // pairs (1,2), (3,4) and (5,6).
                for (int nLoop = 0; nLoop + 2 < LinkList.Count; nLoop += 2)
                {
                    var DisPOList3 = new List<PossibilityObject>();
                    foreach (var tmpPO in LinkList[nLoop + 1].LookAtPOList.Intersect(LinkList[nLoop + 2].LookAtPOList))
                    {
                        if (tmpPO.bPossible && DisPOList1.Contains(tmpPO) == false)
                        {
                            DisPOList3.Add(tmpPO);
                            DisPOList1.Add(tmpPO);
                        }
                    }
                    if (DisPOList3.Count != 0)
                    {
                        DisPOList2.Add(new Tuple<GroupPossibility, GroupPossibility, List<PossibilityObject>>(LinkList[nLoop + 2], LinkList[nLoop + 1], DisPOList3));
                    }
                }
            }
            else
            {
                // Otherwise every even index is paired with every odd index. Example: length 5
                // gives evens 0, 2, 4 against odds 1, 3, which is six pairs.
                for (int n1 = 0; n1 < LinkList.Count; n1 += 2)
                {
                    for (int n2 = 1; n2 < LinkList.Count; n2 += 2)
                    {
                        var DisPOList3 = new List<PossibilityObject>();
                        foreach (var tmpPO in LinkList[n1].LookAtPOList.Intersect(LinkList[n2].LookAtPOList))
                        {
                            if (tmpPO.bPossible && DisPOList1.Contains(tmpPO) == false)
                            {
                                DisPOList3.Add(tmpPO);
                                DisPOList1.Add(tmpPO);
                            }
                        }
                        if (DisPOList3.Count != 0)
                        {
                            DisPOList2.Add(new Tuple<GroupPossibility, GroupPossibility, List<PossibilityObject>>(LinkList[n1], LinkList[n2], DisPOList3));
                        }
                    }
                }
            }

            return new Tuple<HashSet<PossibilityObject>, List<Tuple<GroupPossibility, GroupPossibility, List<PossibilityObject>>>>(DisPOList1, DisPOList2);
        }

        /// <summary>
        /// Possibilities seen by both nodes that are still possible. CompleteLoop uses it as a gate
        /// and as the list to disable.
        /// </summary>
        private List<PossibilityObject> SearchDisablePOList(GroupPossibility DGP1 , GroupPossibility DGP2)
        {
            List<PossibilityObject> Result = new List<PossibilityObject>();
            foreach (var PO in DGP1.LookAtPOList.Intersect(DGP2.LookAtPOList))
            {
                if (PO.bPossible)
                {
                    Result.Add(PO);
                }
            }
            return Result;
        }

        /// <summary>
        /// Pairs entries (0,1), (2,3), … and finds the ALSALCBase linking each pair. The distinct
        /// ones add their ReasonNDSList as yields. For an odd length the last entry is left
        /// unpaired. A missing link returns Error.
        /// </summary>
        private InputResult SetYieldNDS(NavigationDataSet NDS , List<GroupPossibility> LinkList , bool bAlert )
        {
            //ALSの前提ノードを登録
            HashSet<ALSALCBase> ALSList = new HashSet<ALSALCBase>();

            for (int nLoop = 0; nLoop + 1 < LinkList.Count; nLoop += 2)
            {
                var tmpALS = LinkList[nLoop].SearchALSALC(LinkList[nLoop + 1]);
                if (tmpALS != null)
                {
                    ALSList.Add(tmpALS);
                }
                else
                {
                    if (bAlert) BS.DW.ShowAlert("ナビゲーションの依存関係処理のため、" + LinkList[nLoop].ToString() + "と" + LinkList[nLoop + 1].ToString() + "とを強いリンクで結ぼうとしましたが、接続根拠が見つかりませんでした。" , "解析エラー");
                    return InputResult.Error;
                }
            }

            foreach (var ALS in ALSList)
            {
                NDS.AddYieldNDS(ALS.ReasonNDSList);
            }

            return InputResult.Success;
        }

        /// <summary>
        /// Strong-link deduction: a strong link from a member DGP1 into a reachable target set
        /// closes a loop back to DGP1. If DGP1 has one possibility, that possibility is set as the
        /// answer; otherwise every still-possible possibility in DGP1's LookAtPOList is disabled.
        /// Only the first member that qualifies is acted on.
        /// </summary>
        public InputResult StrongLink(SCCClass SCCTarget, bool bNavigation, bool bOutput, bool bAlert, LinkTechNames LTN)
        {
            if (IsContainIndirectArrowLink(SCCTarget) == false)
            {
                return InputResult.NotChanged;
            }

            GroupPossibility DGP1 = null;
            GroupPossibility DGP2 = null;

            foreach (GroupPossibility DGP in LOList)
            {
                foreach (GroupPossibility DGP3 in SCCTarget.LOList)
                {
                    // No break, so for a given member the last strong partner found in the target
                    // set is the one kept.
                    if (DGP.StrongLinkClass.Contains(DGP3))
                    {
                        DGP1 = DGP;
                        DGP2 = DGP3;
                    }
                }
                if (DGP1 != null && DGP2 != null)
                {
                    var DisablePOList2 = new List<PossibilityObject>();
                    foreach (var PO in DGP1.LookAtPOList)
                    {
                        if (PO.bPossible)
                        {
                            DisablePOList2.Add(PO);
                        }
                    }

                    // A member acts only if it has exactly one possibility or something to
                    // disable. Otherwise the search goes on to the next member.
                    if (DGP1.PossibilityObjectList.Count == 1 || DisablePOList2.Count >= 1)
                    {
                        NavigationDataSet NDS = null;
                        if (bNavigation)
                        {
                            // The chain runs from DGP1 to DGP2, and appending its first node
                            // (DGP1) closes it back to DGP1.
                            var RootList = SearchConnectionEx(DGP1, DGP2);
                            RootList.Add(RootList[0]);

                            NDS = new NavigationDataSet(BS);
                            if (SetYieldNDS(NDS, RootList, true) == InputResult.Error)
                            {
                                return InputResult.Error;
                            }

                            if (DGP1.PossibilityObjectList.Count == 1)
                            {
                                NDS.AddEO(new SetAnswerEditOrder(DGP1.PossibilityObjectList.ElementAt(0)));
                            }
                            else
                            {
                                NDS.AddEO(new DeletePossibilityEditOrder(DisablePOList2));
                                foreach (var PO in DisablePOList2)
                                {
                                    PO.AddNDS(NDS);
                                }
                            }

                            if (bOutput)
                            {
                                string ChainName = "";
                                LinkNavigationType LNT = LinkNavigationType.ALSALC;

                                switch (LTN)
                                {
                                    case LinkTechNames.Xchain:
                                        LNT = LinkNavigationType.StrongWeak;
                                        ChainName = "X-chain:";
                                        break;
                                    case LinkTechNames.AIC:
                                        LNT = LinkNavigationType.StrongWeak;
                                        ChainName = "Nice Loop/Alternate Inference Chain:";
                                        break;
                                    case LinkTechNames.XYchain:
                                        LNT = LinkNavigationType.StrongWeak;
                                        ChainName = "XY-chain:";
                                        break;
                                    case LinkTechNames.ALSALCChain:
                                        LNT = LinkNavigationType.ALSALC;
                                        ChainName = "ALS/ALC-chain:";
                                        break;
                                }
                                var Chain = new ALSALCChain(RootList, BS, 0);
                                Chain.CreatenNavigationData(NDS, LNT);
                                if (DGP1.PossibilityObjectList.Count == 1)
                                {
                                    var Answer = DGP1.PossibilityObjectList.ElementAt(0);
                                    NavigationData DataA = Chain.GetChainNavigationData();
                                    DataA.sTitle = ChainName + "強いリンクによる不完全ループ（結論）";
                                    DataA.sContent = "下に示すようなリンクが見つかりました。\n" +
                                        "このリンク起点と終点が同一のもの(" + DGP1.ToString() + ")になっており、また強いリンクで始まり強いリンクで終わっています。\n" +
                                        "このことは、" + Answer.Button.ToString() + "(緑で示したマス)に" + Answer.nNumber.ToString() + "が入ることを示しています。\n" +
                                        Chain.ToString();
                                    DataA.AddButtonColor(Answer.Button, ColorSelector.MainColor_Green);
                                    DataA.AddPossibilityColor(Answer, ColorSelector.AnswerPossibilityColor);
                                    NDS.AddND(DataA);
                                    // Flagged before SetAnswer runs. The non-output branch below
                                    // sets the same flag.
                                    BS.bInputOccurred = true;
                                }
                                else
                                {
                                    NavigationData DataA = Chain.GetChainNavigationData();
                                    DataA.sTitle = ChainName + "強いリンクによる不完全ループ（結論）";
                                    DataA.sContent = "下に示すようなリンクが見つかりました。\n" +
                                        "このリンク起点と終点が同一のもの(" + DGP1.ToString() + ")になっており、また強いリンクで始まり強いリンクで終わっています。\n" +
                                        "このことは、" + DGP1.ToString() + "の中に、少なくとも一つは解となるものが含まれているものがあることを示しています。\n" +
                                        "すると、" + DGP1.ToString() + "を全て否定することはできません。\n" +
                                        "以上より、" + DisablePOList2.ListToString() + "は否定されます。" +
                                        Chain.ToString();
                                    DataA.AddPossibilityColor(DisablePOList2, ColorSelector.DenyPossibilityColor);
                                    NDS.AddND(DataA);
                                }
                            }
                            else if (DGP1.PossibilityObjectList.Count == 1)
                            {
                                BS.bInputOccurred = true;
                            }
                        }
                        // Results from SetAnswer other than Success or Error fall through to the
                        // final return, which also reports Success.
                        if (DGP1.PossibilityObjectList.Count == 1)
                        {
                            //解が確定している時
                            var Result = DGP1.PossibilityObjectList.ElementAt(0).SetAnswer();
                            switch (Result)
                            {
                                case InputResult.Success:
                                    return InputResult.Success;
                                case InputResult.Error:
                                    if (bAlert) BS.DW.ShowAlert("「強いリンクによる不完全ループ」で" + DGP1.PossibilityObjectList.ElementAt(0).ToString() + "を解として確定する際にエラーが発生しました。", "解析エラー");
                                    return InputResult.Error;
                            }
                            return InputResult.Success;
                        }
                        else
                        {
                            //解の絞り込みが進んだ時
                            InputResult Result2 = InputResult.NotChanged;
                            foreach (var PO in DisablePOList2)
                            {
                                if (NDS != null) PO.AddNDS(NDS);
                                var IR = PO.Disable();
                                switch (IR)
                                {
                                    case InputResult.Success:
                                        Result2 = InputResult.Success;
                                        break;
                                    case InputResult.Error:
                                        if (bAlert) BS.DW.ShowAlert("「強いリンクによる不完全ループ」で" + PO.ToString() + "を否定する際にエラーが発生しました。", "解析エラー");
                                        return InputResult.Error;
                                }
                            }
                            return InputResult.Success;
                        }
                    }
                }
                // Reset so the next member starts with no partner left over from this one.
                DGP1 = null;
                DGP2 = null;
            }
            return InputResult.NotChanged;
        }

        /// <summary>
        /// Weak-link deduction: for a node tDGP2 strongly linked to a node of the target set, any
        /// still-possible possibility seen by both tDGP2 and a member here is disabled. Only the
        /// first non-empty set of possibilities found is processed.
        /// </summary>
        public InputResult WeakLink(SCCClass SCCTarget, bool bNavigation, bool bOutput, bool bAlert, LinkTechNames LTN)
        {
            if (IsContainIndirectArrowLink(SCCTarget) == false)
            {
                return InputResult.NotChanged;
            }

            foreach (var tDGP in SCCTarget.LOList)
            {


                foreach (var tDGP2 in tDGP.StrongLinkClass)
                {
                    foreach (var RDGP in LOList)
                    {
                        var CommonPOList = tDGP2.LookAtPOList.Intersect(RDGP.LookAtPOList);
                        var DisablePOList = new List<PossibilityObject>();
                        foreach (var PO in CommonPOList)
                        {
                            if (PO.bPossible)
                            {
                                DisablePOList.Add(PO);
                            }
                        }
                        NavigationDataSet NDS = null;
                        if (DisablePOList.Count() != 0)
                        {
                            if (bNavigation)
                            {
                                string ChainName = "";
                                LinkNavigationType LNT = LinkNavigationType.ALSALC;
                                switch (LTN)
                                {
                                    case LinkTechNames.Xchain:
                                        LNT = LinkNavigationType.StrongWeak;
                                        ChainName = "X-chain:";
                                        break;
                                    case LinkTechNames.AIC:
                                        LNT = LinkNavigationType.StrongWeak;
                                        ChainName = "Nice Loop/Alternate Inference Chain:";
                                        break;
                                    case LinkTechNames.XYchain:
                                        LNT = LinkNavigationType.StrongWeak;
                                        ChainName = "XY-chain:";
                                        break;
                                    case LinkTechNames.ALSALCChain:
                                        LNT = LinkNavigationType.ALSALC;
                                        ChainName = "ALS/ALC-chain:";
                                        break;
                                }
                                // The chain runs from the member RDGP to tDGP, and appending tDGP2
                                // makes RDGP and tDGP2 its two ends, which both see the disabled
                                // possibilities.
                                var RootList = SearchConnectionEx(RDGP, tDGP);
                                RootList.Add(tDGP2);
                                NDS = new NavigationDataSet(BS);
                                if (SetYieldNDS(NDS, RootList, true) == InputResult.Error)
                                {
                                    return InputResult.Error;
                                }
                                NDS.AddEO(new DeletePossibilityEditOrder(DisablePOList));
                                foreach (var PO in DisablePOList)
                                {
                                    PO.AddNDS(NDS);
                                }

                                if (bOutput && CreateWeakLinkNavigationData(NDS, RootList, DisablePOList, ChainName, LNT, bAlert) == InputResult.Error)
                                {
                                    return InputResult.Error;
                                }
                            }
                            // The method returns after the first non-empty group, so later
                            // member/target combinations are not checked in this call.
                            foreach (var PO2 in DisablePOList)
                            {
                                if (NDS != null) PO2.AddNDS(NDS);
                                var Result2 = PO2.Disable();
                                if (Result2 == InputResult.Error)
                                {
                                    if (bAlert) BS.DW.ShowAlert("「弱いリンクによる不完全ループ」で" + PO2.ToString() + "を否定する際にエラーが発生しました。", "解析エラー");
                                    return InputResult.Error;
                                }
                            }
                            return InputResult.Success;
                        }
                    }
                }
            }

            return InputResult.NotChanged;
        }

        /// <summary>
        /// Turns a chain and its disabled possibilities into explanation steps: the first
        /// possibility with lines to both chain ends, then an optional step listing all of them,
        /// then a summary. Callers pass the list only after checking it is not empty.
        /// </summary>
        private InputResult CreateWeakLinkNavigationData( NavigationDataSet NDS, 
            List<GroupPossibility> LinkList , List<PossibilityObject> DisablePOList,string sTechName,
            LinkNavigationType LNT, bool bAlert)
        {
            ALSALCChain Chain = new ALSALCChain(LinkList, BS, 0);
            Chain.CreatenNavigationData(NDS, LNT);
            NavigationData DataA = Chain.GetChainNavigationData();
            DataA.AddLineData(DisablePOList.ElementAt(0).GetDGP(), LinkList[0], NavigationLineType.ExplanationLink);
            DataA.AddLineData(DisablePOList.ElementAt(0).GetDGP(), LinkList[LinkList.Count - 1], NavigationLineType.ExplanationLink);
            DataA.AddPossibilityColor(DisablePOList.ElementAt(0), ColorSelector.DenyPossibilityColor);
            DataA.sTitle = sTechName + "弱いリンクによる不完全ループ：" + DisablePOList.ElementAt(0).ToString() + "の否定";
            DataA.sContent = "ここで、" + DisablePOList.ElementAt(0).ToString() + "に注目します。\n" +
                "この可能性は、" + LinkList[0] + "、" + LinkList[LinkList.Count - 1] + "両方から見られています。\n" +
                LinkList[0] + "、" + LinkList[LinkList.Count - 1] + "は両方とも先程のリンクの両端を構成します。\n" +
                "このとき、" + DisablePOList.ElementAt(0).ToString() + "は否定されます。\n検出されたループ：\n" + Chain.ToString();
            NDS.AddND(DataA);
            if (DisablePOList.Count > 1)
            {
                DataA = Chain.GetChainNavigationData();
                DataA.AddPossibilityColor(DisablePOList, ColorSelector.DenyPossibilityColor);
                DataA.sTitle = sTechName + "弱いリンクによる不完全ループ：その他の可能性の否定";
                DataA.sContent = "同様に、" + LinkList[0] + "、" + LinkList[LinkList.Count - 1] + "の双方から見られる、以下の可能性が否定されます。\n" +
                    DisablePOList.ListToString() + "\n検出されたループ：\n" + Chain.ToString();
                NDS.AddND(DataA);
            }
            DataA = Chain.GetChainNavigationData();
            DataA.AddLineData(DisablePOList.ElementAt(0).GetDGP(), LinkList[0], NavigationLineType.ExplanationLink);
            DataA.AddLineData(DisablePOList.ElementAt(0).GetDGP(), LinkList[LinkList.Count - 1], NavigationLineType.ExplanationLink);
            DataA.sTitle = sTechName + "弱いリンクによる不完全ループ（結論）";
            DataA.sContent = "下に示すようなリンクが見つかりました。\n" +
                "このリンク起点と終点が同一のもの(" + DisablePOList.ElementAt(0) + ")になっており、また弱いリンクで始まり弱いリンクで終わっています。\n" +
                "このことは、" + DisablePOList.ElementAt(0) + "が否定されることを示しています。\n";
            if (DisablePOList.Count() > 1)
            {
                DataA.sContent += "類似のリンクをたどることにより、上に示したものも含め、" + DisablePOList.ListToString() + "が否定されます。\n";
            }
            // The summary ends with the disabled possibility's node at both ends of the chain
            // text, which shows the loop closing.
            DataA.sContent += DisablePOList.ElementAt(0).GetDGP().ToString() + "-" + Chain.ToString() + "-" + DisablePOList.ElementAt(0).GetDGP().ToString();
            DataA.AddPossibilityColor(DisablePOList, ColorSelector.DenyPossibilityColor);
            NDS.AddND(DataA);

            return InputResult.Success;
        }

        /// <summary>
        /// Finds the cell that explains a node seeing a possibility. If the node has a single
        /// button equal to its ActualButtonEx, that is the possibility's own button. If the node
        /// holds any other number, the result is null. Otherwise it takes the first group shared by
        /// the possibility's button and every button of the node, or null if there is none.
        /// </summary>
        public static ButtonElement SearchConnectionReason(GroupPossibility DGP ,PossibilityObject PO)
        {
            var ButtonList = DGP.POButtonList;
            if (ButtonList.Count == 1 && PO.Button.Equals(DGP.ActualButtonEx))
            {
                return PO.Button;
            }

            foreach (var tmpPO in DGP.PossibilityObjectList)
            {
                if (tmpPO.nNumber != PO.nNumber)
                {
                    return null;
                }
            }

            IEnumerable<Group> OverlapGroupList = PO.Button.GetAllGoupList();
            foreach (ButtonEx Button in ButtonList)
            {
                // Each pass keeps only the groups also containing this button, so the result is
                // the set of groups common to all of them.
                OverlapGroupList = ListExtension.GetListOverlap(OverlapGroupList, Button.GetAllGoupList());
            }

            if (OverlapGroupList.Count() == 0)
            {
                return null;
            }

            // ElementAt(0) depends on the order GetListOverlap returns, so with several common
            // groups the first one is used.
            return OverlapGroupList.ElementAt(0).GetNumberButton(PO.nNumber);
        }

        /// <summary>
        /// Writes the number and then every member's text with no separator between members.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SCC" + nSCCNumber.ToString() + ":命題リスト(");
            foreach (var DGP in LOList)
            {
                sb.Append(DGP.ToString());
            }
            sb.Append(")");
            return sb.ToString();
        }
    }
}
