/*
 * Represents one applied solving step: NavigationData for display, edit orders that replay the
 * step on a board, and the earlier sets it was derived from. The constructor registers the new set
 * with the given BigSurface, so every set created is known to that board. ExecuteEO runs the
 * stored orders through ExecuteInOrder, which merges their results into one. Dispose releases the
 * display data and empties all three lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NumberPlaceMakerForm.Surface.Navigation
{
    #region NavigationDataSet
    /// <summary>
    /// 1つの解法の適用を表すナビデータの組
    /// 説明用のNavigationDataと、盤面に再現するための編集命令を持つ
    /// </summary>
    public class NavigationDataSet
    {
        /// <summary>
        /// 説明用のナビデータ(表示順)
        /// </summary>
        public List<NavigationData> NDList { get; private set; }
        /// <summary>
        /// 盤面に再現するための編集命令(実行順)
        /// </summary>
        private List<INewEditOrder> EOList;
        /// <summary>
        /// このナビデータセットの根拠となったナビデータセット
        /// </summary>
        private List<NavigationDataSet> _YieldNDSList;
        public IEnumerable<NavigationDataSet> YieldNDSList { get { return _YieldNDSList; } }
        /// <summary>
        /// ナビゲーションで表示・再現するかどうか
        /// </summary>
        public bool bOutput { get; set; }

        /// <summary>
        /// コンストラクタ 盤面のナビデータセットリストに自身を登録する
        /// </summary>
        public NavigationDataSet(BigSurface BS)
        {
            NDList = new List<NavigationData>();
            EOList = new List<INewEditOrder>();
            _YieldNDSList = new List<NavigationDataSet>();
            bOutput = false;
            // Registration happens even if nothing is ever added to the set afterwards.
            BS.AddNDS(this);
        }

        public void AddND(NavigationData ND)
        {
            NDList.Add(ND);
        }

        public void AddEO(INewEditOrder EO)
        {
            EOList.Add(EO);
        }

        public void AddYieldNDS(IEnumerable<NavigationDataSet> NDSList)
        {
            _YieldNDSList.AddRange(NDSList);
        }

        /// <summary>
        /// 編集命令を順に実行する
        /// </summary>
        public InputResult ExecuteEO()
        {
            // Each Execute is wrapped in a delegate and the Select is lazy, so an order runs only
            // when ExecuteInOrder reaches it, and orders after an Error never run.
            return ExecuteInOrder(EOList.Select(EO => (Func<InputResult>)EO.Execute));
        }

        /// <summary>
        /// 処理を順に実行する 最初のエラーで中断し、1つでも変更があればSuccess、なければNotChanged
        /// </summary>
        public static InputResult ExecuteInOrder(IEnumerable<Func<InputResult>> Orders)
        {
            // Results NotChanged, Success, NotChanged give Success; Success then Error gives Error
            // without running the rest; an empty sequence gives NotChanged. Changes made before an
            // Error are not undone here.
            InputResult result = InputResult.NotChanged;
            foreach (Func<InputResult> Order in Orders)
            {
                switch (Order())
                {
                    case InputResult.Error:
                        return InputResult.Error;
                    case InputResult.Success:
                        result = InputResult.Success;
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public void Dispose()
        {
            foreach (NavigationData ND in NDList)
            {
                ND.Dispose();
            }
            NDList.Clear();
            EOList.Clear();
            // The yield sets are only dereferenced here, not disposed, because they may still
            // belong to the board.
            _YieldNDSList.Clear();
        }
    }
    #endregion
}
