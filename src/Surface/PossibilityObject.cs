/*
 * Models one candidate digit in the puzzle and keeps its state (Possible, NotPossible, Answer or
 * Question) in step with the display by flagging its owning button whenever the state actually
 * changes. Disable and SetAnswer check the buttons in AllButtonList before changing state, and
 * SetAnswer also passes the answer on to each UpperPB entry. A stack of state snapshots supports
 * trial-and-undo, and NavigationDataSet entries record why the candidate was settled. For ALS
 * work, BeginALSALC must run first to drop the cached peer set and linked group. For play mode,
 * StartPlayMode must be called before the colour, enable and disable methods, because it supplies
 * the output layer they notify.
 */
using NumberPlaceMakerForm.PlayMode;
using NumberPlaceMakerForm.Surface.ALSSystem;
using NumberPlaceMakerForm.Surface.Navigation;
using NumberPlaceMakerForm.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NumberPlaceMakerForm.Surface
{
    /// <summary>
    /// 選択肢Objectクラス
    /// </summary>
    public class PossibilityObject : PossibilityBase
    {
        /// <summary>
        /// この選択肢がどのボタンにいようとこの値は変わらない
        /// </summary>
        private int _nNumber;
        /// <summary>
        /// この数字を表しているボタンのリスト
        /// </summary>
        public List<NumberButton> NumberButtonList { get; private set; }

        /// <summary>
        /// この選択肢を確定させた根拠のナビデータセット
        /// </summary>
        private List<NavigationDataSet> _NDSList;

        /// <summary>
        /// 選択肢がどんな選択肢を根拠に確定したかを確認できるデータクラスのリスト。
        /// </summary>
        public override List<NavigationDataSet> ReasonNDSList => _NDSList;

        /// <summary>
        /// 選択肢確定の情報を追加
        /// </summary>
        /// <param name="NDS">選択肢確定情報</param>
        public override void AddNDS(NavigationDataSet NDS)
        {
            // Duplicates are allowed, and ReasonNDSList returns this same list, so callers see
            // each addition.
            _NDSList.Add(NDS);
        }

        /// <summary>
        /// 選択肢確定情報のクリア
        /// </summary>
        public void ClearNDS()
        { 
            // Clear and ClearExceptBackUp do not call this, so the recorded reasons survive a
            // state reset unless this is called separately.
            _NDSList.Clear();
        }

        /// <summary>
        /// このクラスのState要素
        /// </summary>
        public override PossibilityObjectState State
        {
            get
            {
                return _State;
            }
            protected set
            {
                // The button is flagged only on a real change, so setting the same state again
                // causes no redraw.
                if (_State != value)
                {
                    _State = value;

                    Button.bNeedToReviseDisplay = true;
                }
            }
        }

        /// <summary>
        /// Built lazily and cached: the set holds every candidate of every button in AllButtonList
        /// except this one, and HashSet drops a candidate that appears in several of those buttons.
        /// The cache stays until BeginALSALC sets it back to null.
        /// </summary>
        public override HashSet<PossibilityObject> LookAtPOList
        {
            get
            {
                if (_LookAtPOList != null)
                    return _LookAtPOList;

                _LookAtPOList = new HashSet<PossibilityObject>();

                foreach (ButtonElement BE in AllButtonList)
                    foreach (PossibilityObject PO in BE.arrPossibility)
                        if (!PO.Equals(this))
                            _LookAtPOList.Add(PO);

                return _LookAtPOList;
            }
        }

        /// <summary>
        /// この選択肢がALSシステム的に確定済みの選択肢を確認できるならこれが定義される
        /// </summary>
        public GroupPossibility LinkablePO { get; private set; }
        /// <summary>
        /// ALSシステム用　関連全部消
        /// </summary>
        public void BeginALSALC()
        {
            // Clearing both makes the next LookAtPOList read rebuild the peer set, and makes
            // GetDGP build fresh groups until SetLinkableObject is called again.
            LinkablePO = null;
            _LookAtPOList = null;
        }

        /// <summary>
        /// 行/列/枠 の確定グループを知る
        /// </summary>
        /// <param name="LPO">確定グループ</param>
        public void SetLinkableObject(GroupPossibility LPO)
        {
            LinkablePO = LPO;
        }

        /// <summary>
        /// 自分自身を含んだ確定済みPOグループを返す 確定済みポジションを知らない場合は生成したものを返す
        /// </summary>
        public GroupPossibility GetDGP()
        {
            // A group built below is not stored, so two calls without a linked group return two
            // distinct objects.
            if (LinkablePO != null) return LinkablePO;

            return new GroupPossibility(this, Button.BS);
        }

        /// <summary>
        /// この選択肢が属するボタン
        /// </summary>
        public override ButtonEx Button => arrButton[0] as ButtonEx;

        /// <summary>
        /// この選択肢の数字
        /// </summary>
        public override int nNumber => _nNumber;

        /// <summary>
        /// この選択肢がプレイモード可能なら配置される
        /// </summary>
        public bool bPlayModePossible { get; private set; }
        /// <summary>
        /// この選択肢のプレイモードで置いて良い色一覧
        /// </summary>
        public HashSet<int> PlayModeColorList { get; private set; }
        /// <summary>
        /// 現在この選択肢が置かれている色番号
        /// </summary>
        public int nPlayModeCurrentOutputColorNumber { get; set; }

        /// <summary>
        /// Yields only non-null entries whose exact runtime type is ButtonEx or NumberButton, so
        /// subclasses of those types are skipped. As an iterator, it re-reads arrButton on each
        /// enumeration.
        /// </summary>
        public IEnumerable<ButtonElement> RealButtonList
        {
            get
            {
                foreach (ButtonElement I in arrButton)
                {
                    if (I != null)
                    {
                        if (I.GetType() == typeof(ButtonEx) || I.GetType() == typeof(NumberButton))
                        {
                            yield return I;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Null until StartPlayMode sets it, and every colour, enable and disable method below
        /// calls into it.
        /// </summary>
        PlayModeOutputLayer PMOL;

        public void StartPlayMode(PlayModeOutputLayer PMOL)
        {
            // Resets the play-mode fields without notifying the layer, since the layer is only
            // stored afterwards.
            bPlayModePossible = false;
            nPlayModeCurrentOutputColorNumber = -1;
            PlayModeColorList.Clear();

            this.PMOL = PMOL;
        }

        public void AddPlayModeColor(int nColorNumber)
        {
            PlayModeColorList.Add(nColorNumber);
            // The layer is notified even when the colour was already present and Add changed
            // nothing.
            PMOL.PlayModeColorChanged(this);
        }
        public void RemovePlayModeColor(int nColorNumber)
        {
            PlayModeColorList.Remove(nColorNumber);
            PMOL.PlayModeColorChanged(this);
        }

        public bool IsPlayModeColorExist(int nColorNumber)
        {
            return PlayModeColorList.Contains(nColorNumber);
        }

        public void PlayModeDisable()
        {
            bPlayModePossible = false;

            // Records whether any colours existed before clearing, so the layer can tell a
            // candidate that lost colours from one that had none.
            bool bFlag = (PlayModeColorList.Count != 0);

            PlayModeColorList.Clear();
            // Uses the same -1 reset value that StartPlayMode uses.
            nPlayModeCurrentOutputColorNumber = -1;

            PMOL.PODisable(this, bFlag);
        }

        public void PlayModeEnable()
        {
            bPlayModePossible = true;
            PMOL.POEnable(this);
        }

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        /// <param name="BS">親</param>
        /// <param name="X">地図X</param>
        /// <param name="Y">地図Y</param>
        /// <param name="N">数字</param>
        public PossibilityObject(BigSurface BS, int X, int Y, int N)
            : base(BS)
        {
            this._nNumber = N;
            // This goes through the State setter, so the owning button gets flagged if the initial
            // _State differs from Possible.
            State = PossibilityObjectState.Possible;
            BackUpStateList = new Stack<PossibilityObjectState>();
            _NDSList = new List<NavigationDataSet>();

            LinkablePO = null;

            PlayModeColorList = new HashSet<int>();
        }

        /// <summary>
        /// 状態のバックバップ
        /// </summary>
        private Stack<PossibilityObjectState> BackUpStateList;
        /// <summary>
        /// バックバックアップをする
        /// </summary>
        public void BackUpPush()
        {
            // Each push should be matched by one BackUpPop or BackUpDelete. Popping an empty Stack
            // throws InvalidOperationException.
            BackUpStateList.Push(State);
        }
        /// <summary>
        /// 1個前のバックバックアップで復元する
        /// </summary>
        public void BackUpPop()
        {
            // Restores the state through the setter, so the button is flagged only if the restored
            // value differs.
            State = BackUpStateList.Pop();
        }
        /// <summary>
        /// バックバックアップ復帰だけさせる
        /// </summary>
        public void BackUpDelete()
        {
            // Discards the newest snapshot and keeps the current state, so the latest change is
            // kept.
            BackUpStateList.Pop();
        }
        /// <summary>
        /// バックバックアップをすべて削除する
        /// </summary>
        public void BackUpClear()
        {
            BackUpStateList.Clear();
        }

        /// <summary>
        /// バックアップ込みのクリア
        /// </summary>
        public override void Clear()
        {
            // Snapshots are dropped first, then the state returns to Possible.
            BackUpClear();
            ClearExceptBackUp();
        }

        /// <summary>
        /// バックアップを残してのクリア
        /// </summary>
        public override void ClearExceptBackUp()
        {
            // The flag is set explicitly, so a redraw happens even when the state is already
            // Possible and the setter would not flag it.
            Button.bNeedToReviseDisplay = true;
            State = PossibilityObjectState.Possible;
        }

        /// <summary>
        /// その選択肢を無効にする
        /// </summary>
        public override InputResult Disable()
        {
            // NotPossible gives NotChanged, and Answer or Question give Error. From Possible, if
            // any button in AllButtonList reports nPossibilityCount of 1 or less, the result is
            // Error and the state is left unchanged; for example, a button with a count of 1
            // blocks the change.
            switch (State)
            {
                case PossibilityObjectState.NotPossible:
                    return InputResult.NotChanged;
                case PossibilityObjectState.Possible:
                    {
                        foreach (ButtonElement BE in AllButtonList)
                        {
                            if (BE.nPossibilityCount <= 1)
                                return InputResult.Error;
                        }

                        Button.bNeedToReviseDisplay = true;
                        State = PossibilityObjectState.NotPossible;

                        return InputResult.Success;
                    }
                default:
                    return InputResult.Error;
            }


        }

        /// <summary>
        /// Only an Answer can become a Question. Possible and NotPossible are rejected with Error,
        /// and an existing Question gives NotChanged.
        /// </summary>
        public InputResult SetQuestion()
        {
            switch (State)
            {
                case PossibilityObjectState.NotPossible:
                case PossibilityObjectState.Possible:
                    return InputResult.Error;
                case PossibilityObjectState.Question:
                    return InputResult.NotChanged;
                case PossibilityObjectState.Answer:
                    {
                        Button.bNeedToReviseDisplay = true;
                        State = PossibilityObjectState.Question;
                        return InputResult.Success;
                    }
                default:
                    return InputResult.Error;
            }
        }

        /// <summary>
        /// その選択肢を確定状態にする そこで矛盾が起こればエラー
        /// </summary>
        public override InputResult SetAnswer()
        {
            // From Possible, each button in AllButtonList gets SetAnswer(this) first. The first
            // Error returns at once, leaving later buttons unvisited and this candidate still
            // Possible.
            switch (State)
            {
                case PossibilityObjectState.Answer:
                case PossibilityObjectState.Question:
                    return InputResult.NotChanged;
                case PossibilityObjectState.NotPossible:
                    return InputResult.Error;
                case PossibilityObjectState.Possible:
                    {
                        foreach (ButtonElement BE in AllButtonList)
                            if (BE.SetAnswer(this) == InputResult.Error)
                                return InputResult.Error;

                        State = PossibilityObjectState.Answer;
                        Button.bNeedToReviseDisplay = true;
                        // The state is already Answer here, so an Error from a parent is returned
                        // without reverting this candidate.
                        foreach (PossibilityBase PB in UpperPB)
                            if (PB.SetAnswer() == InputResult.Error)
                                return InputResult.Error;

                        return InputResult.Success;
                    }


                default:
                    return InputResult.Error;
            }

        }

        /// <summary>
        /// Returns the buttons that both candidates' RealButtonList contain, as computed by
        /// GetListOverlap.
        /// </summary>
        public static HashSet<ButtonElement> GetOverlapButtonList(PossibilityObject PO1, PossibilityObject PO2)
        {
            return PO1.RealButtonList.GetListOverlap(PO2.RealButtonList);
        }

        /// <summary>
        /// Empty input gives an empty set. Otherwise, it starts from the first candidate's
        /// AllButtonList and keeps each button found in every candidate's list. For example, one
        /// candidate in {row1, col1, box1} and another in {row1, col5, box2} give {row1}.
        /// </summary>
        public static HashSet<ButtonElement> GetOverlapButtonList(IEnumerable<PossibilityObject> POList)
        {
            if (POList.Count() == 0)
                return new HashSet<ButtonElement>();

            HashSet<ButtonElement> HS = new HashSet<ButtonElement>();
            foreach (ButtonElement BE in POList.ElementAt(0).AllButtonList)
            {
                bool bFlag = true;
                foreach (PossibilityObject PO in POList)
                {
                    if (!PO.AllButtonList.Contains(BE))
                    {
                        bFlag = false;
                        break;
                    }
                }

                if (bFlag)
                    HS.Add(BE);
            }

            return HS;
        }

        /// <summary>
        /// デバッグ用
        /// </summary>
        public override string ToString()
        {
            // For example, a button text followed by digit 5 gives "[text:5]".
            return "[" + Button.ToString() + ":" + nNumber.ToString() + "]";
        }

        protected override void CreatePossibilityList()
        {
            // A single candidate's possibility list is just itself, wrapped with Array.AsReadOnly
            // so it cannot be changed through the list.
            _ReadOnlyPossibilityList = Array.AsReadOnly(new[] { this });
        }
    }
}
