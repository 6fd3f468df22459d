/*
 * Treats one or more PossibilityObjects as a single node in a link graph over a BigSurface. The
 * constructors register the node with every overlapping button and with the board, collect the
 * numbers of its members and start with empty link sets. SetALSALC adds strong links and
 * SetWeakLinkProposition adds weak links together with the button that caused each one.
 * CreateArrow then combines the two, so it must run after both have been filled. SCC and
 * nSCCNumber are left for outside code to set, and the remaining methods build navigation
 * highlights and text.
 */
using NumberPlaceMakerForm.Surface.Navigation;
using NumberPlaceMakerForm.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NumberPlaceMakerForm.Surface.ALSSystem
{
    public class GroupPossibility
    {
        /// <summary>
        /// 弱リンクでつながっているPossibilityのリスト
        /// </summary>
        public HashSet<GroupPossibility> WeakLinkClass
        {
            get
            {
                // A new set is built on every read from WeakLinkClassAndReason, so a partner
                // recorded twice with different reasons appears once here, and each caller inside
                // a loop rebuilds the set on every pass.
                HashSet<GroupPossibility> Result = new HashSet<GroupPossibility>();

                foreach (Tuple<GroupPossibility, ButtonElement> Tup in WeakLinkClassAndReason)
                {
                    Result.Add(Tup.Item1);
                }
                return Result;
            }

        }

        /// <summary>
        /// 強い関係にあるPossibilityのリスト
        /// </summary>
        public HashSet<GroupPossibility> StrongLinkClass { get; private set; }
        /// <summary>
        /// 順方向の矢印リンクを持つ相手のリスト
        /// </summary>
        public HashSet<LinkData> ArrowLinkClass { get; private set; }
        /// <summary>
        /// 逆方向の矢印リンクを持つ相手のリスト
        /// </summary>
        public HashSet<LinkData> ReverseArrowLinkClass { get; private set; }

        /// <summary>
        /// この線形リストの所属しているSCCEntity(強連結成分)
        /// </summary>
        public SCCClass SCC { get; set; }

        /// <summary>
        /// この線形リストのある盤面
        /// </summary>
        public BigSurface BS { get; private set; }

        /// <summary>
        /// この線形リスト既に存在する数字
        /// </summary>
        public HashSet<int> NumberList { get; private set; }

        /// <summary>
        /// 弱リンクでつながっているPossibilityのリストと
        /// その理由となったセル（NumberButton or ButtonEx)
        /// </summary>
        public List<Tuple<GroupPossibility, ButtonElement>> WeakLinkClassAndReason { get; private set; }

        /// <summary>
        /// Cache for LookAtPOList: it is null until the first read and is then kept as it is.
        /// </summary>
        private HashSet<PossibilityObject> _LookAtPOList = null;
        /// <summary>
        /// このGroupPossibilityの視界にある（交差するものは除く）Possibility一覧
        /// </summary>
        public HashSet<PossibilityObject> LookAtPOList
        {
            get
            {
                if (_LookAtPOList != null)
                {
                    return _LookAtPOList;
                }
                else
                {
                    // Starts from a copy of the first member's sight set and intersects it with
                    // each other member's set, so only POs seen by every member remain; e.g. if A
                    // sees {x,y} and B sees {y,z}, the result is {y}. An empty member set would
                    // make ElementAt(0) throw.
                    _LookAtPOList = new HashSet<PossibilityObject>(PossibilityObjectList.ElementAt(0).LookAtPOList);

                    for (int i = 1; i < PossibilityObjectList.Count(); i++)
                    {
                        _LookAtPOList.IntersectWith(PossibilityObjectList.ElementAt(i).LookAtPOList);
                    }
                    return _LookAtPOList;
                }
            }
        }

        /// <summary>
        /// 順方向の矢印リンクが存在するか
        /// </summary>
        /// <param name="dgp"></param>
        /// <returns></returns>
        public bool IsArrowLinkExist(GroupPossibility dgp)
        {
            // Only MainLO, the weak-side target, is compared, so an arrow through any strong
            // partner counts.
            foreach (LinkData Data in ArrowLinkClass)
            {
                if (Data.MainLO.Equals(dgp))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 順方向の矢印リンクを持つrefDGPを１つ見つけて返す
        /// </summary>
        /// <param name="dgp"></param>
        /// <returns></returns>
        public GroupPossibility SearchMiddleArrowDGP(GroupPossibility dgp)
        {
            // Returns the strong partner the arrow runs through. With several matching arrows,
            // which one is returned depends on HashSet order, which is not defined.
            foreach (LinkData Data in ArrowLinkClass)
            {
                if (Data.MainLO.Equals(dgp))
                {
                    return Data.SubLO;
                }
            }
            return null;
        }

        /// <summary>
        /// 指定したSCCEntityにこの線形リストが強リンクでつながっているか
        /// </summary>
        /// <param name="Target"></param>
        /// <returns></returns>
        public GroupPossibility IsStrongLinkedToSCCDirectly(SCCClass Target)
        {
            //SCCの中の線のリストをloopし
            foreach (GroupPossibility DGP2 in Target.LOList)
            {
                //強連結が存在するか
                if (StrongLinkClass.Contains(DGP2))
                {
                    // Returns the first member of Target found among the strong partners rather
                    // than a bool; null means there is no direct strong link.
                    return DGP2;
                }
            }
            return null;
        }

        /// <summary>
        /// 指定したSCCEntityにこの線形リストが弱リンクでつながっているか
        /// </summary>
        /// <param name="Target"></param>
        /// <returns></returns>
        public GroupPossibility IsWeakLinkedToSCCDirectly(SCCClass Target)
        {
            //SCCの中の線のリストをloopし
            foreach (GroupPossibility DGP2 in Target.LOList)
            {
                //弱連結が存在するか
                if (WeakLinkClass.Contains(DGP2))
                {
                    return DGP2;
                }
            }
            return null;
        }

        /// <summary>
        /// Set in CommonInitializer when an overlapping button is exactly a ButtonEx, and null
        /// otherwise.
        /// </summary>
        public ButtonEx ActualButtonEx { get; private set; }
        public HashSet<PossibilityObject> PossibilityObjectList { get; private set; }
        public HashSet<ALSALCBase> ALSALCList { get; private set; }

        /// <summary>
        /// このPossibilityの周りを取り囲んでいるButtonを取得する
        /// </summary>
        public HashSet<ButtonEx> POButtonList
        {
            get
            {
                HashSet<ButtonEx> Result = new HashSet<ButtonEx>();
                foreach (PossibilityObject PO in PossibilityObjectList)
                {
                    Result.Add(PO.Button);
                }

                return Result;
            }
        }

        /// <summary>
        /// The order matters: a single member is always POType even if it lies on one cell; only
        /// groups of two or more can be CellType (a ButtonEx was found) or NumberType.
        /// </summary>
        public DefaultGorupPropositionType DGPType
        {
            get
            {
                if (PossibilityObjectList.Count == 1)
                {
                    return DefaultGorupPropositionType.POType;
                }
                else if (ActualButtonEx != null)
                {
                    return DefaultGorupPropositionType.CellType;
                }
                return DefaultGorupPropositionType.NumberType;
            }
        }

        public int nSCCNumber
        {
            get;
            set;
        }

        /// <summary>
        /// For each strong partner S and each weak partner W of S, this node gets a forward arrow
        /// to W via S, and W gets a reverse arrow back to this node via S. The sets are read at
        /// call time, so links added later are not included.
        /// </summary>
        public void CreateArrow()
        {
            foreach (GroupPossibility strongPos in StrongLinkClass)
            {
                //強リンクを持つPossibilityが弱リンクを持っているか探す
                foreach (GroupPossibility weakPos in strongPos.WeakLinkClass)
                {
                    ArrowLinkClass.Add(new LinkData() { MainLO = weakPos, SubLO = strongPos });
                    weakPos.ReverseArrowLinkClass.Add(new LinkData() { MainLO = this, SubLO = strongPos });
                }
            }
        }

        public GroupPossibility(IEnumerable<PossibilityObject> POList, BigSurface BS)
        {
            // Copying into a HashSet drops duplicate POs from the input.
            PossibilityObjectList = new HashSet<PossibilityObject>();
            foreach (PossibilityObject PO in POList)
            {
                PossibilityObjectList.Add(PO);
            }
            CommonInitializer(BS);

        }

        public GroupPossibility(PossibilityObject PO, BigSurface BS)
        {
            PossibilityObjectList = new HashSet<PossibilityObject>();
            PossibilityObjectList.Add(PO);
            CommonInitializer(BS);
        }

        private void CommonInitializer(BigSurface BS)
        {
            // If several ButtonEx instances overlap, the one met last in the loop below is kept.
            ActualButtonEx = null;

            //PossibilityObject list裏に重なっている全てのButtonのリストを取得する
            HashSet<ButtonElement> hs = PossibilityObject.GetOverlapButtonList(PossibilityObjectList);

            NumberList = new HashSet<int>();
            WeakLinkClassAndReason = new List<Tuple<GroupPossibility, ButtonElement>>();
            StrongLinkClass = new HashSet<GroupPossibility>();
            ArrowLinkClass = new HashSet<LinkData>();
            ReverseArrowLinkClass = new HashSet<LinkData>();

            // -1 means no SCC number has been assigned yet.
            nSCCNumber = -1;

            //得た結果をもとに、、、
            foreach (ButtonElement Button in hs)
            {
                // An exact type comparison, so an instance of a subclass of ButtonEx would not be
                // stored here.
                if (Button.GetType() == typeof(ButtonEx))
                {
                    ActualButtonEx = Button as ButtonEx;
                }
                // Every overlapping button, whatever its type, gets this node registered with it.
                Button.AddDGP(this);
            }

            foreach (PossibilityObject PO in PossibilityObjectList)
            {
                NumberList.Add(PO.nNumber);
            }

            // Only a single-member node is attached back to its PossibilityObject.
            if (PossibilityObjectList.Count() == 1)
            {
                PossibilityObjectList.ElementAt(0).SetLinkableObject(this);
            }
            ALSALCList = new HashSet<ALSALCBase>();

            // The board receives this node before the BS property is assigned on the next line.
            BS.AddLinkableObject(this);
            this.BS = BS;

        }

        public void SetALSALC(ALSALCBase ALSALC)
        {
            ALSALCList.Add(ALSALC);

            // Every other node in the ALS/ALC group becomes a strong partner; this node is skipped
            // so it never links to itself.
            foreach (GroupPossibility poss in ALSALC.DGPList)
            {
                if (!poss.Equals(this))
                {
                    StrongLinkClass.Add(poss);
                }
            }
        }

        public void SetWeakLinkProposition(GroupPossibility DGP, ButtonElement ConnectionReason)
        {
            // Entries are appended without a check, so the same partner can be listed with several
            // reasons.
            WeakLinkClassAndReason.Add(new Tuple<GroupPossibility, ButtonElement>(DGP, ConnectionReason));
        }


        public void CreateNavigationData(NavigationData ND, PossibilityColorSet NaviColor)
        {
            foreach (PossibilityObject po in PossibilityObjectList)
            {
                ND.AddPossibilityColor(po, NaviColor);
            }
        }

        /// <summary>
        /// 指定したDGPと今のDGPを結ぶ弱リンクの理由となったセルを検索する
        /// </summary>
        /// <param name="dgp"></param>
        /// <returns></returns>
        public ButtonElement SearchWeakConnectionReason(GroupPossibility dgp)
        {
            // Returns the reason of the first recorded link to dgp, or null when there is none.
            foreach (Tuple<GroupPossibility, ButtonElement> Tup in WeakLinkClassAndReason)
            {
                if (Tup.Item1.Equals(dgp))
                {
                    return Tup.Item2;
                }
            }
            return null;
        }

        public static void CreateWeakConnectionNavigationData(NavigationData ND, GroupPossibility DGP1, GroupPossibility DGP2, ButtonElement b, bool bFillDGPBackground)
        {
            // When no reason is given, the first one DGP1 recorded for DGP2 is used. If none is
            // found, ND is left untouched.
            if (b == null)
            {
                foreach (Tuple<GroupPossibility, ButtonElement> Tup in DGP1.WeakLinkClassAndReason)
                {
                    if (Tup.Item1.Equals(DGP2))
                    {
                        b = Tup.Item2;
                        break;
                    }
                }

            }
            if (b != null)
            {
                // A ButtonEx reason only colors that cell. A NumberButton reason colors its g
                // button and the cells of both nodes and draws the weak-link line.
                if (b.GetType() == typeof(ButtonEx))
                {
                    ND.AddButtonColor(b as ButtonEx, ColorSelector.WeakLinkRC);
                }
                else if (b.GetType() == typeof(NumberButton))
                {
                    //弱いリンクの理由となった数字を背景色設定
                    ND.AddButtonColor((b as NumberButton).g, ColorSelector.WeakLinkA);

                    //理由の数字で奪われるDGP1のそれぞれのPossibilityの周り（？）を背景色設定
                    HashSet<ButtonEx> hsButton = DGP1.POButtonList;
                    // Earlier colors on these buttons are cleared first, so WeakLinkB is set on
                    // its own for DGP1's cells.
                    ND.ClearButtonColor(hsButton);
                    ND.AddButtonColor(hsButton, ColorSelector.WeakLinkB);

                    //理由の数字で奪われるDGP2のそれぞれのPossibilityの周り（？）を背景色設定
                    hsButton = DGP2.POButtonList;
                    ND.ClearButtonColor(hsButton);
                    ND.AddButtonColor(hsButton, ColorSelector.WeakLinkC);

                    //弱リンクでつながった線を作成
                    ND.AddLineData(DGP1, DGP2, NavigationLineType.WeakLink);
                }
                // The two nodes always take the first two group colors, whatever kind the reason
                // was.
                DGP1.CreateNavigationData(ND, ColorSelector.arrALSALCColor[0]);
                DGP2.CreateNavigationData(ND, ColorSelector.arrALSALCColor[1]);
                ND.sTitle = "弱いリンク形成";
                ND.sContent = DGP1.ToString() + "-" + DGP2.ToString();
            }
        }

        public override string ToString()
        {
            // POType shows the single member; CellType shows the first button with all numbers;
            // NumberType shows all buttons with the first member's number, since those members
            // share one number.
            if (DGPType == DefaultGorupPropositionType.POType)
            {
                return PossibilityObjectList.ElementAt(0).ToString();
            }
            else if (DGPType == DefaultGorupPropositionType.CellType)
            {
                return "[" + POButtonList.ElementAt(0).ToString() + ":" + NumberList.ToList().ListToString() + "]";
            }
            else
            {
                return "[" + POButtonList.ToList().ListToString() + ":" + PossibilityObjectList.ElementAt(0).nNumber + "]";
            }
        }

        public ALSALCBase SearchALSALC(GroupPossibility dgp)
        {
            //ALSALC List
            if (dgp == null)
            {
                // A null dgp returns null before the group list is searched.
                return null;
            }
            // Returns the first group that contains dgp; HashSet order decides which one when
            // several do.
            foreach (ALSALCBase ALSALC in ALSALCList)
            {
                if (ALSALC.DGPList.Contains(dgp))
                {
                    return ALSALC;
                }
            }
            return null;
        }

        public void AddNavigationData(NavigationData ND, int nALSALCNumber)
        {
            foreach (PossibilityObject po in PossibilityObjectList)
            {
                // The modulo wraps the group index over the available colors; e.g. with 4 colors,
                // group 5 uses color 1.
                ND.AddPossibilityColor(po, ColorSelector.arrALSALCColor[nALSALCNumber % ColorSelector.nALSALCColors]);
            }
        }
    }

}
