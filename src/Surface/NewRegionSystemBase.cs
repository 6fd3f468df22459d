/*
 * Holds two button lists of equal length together with the big and small surfaces. The constructor
 * copies both sequences and throws InvalidOperationException when their counts differ. Derived
 * classes shrink or grow the lists in pairs and use nNumberOfButtons as the size of the set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NumberPlaceMakerForm.Surface
{
    /// <summary>
    /// ButtonListA及びButtonListBを等しくしていく操作を実装する為に雛型として使用する。派生クラスでは独自機能を実装してゆく。
    /// </summary>
    /// <typeparam name="ButtonTypeA">サーフェス転換前のボタンタイプを記述</typeparam>
    /// <typeparam name="ButtonTypeB">サーフェス転換後のボタンタイプを記述</typeparam>
    public class NewRegionSystemBase<ButtonTypeA, ButtonTypeB> where ButtonTypeA : ButtonElement where ButtonTypeB : ButtonElement
    {
        public List<ButtonTypeA> ButtonListA { get; private set; }
        public List<ButtonTypeB> ButtonListB { get; private set; }
        public BigSurface BS { get; private set; }
        public SmallSurface SS { get; private set; }
        /// <summary>
        /// Reads only the A side, relying on both lists having the same length.
        /// </summary>
        public int nNumberOfButtons { get { return ButtonListA.Count; } }

        public NewRegionSystemBase(BigSurface BS, SmallSurface SS, IEnumerable<ButtonTypeA> ButtonListA, IEnumerable<ButtonTypeB> ButtonListB)
        {
            this.BS = BS;
            this.SS = SS;
            // Copies are taken, so removals made by derived classes do not touch the caller's
            // collections.
            this.ButtonListA = new List<ButtonTypeA>(ButtonListA);
            this.ButtonListB = new List<ButtonTypeB>(ButtonListB);

            // Unequal counts mean the layout is inconsistent, so construction fails rather than
            // build a broken set.
            if (this.ButtonListA.Count != this.ButtonListB.Count)
            {
                //Surfaceのボタン配置にエラーが存在したので解法終了。
                throw new InvalidOperationException();
            }
        }
        /// <summary>
        /// ButtonListAに引数で指定したボタンが存在するかを調べる
        /// </summary>
        public bool IsButtonExist(ButtonTypeA b)
        {
            return ButtonListA.Contains(b);
        }
        /// <summary>
        /// ButtonListBに引数で指定したボタンが存在するかを調べる
        /// </summary>
        public bool IsButtonExist(ButtonTypeB b)
        {
            return ButtonListB.Contains(b);
        }
    }
}
