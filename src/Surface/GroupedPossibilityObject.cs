/*
 * Lets several possibility objects act as one possibility. Its flattened read-only list is the
 * union of the underlying PossibilityObject instances of every member. Its state is the highest
 * state among the members, and Disable is forwarded to each member. Navigation data is read from
 * and written to the flattened objects, not the members. Both clear methods do nothing, and
 * LookAtPOList is built once and then served from the cache.
 */
using NumberPlaceMakerForm.Surface.Navigation;
using NumberPlaceMakerForm.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NumberPlaceMakerForm.Surface
{
    /// <summary>
    /// 複数の可能性を一つの可能性オブジェクトとして扱うクラス
    /// </summary>
    public class GroupedPossibilityObject : PossibilityBase
    {
        /// <summary>
        /// Member set; passing the same member twice to the constructor keeps it once.
        /// </summary>
        private HashSet<PossibilityBase> PossibilityList;
        /// <summary>
        /// PossibilityListから ReadOnlyPossibilityList を作成する
        /// </summary>
        protected override void CreatePossibilityList()
        {
            // A set, so an underlying object reached through two members appears only once in the
            // flattened list.
            HashSet<PossibilityObject> set = new HashSet<PossibilityObject>();
            foreach (var p in PossibilityList)
            {
                foreach (var q in p.ReadOnlyPossibilityList)
                {
                    set.Add(q);
                }
            }
            _ReadOnlyPossibilityList = Array.AsReadOnly(set.ToArray());
        }
        public GroupedPossibilityObject(BigSurface BS, IEnumerable<PossibilityBase> PossibilityList) : base(BS)
        {
            // Copies the given sequence into a new set, so later changes to the caller's
            // collection do not change the group.
            this.PossibilityList = new HashSet<PossibilityBase>(PossibilityList);
        }
        public override void Clear()
        {
        }
        public override void ClearExceptBackUp()
        {
        }
        /// <summary>
        /// Each button in AllButtonList is asked to take this group as its answer; the first Error
        /// stops the loop, and any other result, NotChanged included, counts as success.
        /// </summary>
        public override InputResult SetAnswer()
        {
            foreach (var b in AllButtonList)
            {
                switch (b.SetAnswer(this))
                {
                    case InputResult.Error: return InputResult.Error;
                    default: break;
                }
            }

            return InputResult.Success;
        }
        public override PossibilityObjectState State
        {
            get
            {
                // Keeps the greatest enum value seen, so the result depends on the declared order
                // of PossibilityObjectState; an empty group reports NotPossible.
                PossibilityObjectState v = PossibilityObjectState.NotPossible;
                foreach (PossibilityBase b in PossibilityList)
                {
                    PossibilityObjectState vb = b.State;
                    if (vb > v)
                    {
                        v = vb;
                    }
                }

                return v;
            }
            protected set
            {
                // The state is always derived from the members, so assigning it is refused.
                throw new InvalidOperationException();
            }
        }

        public override InputResult Disable()
        {
            // Returns NotChanged unless some member reports Success; for example NotChanged,
            // Success, NotChanged gives Success. The first Error returns at once, and members
            // before it stay disabled.
            InputResult v = InputResult.NotChanged;
            foreach (PossibilityBase b in PossibilityList)
            {
                switch (b.Disable())
                {
                    case InputResult.Error: return InputResult.Error;
                    case InputResult.Success: v = InputResult.Success; break;
                    default: break;
                }
            }
            return v;
        }

        public override string ToString()
        {
            return ReadOnlyPossibilityList.ListToString();
        }

        public override List<NavigationDataSet> ReasonNDSList
        {
            get
            {
                // Reasons are concatenated per flattened object, so a reason shared by two objects
                // appears twice.
                List<NavigationDataSet> list = new List<NavigationDataSet>();
                foreach (var a in ReadOnlyPossibilityList)
                {
                    list.AddRange(a.ReasonNDSList);
                }
                return list;
            }
        }

        public override void AddNDS(NavigationDataSet NDS)
        {
            // The same data set is attached to each underlying object, not to the group itself.
            foreach (var a in ReadOnlyPossibilityList)
            {
                a.AddNDS(NDS);
            }
        }

        public override HashSet<PossibilityObject> LookAtPOList
        {
            get
            {
                // Returns the cached set once it has been built.
                if (_LookAtPOList != null) { return _LookAtPOList; }
                //この可能性がこのボタンに配置されていても安全だと認めることが出来る可能性に含まれている可能性オブジェクトを列挙する
                _LookAtPOList = new HashSet<PossibilityObject>();
                foreach (var button in AllButtonList)
                {
                    foreach (var p in button.arrPossibility)
                    {
                        // Skips this group itself (by Equals) and entries whose exact type is
                        // ImpossiblePossibilityObject; a subclass of that type is not skipped.
                        if (!p.Equals(this) && p.GetType() != typeof(ImpossiblePossibilityObject))
                        {
                            foreach (var aPO in p.ReadOnlyPossibilityList)
                            {
                                _LookAtPOList.Add(aPO);
                            }
                        }
                    }
                }
                return _LookAtPOList;
            }
        }
    }
}
