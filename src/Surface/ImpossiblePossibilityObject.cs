/*
 * Stands for a possibility with no underlying objects, returned when navigation meets a
 * contradiction. It always reports NotPossible and ignores Disable, navigation data and clearing.
 * SetAnswer always returns Error, so any attempt to place it fails. Its flattened list and its
 * LookAtPOList are both empty, so intersecting with it yields nothing.
 */
using NumberPlaceMakerForm.Surface.Navigation;
using System;
using System.Collections.Generic;

namespace NumberPlaceMakerForm.Surface
{
    /// <summary>
    /// 含まれる可能性オブジェクトが0個の特殊な可能性オブジェクト。Navigationの矛盾から生成されてしまった時に返す用。
    /// </summary>
    public class ImpossiblePossibilityObject : PossibilityBase
    {
        private Group G1;
        private Group G2;
        private int n;


        /// <summary>
        /// 含まれる可能性オブジェクトが0個の特殊な可能性オブジェクト
        /// </summary>
        /// <param name="G1">グループG1</param>
        /// <param name="G2">グループG2</param>
        /// <param name="n">グループ間の交差数（灰色交差ブロック）</param>
        public ImpossiblePossibilityObject(Group G1, Group G2, int n) : base(G1.BS)
        {
            this.G1 = G1;
            this.G2 = G2;
            this.n = n;
        }

        /// <summary>
        /// A fresh empty list on every read, so anything added to the returned list is lost.
        /// </summary>
        public override List<NavigationDataSet> ReasonNDSList => new List<NavigationDataSet>();
        public override void AddNDS(NavigationDataSet NDS) { }
        public override PossibilityObjectState State
        {
            get
            {
                return PossibilityObjectState.NotPossible;
            }
            protected set
            {
                throw new InvalidOperationException();
            }
        }
        public override InputResult Disable()
        {
            // Nothing to remove, so disabling never changes anything.
            return InputResult.NotChanged;
        }

        public override InputResult SetAnswer()
        {
            // Placing a possibility that contains nothing is always a contradiction.
            return InputResult.Error;
        }
        public override void Clear() { }
        public override void ClearExceptBackUp() { }
        /// <summary>
        /// PossibilityListをReadOnlyPossibilityListにも入力する
        /// </summary>
        protected override void CreatePossibilityList()
        {
            // Zero underlying objects, so code that flattens or loops over it sees nothing.
            _ReadOnlyPossibilityList = Array.AsReadOnly(new PossibilityObject[0]);
        }
        /// <summary>
        /// この可能性がボタンに配置されていても、数独を解く上で安全な状態に置かれる事が確定している可能性に言及するための変数。
        /// 無い場合は作成し、ある場合はそのキャッシュデータを返す。
        /// </summary>
        public override HashSet<PossibilityObject> LookAtPOList
        {
            get
            {
                // Built empty on first read and never filled; callers that intersect with it end
                // up with an empty set.
                if (_LookAtPOList == null)
                {
                    _LookAtPOList = new HashSet<PossibilityObject>();
                }
                return _LookAtPOList;
            }
        }
    }
}
