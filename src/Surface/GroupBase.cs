/*
 * Keeps, for a group made of two button lists, a list of locked sets and a settled set of
 * confirmed button pairs, and lets solving steps refine them. The locked-set list starts as one
 * set covering every button. NewTurples asks each locked set in turn and stops at the first
 * success or error. Sets proposed through AddLockedSet wait in NewLSList and are appended after
 * that loop. AddSettledButton moves a confirmed pair out of its locked set into the settled set.
 * BackUpPush, BackUpPop and BackUpDelete work as a stack, and the buttons take part only when
 * their backup flag is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NumberPlaceMakerForm.Surface.ALSSystem;
using NumberPlaceMakerForm.Surface.Navigation;

namespace NumberPlaceMakerForm.Surface
{
    /// <summary>
    /// グループ機能を持つ候補マス管理方式を使用する際の親クラス
    /// </summary>
    public abstract class GroupBase<ButtonTypeA, ButtonTypeB> : NewRegionSystemBase<ButtonTypeA, ButtonTypeB>,GroupElement
        where ButtonTypeA : ButtonElement
        where ButtonTypeB : ButtonElement
    {
        #region BackUp

        /// <summary>
        ///ButtonTypeAのバックアップを取るか
        /// </summary>
        private bool bBackUpTypeA;
        /// <summary>
        /// ButtonTypeBのバックアップを取るか
        /// </summary>
        private bool bBackUpTypeB;
        /// <summary>
        /// LockedSet一時バックアップ用
        /// </summary>
        protected Stack<SettledLockedSetBase<ButtonTypeA, ButtonTypeB>> SettledLSBackUp;
        /// <summary>
        /// Each entry is a whole list of copied locked sets, pushed together with one
        /// SettledLSBackUp entry, so both stacks keep the same depth through every method shown
        /// here.
        /// </summary>
        protected Stack<List<LockedSetBase<ButtonTypeA, ButtonTypeB>>> LSListBackUp;
        #endregion
        #region LSListInstance

        /// <summary>
        /// SettledLockedSetのインスタンス
        /// </summary>
        protected SettledLockedSetBase<ButtonTypeA, ButtonTypeB> SettledLS;
        /// <summary>
        /// LockedSetのリスト
        /// </summary>
        protected List<LockedSetBase<ButtonTypeA, ButtonTypeB>> LSList;
        /// <summary>
        /// 新規LockedSetの追加用リスト
        /// </summary>       
        protected List<LockedSetBase<ButtonTypeA, ButtonTypeB>> NewLSList;

        #endregion
        /// <summary>
        /// 立ったマスを除外できる数字の候補に対して、余剰数字の候補の解説を追加する
        /// </summary>
        public abstract void CreateNakedTurpleExplanation(int nNumberOfButtons,IEnumerable<ButtonTypeA> ButtonListA, IEnumerable<ButtonTypeB> ButtonListB, IEnumerable<PossibilityBase> TruePOList, IEnumerable<PossibilityBase> DisablePOList, NavigationDataSet NDS);

        /// <summary>
        /// 隠れた数字の候補の解説を追加する
        /// </summary>
        public abstract void CreateHiddenTurpleExplanation(int nNumberOfButtons,IEnumerable<ButtonTypeA> ButtonListA, IEnumerable<ButtonTypeB> ButtonListB, IEnumerable<PossibilityBase> TruePOList, IEnumerable<PossibilityBase> DisablePOList, NavigationDataSet NDS);

        /// <summary>
        /// このグループのButtonTypeAの属性
        /// </summary>
        public ButtonAttribute ButtonAttrbuteA { get; private set; }
        /// <summary>
        /// このグループのButtonTypeBの属性
        /// </summary>
        public ButtonAttribute ButtonAttrbuteB { get; private set; }
        /// <param name="bBackUpTypeA">ButtonTypeAのバックアップを取るか</param>
        /// <param name="bBackUpTypeB">ButtonTypeBのバックアップを取るか</param>
        public GroupBase(BigSurface BS, SmallSurface SS, List<ButtonTypeA> ButtonListA,List<ButtonTypeB> ButtonListB, bool bBackUpTypeA, bool bBackUpTypeB)
            :base(BS,SS,ButtonListA,ButtonListB)
        {
            // This runs before the backup flags and attributes are assigned; an override runs here
            // before any derived constructor body, so it must not rely on fields set by a derived
            // constructor.
            CreateDefaultLSSystem();

            //ButtonElementにこのGroupBaseを追加する
            foreach (ButtonTypeA ButtonA in ButtonListA)
            {
                ButtonA.AddGroup(this);
            }
            foreach (ButtonTypeB ButtonB in ButtonListB)
            {
                ButtonB.AddGroup(this);
            }
            // These flags decide whether the backup and clear methods also reach the buttons of
            // each list.
            this.bBackUpTypeA = bBackUpTypeA;
            this.bBackUpTypeB = bBackUpTypeB;

            //ButtonAttributeを取得する
            ButtonAttrbuteA = (this.ButtonListA).ElementAt(0).Attr;
            // Both attributes come from the first button of each list, so both lists must be
            // non-empty; ElementAt(0) throws ArgumentOutOfRangeException on an empty list.
            ButtonAttrbuteB = (this.ButtonListB).ElementAt(0).Attr;
        }

        /// <summary>
        /// このグループに置けるLockedSetをすべて生成する
        /// </summary>
        protected virtual void CreateDefaultLSSystem()
        {
            // The group starts with a single locked set spanning every button of both lists;
            // AddSettledButton later removes pairs from it and NewTurples appends queued sets.
            LSList=new List<LockedSetBase<ButtonTypeA,ButtonTypeB>>{new LockedSetBase<ButtonTypeA, ButtonTypeB>(BS,SS,ButtonListA,ButtonListB,this)};
            NewLSList = new List<LockedSetBase<ButtonTypeA, ButtonTypeB>>();

            SettledLS = new SettledLockedSetBase<ButtonTypeA, ButtonTypeB>(BS, SS, this);

            SettledLSBackUp=new Stack<SettledLockedSetBase<ButtonTypeA, ButtonTypeB>>(); 
            LSListBackUp = new Stack<List<LockedSetBase<ButtonTypeA, ButtonTypeB>>>();
        }

        #region BackUpMethods
        /// <summary>
        /// Pushes a list of copies of every locked set and a copy of the settled set, then has each
        /// flagged list's buttons push their own state; each push must be matched by one BackUpPop
        /// or BackUpDelete.
        /// </summary>
        public virtual void BackUpPush()
        {
            var l = new List<LockedSetBase<ButtonTypeA,ButtonTypeB>>();
            foreach (var LS in LSList)
            {
                l.Add(LS.Copy());
            }
            LSListBackUp.Push(l);

            SettledLSBackUp.Push(SettledLS.Copy() as SettledLockedSetBase<ButtonTypeA,ButtonTypeB>);

            if (bBackUpTypeA)
            {
                foreach(var ButtonA in ButtonListA)
                {
                    ButtonA.BackUpPush();
                }
            }
            if (bBackUpTypeB)
            {
                foreach (var ButtonB in ButtonListB)
                {
                    ButtonB.BackUpPush();
                }
            }

        }
        /// <summary>
        /// Restores the newest snapshot by replacing the LSList and SettledLS references with the
        /// popped ones; Stack.Pop throws InvalidOperationException if nothing was pushed. NewLSList
        /// is not part of a snapshot.
        /// </summary>
        public virtual void BackUpPop()
        {
            LSList = LSListBackUp.Pop();
            SettledLS = SettledLSBackUp.Pop();

            if (bBackUpTypeA)
            {
                foreach (var ButtonA in ButtonListA)
                {
                    ButtonA.BackUpPop();
                }
            }
            if (bBackUpTypeB)
            {
                foreach (var ButtonB in ButtonListB)
                {
                    ButtonB.BackUpPop();
                }
            }
        }
        /// <summary>
        /// Discards the newest snapshot and keeps the current state; like BackUpPop, it needs a
        /// prior push.
        /// </summary>
        public virtual void BackUpDelete()
        {
            LSListBackUp.Pop();
            SettledLSBackUp.Pop();

            if (bBackUpTypeA)
            {
                foreach (var ButtonA in ButtonListA)
                {
                    ButtonA.BackUpDelete();
                }
            }
            if (bBackUpTypeB)
            {
                foreach (var ButtonB in ButtonListB)
                {
                    ButtonB.BackUpDelete();
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns to the constructor's starting state: one locked set over all buttons, an empty
        /// settled set, flagged buttons cleared, and every stored snapshot dropped.
        /// </summary>
        public virtual void ClearData()
        {
            LSList.Clear();
            LSList.Add(new LockedSetBase<ButtonTypeA, ButtonTypeB>(BS, SS, ButtonListA, ButtonListB, this));
            SettledLS = new SettledLockedSetBase<ButtonTypeA, ButtonTypeB>(BS, SS, this);

            if (bBackUpTypeA)
            {
                foreach (var ButtonA in ButtonListA)
                {
                    ButtonA.ClearData();
                }
            }
            if (bBackUpTypeB)
            {
                foreach (var ButtonB in ButtonListB)
                {
                    ButtonB.ClearData();
                }
            }

            LSListBackUp.Clear();
            SettledLSBackUp.Clear();
        }

        /// <summary>
        /// Does the same reset as ClearData, but keeps the snapshot stacks and calls
        /// ClearDataExceptBackUp on the buttons, so a later BackUpPop still returns to a saved
        /// state.
        /// </summary>
        public virtual void ClearExceptBackUp()
        {
            LSList.Clear();
            LSList.Add(new LockedSetBase<ButtonTypeA, ButtonTypeB>(BS, SS, ButtonListA, ButtonListB, this));
            SettledLS = new SettledLockedSetBase<ButtonTypeA, ButtonTypeB>(BS, SS, this);

            if (bBackUpTypeA)
            {
                foreach (var ButtonA in ButtonListA)
                {
                    ButtonA.ClearDataExceptBackUp();
                }
            }
            if (bBackUpTypeB)
            {
                foreach (var ButtonB in ButtonListB)
                {
                    ButtonB.ClearDataExceptBackUp();
                }
            }
        }
        /// <summary>
        /// NavigationDataをクリアする
        /// </summary>
        public void ClearNDS()
        {
            // Only sets already in LSList are cleared; the settled set and any sets still waiting
            // in NewLSList are left as they are.
            foreach (var LS in LSList)
            {
                LS.ClearNDS();
            }
        }

        /// <summary>
        /// Runs Turples on each locked set in list order and stops at the first one that returns
        /// Success or Error, which becomes the result; if none does, the result stays NotChanged.
        /// Example: with sets returning NotChanged, Success, Error, only the first two run and
        /// Success is returned.
        /// </summary>
        public InputResult NewTurples(int nNumberOfButtons, bool bNavigation, bool bOutput, bool bAlert)
        {
            InputResult IR = InputResult.NotChanged;
            foreach (var LS in LSList)
            {
                InputResult IRTemp = LS.Turples(nNumberOfButtons, bNavigation, bOutput, bAlert);
                switch (IRTemp)
                {
                    case InputResult.Success:
                        IR = InputResult.Success;
                        break;
                    case InputResult.Error:
                        IR = InputResult.Error;
                        break; 
                }
                if (IR != InputResult.NotChanged)
                    break;
            }
            // Queued sets join only after the loop, because adding to LSList while the foreach
            // enumerates it would throw InvalidOperationException; the queue is then emptied so
            // the sets are not added twice.
            LSList.AddRange(NewLSList);
            NewLSList.Clear();
            return IR;
        }

        #region 未実装仕様

        /// <summary>
        /// 魚系テクニックを使用した余剰数字の候補の解説を追加する
        /// </summary>
        public virtual void CreateFinnedFishExplanation(int nNumberOfButtons, IEnumerable<ButtonElement> ButtonListA, IEnumerable<ButtonElement> ButtonListB, IEnumerable<PossibilityObject> TruePOList, IEnumerable<PossibilityObject> DisablePOList, TurplesType TT, NavigationDataSet NDS)
        {
            // Every call throws InvalidOperationException unless a subclass overrides this method.
            throw new InvalidOperationException();
        }
        #endregion

        /// <summary>
        /// 確定ボタンを追加する
        /// </summary>
        public InputResult AddSettledButton(PossibilityBase PB, ButtonElement SenderButton)
        {
            //SettledLSに既に同じものが含まれている場合は変更が起きない
            if (SettledLS.ContainButton(SenderButton))
            {
                // A button already in the settled set changes nothing, so a repeated report of the
                // same button returns NotChanged.
                return InputResult.NotChanged;
            }

            //追加するボタンをListA,ListBから探し、SettledLSを分割する
            
            //初期設定
            ButtonTypeA ButtonA = default(ButtonTypeA); 
            ButtonTypeB ButtonB = default(ButtonTypeB);

            LockedSetBase<ButtonTypeA, ButtonTypeB> ModifyLS = null;

            // Finds the first locked set whose A list, then whose B list, holds the sender. The
            // type checks compare exact runtime types, so a sender of a subclass type matches
            // neither branch. When both type parameters are the same type, both branches can run
            // for one set, with A checked first.
            foreach (var LS in LSList)
            {
                //ButtonTypeAの確定マス
                if (SenderButton.GetType() == typeof(ButtonTypeA))
                {

                    foreach (var Button in LS.ButtonListA)
                    {
                        //マス同士が同一と判定された場合
                        if (Button.Equals(SenderButton))
                        {
                            ModifyLS = LS;
                            ButtonA = SenderButton as ButtonTypeA;

                            //ButtonTypeBのマスを探す
                            foreach (var OppositeButton in LS.ButtonListB)
                            {
                                //候補のボタンを含むかを確認
                                if (PB.AllButtonList.Contains(OppositeButton))
                                {
                                    // The partner is the first button of the opposite list that PB
                                    // also covers; any later match is ignored.
                                    ButtonB = OppositeButton;
                                    break;
                                }
                            }

                            break;
                        }
                    }
                }

                if (ModifyLS != null)
                    break;

                //ButtonTypeBの確定マス
                if (SenderButton.GetType() == typeof(ButtonTypeB))
                {
                    foreach (var Button in LS.ButtonListB)
                    {
                        //マス同士が同一と判定された場合
                        if (Button.Equals(SenderButton))
                        {
                            ModifyLS = LS;
                            ButtonB = SenderButton as ButtonTypeB;

                            //ButtonTypeAのマスを探す
                            foreach (var OppositeButton in LS.ButtonListA)
                            {
                                //候補のボタンを含むかを確認
                                if (PB.AllButtonList.Contains(OppositeButton))
                                {
                                    ButtonA = OppositeButton;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }

                if (ModifyLS != null)
                    break;
            }

            if (ModifyLS != null)
            {
                // The sender was found, but no button in the other list shares PB, so no pair can
                // be formed and every set is left unchanged.
                if (ButtonA == null || ButtonB == null)
                    return InputResult.Error;

                //LSを分割する
                ModifyLS.RemoveButtonPair(ButtonA, ButtonB);
                //確定LSに追加する
                SettledLS.AddSettledButton(ButtonA, ButtonB);
                return InputResult.Success;
            }

            // Reached when no locked set holds the sender, or when the sender's runtime type
            // matches neither button type.
            return InputResult.NotChanged;
        }

        /// <summary>
        /// 解法系テクニック用のメソッド
        /// </summary>
        public virtual void AddLockedSet(IEnumerable<ButtonTypeA> ListA, IEnumerable<ButtonTypeB> ListB)            
        {
            // The new set is only queued here; it becomes part of LSList at the end of the next
            // NewTurples call.
            var NewLS = new LockedSetBase<ButtonTypeA,ButtonTypeB>(BS,SS,ListA,ListB,this);
            NewLSList.Add(NewLS);
        }
    }
}
