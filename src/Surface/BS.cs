/*
 * Holds the whole puzzle board: a grid of cells (ButtonEx) with one PossibilityObject per cell and
 * number, plus the SmallSurface objects that group those cells. On top of them it drives input,
 * undo and redo, solving techniques, step-by-step navigation, puzzle generation and HTML export.
 * Board state is rebuilt from the operation history: RestoreUsingOperation writes each recorded
 * value into a cell's nVirtualQuestion, and UseVirtualData clears the board and replays those
 * values. Tentative changes are bracketed by BackUpPush and then one BackUpPop (discard the trial)
 * or one BackUpDelete (keep it). Navigation collects NavigationDataSet objects in NDSList and
 * pages through them with two cursors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using NumberPlaceMakerForm.PlayMode;
using NumberPlaceMakerForm.Surface.ALSSystem;
using NumberPlaceMakerForm.Surface.Navigation;
using NumberPlaceMakerForm.SurfaceSetting;
using NumberPlaceMakerForm.TechniqueSetting;
using NumberPlaceMakerForm.Tools;

namespace NumberPlaceMakerForm.Surface
{
    /// <summary>
    /// 盤面全体を管理するClassです。
    /// <para />マス、小盤面、操作履歴、ナビゲーション、問題作成及び出力に関する処理を記述しています。
    /// </summary>
    public class BigSurface
    {
        /// <summary>
        /// Cells indexed [x, y]. An entry is null where the shape in SSD has no cell, so every loop
        /// over this array checks for null before touching a cell.
        /// </summary>
        public ButtonEx[,] arrButton;
        public Size SurfaceSize;
        /// <summary>
        /// Small surfaces in the order of SSD.SurfaceList; the index handed to each SmallSurface
        /// constructor is its position in this list.
        /// </summary>
        private List<SmallSurface> SSList;
        /// <summary>
        /// Cells for which GetNumberOfSS is two or more. It is filled only when there are at least
        /// two small surfaces, and CreateAnswer gives these cells values before any single surface
        /// is filled.
        /// </summary>
        private List<ButtonEx> OverlapButtonList;
        /// <summary>
        /// Every existing cell in x-major order (x outer, y inner), so the backup methods can walk
        /// cells without null checks for holes.
        /// </summary>
        private List<ButtonEx> AllButton;
        private ButtonEx _SelectedButton;
        /// <summary>
        /// Working lists for the component search in ALSALCMain. BegeinALSALC recreates them, and
        /// AddLinkableObject needs LinkableObjectList to have been created there first.
        /// </summary>
        private List<GroupPossibility> LinkableObjectList;
        private List<GroupPossibility> SearchListTemp;
        private List<GroupPossibility> SearchListTempNotChecked;
        private List<List<GroupPossibility>> SCCListSub;
        /// <summary>
        /// Operation history. Entries before nOperationFirst are givens that Undo cannot remove,
        /// entries before nOperationNext are applied, and entries from nOperationNext on are
        /// available to Redo. Example: 30 givens and 2 moves give First 30, Next 32 and Count 32;
        /// after one Undo, Next is 31 and one Redo is possible.
        /// </summary>
        private List<OperationSaveClass> OperationList;
        private int nOperationNext;
        private int nOperationFirst;
        /// <summary>
        /// Read by NavigationShowNext2 to choose which navigation sets are shown, and set back to
        /// false by ClearNDS.
        /// </summary>
        public bool bInputOccurred;
        /// <summary>
        /// Navigation sets. nCurrentNDSNumber indexes this list and nCurrentNDNumber indexes the
        /// pages (NDList) of that set; -1 in either means nothing is current.
        /// </summary>
        private List<NavigationDataSet> NDSList;
        private List<SCCClass> SCCList = new List<SCCClass>();
        private int nCurrentNDSNumber = -1;
        private int nCurrentNDNumber = -1;

        /// <summary>
        /// Indexed [x, y, n - 1] for number n; all nSize entries are null at holes.
        /// </summary>
        public PossibilityObject[,,] arrPossibilityObject { get; private set; }

        public OutputSystem OutputSystem { get; private set; }

        public DefaultWindow DW { get; private set; }

        public ExamineSttingWindow ExamineSettingSystem { get; private set; }

        public SurfaceSettingData SSD { get; private set; }

        public int nNumberOfSS { get; private set; }

        public int nSize { get; private set; }

        public LineData[,] arrRightLineData { get; private set; }

        public LineData[,] arrBottomLineData { get; private set; }

        /// <summary>
        /// 全てのマスの解が確定しているかどうかを取得します。
        /// </summary>
        public bool bSolved
        {
            get
            {
                // Returns false at the first existing cell whose nAnswer is 0. Holes are skipped,
                // so a shape with no cells at all counts as solved.
                for (int x = 0; x < SurfaceSize.Width; x++)
                {
                    for (int y = 0; y < SurfaceSize.Height; y++)
                    {
                        if (arrButton[x, y] != null && arrButton[x, y].nAnswer == 0)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Builds everything in a fixed order: cells and candidates, small surfaces, pattern
        /// creation, border lines, links to the other systems, the history and the overlap list.
        /// Example: nWidth 9, nHeight 9 and nSize 9 with no holes give 81 cells and 729
        /// PossibilityObject instances.
        /// </summary>
        public BigSurface(DefaultWindow DW, SurfaceSettingData SSD)
        {
            this.DW = DW;
            nSize = SSD.nSize;
            this.SSD = SSD;
            nNumberOfSS = this.SSD.SurfaceList.Count();
            SurfaceSize = new Size(SSD.nWidth, SSD.nHeight);
            arrPossibilityObject = new PossibilityObject[SurfaceSize.Width, SurfaceSize.Height, nSize];
            arrButton = new ButtonEx[SurfaceSize.Width, SurfaceSize.Height];
            AllButton = new List<ButtonEx>();
            for (int x = 0; x < SurfaceSize.Width; x++)
            {
                for (int y = 0; y < SurfaceSize.Height; y++)
                {
                    if (this.SSD.arrIsButtonExist[x, y])
                    {
                        // The per-cell array holds the same instances as arrPossibilityObject, so
                        // a candidate changed through a cell is seen through the 3D array as well.
                        PossibilityObject[] possibilities = new PossibilityObject[nSize];
                        for (int n = 1; n <= nSize; n++)
                        {
                            arrPossibilityObject[x, y, n - 1] = new PossibilityObject(this, x, y, n);
                            possibilities[n - 1] = arrPossibilityObject[x, y, n - 1];
                        }
                        arrButton[x, y] = new ButtonEx(this, x, y, possibilities);
                        AllButton.Add(arrButton[x, y]);
                    }
                    else
                    {
                        for (int n = 1; n <= nSize; n++)
                        {
                            arrPossibilityObject[x, y, n - 1] = null;
                        }
                        arrButton[x, y] = null;
                    }
                }
            }
            SSList = new List<SmallSurface>();
            for (int i = 0; i < SSD.SurfaceList.Count; i++)
            {
                // Surfaces are built only after every cell exists; the index i is the surface's
                // position in SSList.
                SSList.Add(new SmallSurface(this, SSD.SurfaceList[i], i));
            }
            //重なるマスは全ての小盤面のグループを持つので、小盤面が揃ってから解答パターンの作成を始める
            foreach (SmallSurface SS in SSList)
            {
                SS.StartPatternCreating();
            }
            // Border to the right of (x, y): Thin when both cells exist and bExistInTheSameBlock
            // is true, Thick when they are in different blocks or only one of them exists, NoLine
            // when neither exists. In the last column an existing cell gets Thick and a hole
            // NoLine. Example: cells (2, 0) and (3, 0) in different blocks give Thick.
            arrRightLineData = new LineData[SurfaceSize.Width, SurfaceSize.Height];
            arrBottomLineData = new LineData[SurfaceSize.Width, SurfaceSize.Height];
            for (int x = 0; x < SurfaceSize.Width; x++)
            {
                for (int y = 0; y < SurfaceSize.Height; y++)
                {
                    if (x != SurfaceSize.Width - 1)
                    {
                        if (arrButton[x, y] != null && arrButton[x + 1, y] != null)
                        {
                            if (arrButton[x, y].bExistInTheSameBlock(arrButton[x + 1, y]))
                            {
                                arrRightLineData[x, y] = LineData.Thin;
                            }
                            else
                            {
                                arrRightLineData[x, y] = LineData.Thick;
                            }
                        }
                        else if (arrButton[x, y] != null || arrButton[x + 1, y] != null)
                        {
                            arrRightLineData[x, y] = LineData.Thick;
                        }
                        else
                        {
                            arrRightLineData[x, y] = LineData.NoLine;
                        }
                    }
                    else if (arrButton[x, y] != null)
                    {
                        arrRightLineData[x, y] = LineData.Thick;
                    }
                    else
                    {
                        arrRightLineData[x, y] = LineData.NoLine;
                    }

                    // Same rule for the border under (x, y), comparing with the cell below and
                    // treating the last row like the last column above.
                    if (y != SurfaceSize.Height - 1)
                    {
                        if (arrButton[x, y] != null && arrButton[x, y + 1] != null)
                        {
                            if (arrButton[x, y].bExistInTheSameBlock(arrButton[x, y + 1]))
                            {
                                arrBottomLineData[x, y] = LineData.Thin;
                            }
                            else
                            {
                                arrBottomLineData[x, y] = LineData.Thick;
                            }
                        }
                        else if (arrButton[x, y] != null || arrButton[x, y + 1] != null)
                        {
                            arrBottomLineData[x, y] = LineData.Thick;
                        }
                        else
                        {
                            arrBottomLineData[x, y] = LineData.NoLine;
                        }
                    }
                    else if (arrButton[x, y] != null)
                    {
                        arrBottomLineData[x, y] = LineData.Thick;
                    }
                    else
                    {
                        arrBottomLineData[x, y] = LineData.NoLine;
                    }
                }
            }
            // Each system obtained from DW gets this board through SetBS only after the grid, the
            // surfaces and both border arrays exist.
            this.OutputSystem = this.DW.GetOutputSystem();
            this.OutputSystem.SetBS(this);
            this.DW.GetInputSystem().SetBS(this);
            ExamineSettingSystem = this.DW.GetExamineSettingSystem();
            ExamineSettingSystem.SetBS(this);
            // Empty history; 30 is just the initial list capacity, not a limit on the number of
            // operations.
            OperationList = new List<OperationSaveClass>(30);
            nOperationFirst = 0;
            nOperationNext = 0;
            OverlapButtonList = new List<ButtonEx>();
            // With fewer than two small surfaces the list stays empty, and CreateAnswer then skips
            // CreateSurfacePart.
            if (SSList.Count >= 2)
            {
                for (int x = 0; x < SurfaceSize.Width; x++)
                {
                    for (int y = 0; y < SurfaceSize.Height; y++)
                    {
                        if (arrButton[x, y] != null && arrButton[x, y].GetNumberOfSS() >= 2)
                        {
                            OverlapButtonList.Add(arrButton[x, y]);
                        }
                    }
                }
            }
            NDSList = new List<NavigationDataSet>();
        }

        #region バックアップ

        /// <summary>
        /// Saves the state of every small surface and then every cell. Each push must be matched by
        /// one BackUpPop, which restores that state, or one BackUpDelete, which drops it and keeps
        /// the current board; InputOutSide, NavigationShowNext2 and CheckAll follow this pairing.
        /// </summary>
        public void BackUpPush()
        {
            foreach (SmallSurface ss in SSList)
            {
                ss.BackUpPush();
            }
            foreach (ButtonEx button in AllButton)
            {
                button.BackUpPush();
            }
        }

        /// <summary>
        /// Restores the most recent push, surfaces first and then cells, the same order as
        /// BackUpPush.
        /// </summary>
        public void BackUpPop()
        {
            foreach (SmallSurface ss in SSList)
            {
                ss.BackUpPop();
            }
            foreach (ButtonEx button in AllButton)
            {
                button.BackUpPop();
            }
        }

        /// <summary>
        /// Drops the most recent push without restoring it; here cells are handled before the small
        /// surfaces.
        /// </summary>
        public void BackUpDelete()
        {
            foreach (ButtonEx button in AllButton)
            {
                button.BackUpDelete();
            }
            foreach (SmallSurface ss in SSList)
            {
                ss.BackUpDelete();
            }
        }

        #endregion

        #region 選択

        public ButtonEx SelectedButton
        {
            get
            {
                return _SelectedButton;
            }
            // Changes are ignored outside the Default and PlayMode form states. The old cell is
            // removed from _SelectedButton before it is redrawn, so it is drawn unselected. The
            // new cell is then flagged, drawn and used to refresh the input buttons. In PlayMode
            // the new value, null included, is also passed to DW.PlayModeSetButton.
            private set
            {
                if (DW.CurrentFormState != FormState.Default && DW.CurrentFormState != FormState.PlayMode)
                {
                    return;
                }
                if (_SelectedButton != null)
                {
                    ButtonEx previous = _SelectedButton;
                    _SelectedButton.bNeedToReviseDisplay = true;
                    _SelectedButton = null;
                    DW.InvokeDrawCell(previous);
                }
                _SelectedButton = value;
                if (_SelectedButton != null)
                {
                    _SelectedButton.bNeedToReviseDisplay = true;
                    DW.InvokeDrawCell(_SelectedButton);
                    SetInputButton(_SelectedButton);
                }
                else
                {
                    SetInputButton((ButtonEx)null);
                }
                if (DW.CurrentFormState == FormState.PlayMode)
                {
                    DW.PlayModeSetButton(value);
                }
            }
        }

        /// <summary>
        /// Null clears the input buttons. Otherwise the cell's current candidate list is passed,
        /// together with whether the cell holds a given (nQuestion not 0).
        /// </summary>
        public void SetInputButton(ButtonEx bu)
        {
            if (bu == null)
            {
                DW.InvokeInputButtons(null, false);
                return;
            }
            DW.InvokeInputButtons(bu.GetPossibleNumberList(), bu.nQuestion != 0);
        }

        /// <summary>
        /// Coordinates outside the grid are handled as no cell; a hole inside the grid reaches the
        /// other overload as null through the array lookup.
        /// </summary>
        public void SetInputButton(int nLocationX, int nLocationY)
        {
            if (nLocationX < 0 || nLocationY < 0 || nLocationX >= SurfaceSize.Width || nLocationY >= SurfaceSize.Height)
            {
                SetInputButton((ButtonEx)null);
                return;
            }
            SetInputButton(arrButton[nLocationX, nLocationY]);
        }

        /// <summary>
        /// Out-of-range coordinates and holes leave the selection as it is.
        /// </summary>
        public void SelectButton(int nLocationX, int nLocationY)
        {
            if (nLocationX < 0 || nLocationY < 0 || nLocationX >= SurfaceSize.Width || nLocationY >= SurfaceSize.Height)
            {
                return;
            }
            if (arrButton[nLocationX, nLocationY] == null)
            {
                return;
            }
            SelectedButton = arrButton[nLocationX, nLocationY];
        }

        /// <summary>
        /// With nothing selected, only (0, 0) can be chosen, and only if it is a cell. Otherwise
        /// the position steps one cell in the direction, wrapping to the opposite edge, until a
        /// cell is found. The loop ends because at worst it comes round to the selected cell again.
        /// Example: width 9, x 8, Right gives x 0 in the same row; a hole there moves on to x 1.
        /// </summary>
        public void ChangeSelection(ArrowDirections Direction)
        {
            if (SelectedButton == null)
            {
                if (arrButton[0, 0] != null)
                {
                    SelectButton(0, 0);
                }
                return;
            }
            Point location = new Point(SelectedButton.pAbsoluteLocation.X, SelectedButton.pAbsoluteLocation.Y);
            do
            {
                switch (Direction)
                {
                    case ArrowDirections.Down:
                        location.Y++;
                        if (location.Y >= SurfaceSize.Height)
                        {
                            location.Y = 0;
                        }
                        break;
                    case ArrowDirections.Up:
                        location.Y--;
                        if (location.Y < 0)
                        {
                            location.Y = SurfaceSize.Height - 1;
                        }
                        break;
                    case ArrowDirections.Right:
                        location.X++;
                        if (location.X >= SurfaceSize.Width)
                        {
                            location.X = 0;
                        }
                        break;
                    case ArrowDirections.Left:
                        location.X--;
                        if (location.X < 0)
                        {
                            location.X = SurfaceSize.Width - 1;
                        }
                        break;
                }
            } while (arrButton[location.X, location.Y] == null);
            SelectButton(location.X, location.Y);
        }

        public void ClearSelection()
        {
            SelectedButton = null;
        }

        #endregion

        #region 入力

        /// <summary>
        /// Applies a number, or 0 to clear, to the selected cell. A number that is not a candidate
        /// is refused with an alert. Otherwise the board is backed up, the value applied and the
        /// board examined; on Error the backup is restored. For any other result the input buttons
        /// are refreshed, the backup dropped and the operation recorded, which also cuts off any
        /// redo entries.
        /// </summary>
        public InputResult InputOutSide(int n)
        {
            if (SelectedButton == null)
            {
                return InputResult.NotChanged;
            }
            if (n != 0 && !SelectedButton.IsExist(n))
            {
                DW.ShowAlert("指定されたマスには" + n.ToString() + "は入りません。", "入力エラー");
                return InputResult.Error;
            }
            BackUpPush();
            InputResult result = InputAndCheck(SelectedButton, n);
            if (result == InputResult.Success)
            {
                result = Examine(false, true);
            }
            if (result == InputResult.Error)
            {
                BackUpPop();
                return InputResult.Error;
            }
            DW.InvokeInputButtons(SelectedButton.GetPossibleNumberList(), SelectedButton.nQuestion != 0);
            BackUpDelete();
            AddOperation(SelectedButton.pAbsoluteLocation.X, SelectedButton.pAbsoluteLocation.Y, n);
            return result;
        }

        /// <summary>
        /// A value equal to the current given returns NotChanged. Clearing (n 0) rebuilds the board
        /// from the history with this cell's virtual value set to 0, so candidates removed because
        /// of the old value come back. A number is applied directly through SetQuestion.
        /// </summary>
        private InputResult InputAndCheck(ButtonEx b, int n)
        {
            if (b == null)
            {
                return InputResult.NotChanged;
            }
            if (b.nQuestion == n)
            {
                return InputResult.NotChanged;
            }
            if (n == 0)
            {
                RestoreUsingOperation();
                b.nVirtualQuestion = 0;
                return UseVirtualData(true);
            }
            return b.SetQuestion(n, false);
        }

        #endregion

        #region 解析

        public InputResult Examine(bool bNavigation, bool bAlert)
        {
            // Forwards to ExamineSettingSystem with its third flag false; bNavigation and bAlert
            // are passed through unchanged.
            return ExamineSettingSystem.Examine(bNavigation, bAlert, false);
        }

        /// <summary>
        /// Repeats Basic with cells first and no navigation, output or alerts until a pass returns
        /// anything other than Success. It therefore stops both when nothing more changes and on
        /// Error. CreateQuestion uses it to find out which blanks these steps can fill.
        /// </summary>
        private void ExamineForQuestionMaking()
        {
            InputResult result = InputResult.NotChanged;
            do
            {
                result = Basic(false, true, false, false);
            } while (result == InputResult.Success);
        }

        /// <summary>
        /// Runs the basic step on every unsolved cell and on every small surface; bNakedPrior true
        /// puts the cells first, false puts the surfaces first. Error returns at once. With
        /// bNavigation the first Success returns, so one call yields one step. Without it every
        /// cell and surface runs, and Success is returned if any of them reported it.
        /// </summary>
        public InputResult Basic(bool bNavigation, bool bNakedPrior, bool bOutput, bool bAlert)
        {
            InputResult result = InputResult.NotChanged;
            InputResult temp;
            if (bNakedPrior)
            {
                foreach (ButtonEx button in arrButton)
                {
                    if (button != null && button.nAnswer == 0)
                    {
                        temp = button.Basic(bNavigation, bOutput, bAlert);
                        if (temp == InputResult.Error)
                        {
                            return InputResult.Error;
                        }
                        if (temp == InputResult.Success)
                        {
                            if (bNavigation)
                            {
                                return InputResult.Success;
                            }
                            result = InputResult.Success;
                        }
                    }
                }
                foreach (SmallSurface ss in SSList)
                {
                    temp = ss.Basic(bNavigation, bOutput, bAlert);
                    if (temp == InputResult.Error)
                    {
                        return InputResult.Error;
                    }
                    if (temp == InputResult.Success)
                    {
                        if (bNavigation)
                        {
                            return InputResult.Success;
                        }
                        result = InputResult.Success;
                    }
                }
            }
            else
            {
                foreach (SmallSurface ss in SSList)
                {
                    temp = ss.Basic(bNavigation, bOutput, bAlert);
                    if (temp == InputResult.Error)
                    {
                        return InputResult.Error;
                    }
                    if (temp == InputResult.Success)
                    {
                        if (bNavigation)
                        {
                            return InputResult.Success;
                        }
                        result = InputResult.Success;
                    }
                }
                foreach (ButtonEx button in arrButton)
                {
                    if (button != null && button.nAnswer == 0)
                    {
                        temp = button.Basic(bNavigation, bOutput, bAlert);
                        if (temp == InputResult.Error)
                        {
                            return InputResult.Error;
                        }
                        if (temp == InputResult.Success)
                        {
                            if (bNavigation)
                            {
                                return InputResult.Success;
                            }
                            result = InputResult.Success;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gives each small surface a turn in SSList order and returns the first Success or Error;
        /// NotChanged means no surface reported either. Turples, GridAnalysis and FinnedFish below
        /// follow the same pattern, passing nNumberOfGroups or the flags through unchanged.
        /// </summary>
        public InputResult LockedCandidate(int nNumberOfGroups, bool bNavigation, bool bOutput, bool bAlert)
        {
            foreach (SmallSurface ss in SSList)
            {
                InputResult result = ss.LockedCandidate(nNumberOfGroups, bNavigation, bOutput, bAlert);
                if (result == InputResult.Success || result == InputResult.Error)
                {
                    return result;
                }
            }
            return InputResult.NotChanged;
        }

        public InputResult Turples(int nNumberOfGroups, bool bNavigation, bool bOutput, bool bAlert)
        {
            foreach (SmallSurface ss in SSList)
            {
                InputResult result = ss.NewTurples(nNumberOfGroups, bNavigation, bOutput, bAlert);
                if (result == InputResult.Success || result == InputResult.Error)
                {
                    return result;
                }
            }
            return InputResult.NotChanged;
        }

        public InputResult GridAnalysis(int nNumberOfGroups, bool bNavigation, bool bOutput, bool bAlert)
        {
            foreach (SmallSurface ss in SSList)
            {
                InputResult result = ss.GridAnalysis(nNumberOfGroups, bNavigation, bOutput, bAlert);
                if (result == InputResult.Success || result == InputResult.Error)
                {
                    return result;
                }
            }
            return InputResult.NotChanged;
        }

        public InputResult FinnedFish(bool bNavigation, bool bOutput, bool bAlert)
        {
            foreach (SmallSurface ss in SSList)
            {
                InputResult result = ss.FinnedFish(bNavigation, bOutput, bAlert);
                if (result == InputResult.Success || result == InputResult.Error)
                {
                    return result;
                }
            }
            return InputResult.NotChanged;
        }

        /// <summary>
        /// Resets the shared working lists and calls BeginALSALC on every cell, on every
        /// NumberButton of every group, and on every ButtonElement in both lists of each
        /// column-block and row-block LockedCandidateGroup. XYwing and ALSALCMain call it before
        /// any ALS list or link is built.
        /// </summary>
        public void BegeinALSALC()
        {
            LinkableObjectList = new List<GroupPossibility>();
            SearchListTemp = new List<GroupPossibility>();
            SearchListTempNotChecked = new List<GroupPossibility>();
            SCCListSub = new List<List<GroupPossibility>>();
            SCCList = new List<SCCClass>();
            for (int x = 0; x < SurfaceSize.Width; x++)
            {
                for (int y = 0; y < SurfaceSize.Height; y++)
                {
                    if (arrButton[x, y] != null)
                    {
                        arrButton[x, y].BeginALSALC();
                    }
                }
            }
            foreach (SmallSurface ss in SSList)
            {
                foreach (Group group in ss.GroupList)
                {
                    foreach (NumberButton numberButton in group.NumberButtonList)
                    {
                        numberButton.BeginALSALC();
                    }
                }
                foreach (LockedCandidateGroup lcGroup in ss.arrColBlockGroup)
                {
                    foreach (ButtonElement element in lcGroup.ButtonListA)
                    {
                        element.BeginALSALC();
                    }
                    foreach (ButtonElement element in lcGroup.ButtonListB)
                    {
                        element.BeginALSALC();
                    }
                }
                foreach (LockedCandidateGroup lcGroup in ss.arrRowBlockGroup)
                {
                    foreach (ButtonElement element in lcGroup.ButtonListA)
                    {
                        element.BeginALSALC();
                    }
                    foreach (ButtonElement element in lcGroup.ButtonListB)
                    {
                        element.BeginALSALC();
                    }
                }
            }
        }

        /// <summary>
        /// Appends to the list created by BegeinALSALC; before that method has run, the field is
        /// still null.
        /// </summary>
        public void AddLinkableObject(GroupPossibility LO)
        {
            LinkableObjectList.Add(LO);
        }

        /// <summary>
        /// XY-wing系解法(XY-wing, XYZ-wing, WXYZ-wing, sue de coq)を実行します。
        /// </summary>
        /// <param name="nParam">ALSのマスの数</param>
        public InputResult XYwing(int nParam, bool bNavigation, bool bOutput, bool bAlert)
        {
            // Pairs each pivot from GetALSList(1), which must hold exactly two numbers, with each
            // wing from GetALSList(nParam) that contains both. When the pivot's entry for one
            // number (the link) has a weak link to the wing's entry for that number, the possible
            // candidates of the pivot's other number seen by both the pivot's and the wing's
            // entries for it are removed. Example: pivot {3, 7}, wing {3, 5, 7}, link 3: possible
            // 7s seen by both 7 entries are denied.
            BegeinALSALC();
            List<ALSClass> pivotALSList = new List<ALSClass>();
            List<ALSClass> wingALSList = new List<ALSClass>();
            foreach (SmallSurface ss in SSList)
            {
                foreach (Group group in ss.GroupList)
                {
                    // Pivot and wing lists are gathered from every group of every small surface
                    // before any pair is tested.
                    pivotALSList.AddRange(group.GetALSList(1, bNavigation));
                    wingALSList.AddRange(group.GetALSList(nParam, bNavigation));
                }
            }
            foreach (SmallSurface ss in SSList)
            {
                foreach (Group group in ss.GroupList)
                {
                    // Weak links are built per group after all ALS lists exist, and are read below
                    // through WeakLinkClass.
                    group.CreateWeakLink();
                }
            }
            foreach (ALSClass pivot in pivotALSList)
            {
                foreach (ALSClass wing in wingALSList)
                {
                    // A pivot that does not hold exactly two numbers makes the whole call return
                    // Error, with an alert if bAlert is set.
                    if (pivot.NumberList.Count() != 2)
                    {
                        if (bAlert)
                        {
                            DW.ShowAlert("XY-wing系テクニックにおいて、" + pivot.ToString() + "の数字の数に矛盾が有ります。", "解析エラー");
                        }
                        return InputResult.Error;
                    }
                    // A wing that lacks either pivot number cannot form the pattern, so this pair
                    // is skipped.
                    if (!wing.NumberList.Contains(pivot.NumberList.ElementAt(0)) || !wing.NumberList.Contains(pivot.NumberList.ElementAt(1)))
                    {
                        continue;
                    }
                    foreach (GroupPossibility pivotLinkGP in pivot.DGPList)
                    {
                        foreach (GroupPossibility wingLinkGP in wing.DGPList)
                        {
                            // Only a pivot entry and a wing entry joined by a weak link are used;
                            // the number of that pivot entry becomes the link number.
                            if (!pivotLinkGP.WeakLinkClass.Contains(wingLinkGP))
                            {
                                continue;
                            }
                            GroupPossibility pivotOtherGP = null;
                            // The pivot's other entry carries the number to deny; this takes
                            // DGPList to have two entries, one per pivot number.
                            if (pivot.DGPList.ElementAt(0).Equals(pivotLinkGP))
                            {
                                pivotOtherGP = pivot.DGPList.ElementAt(1);
                            }
                            else
                            {
                                pivotOtherGP = pivot.DGPList.ElementAt(0);
                            }
                            GroupPossibility wingSameGP = null;
                            // The wing entry for the deny number; if several match, the last one
                            // found is kept. Finding none makes the call return Error.
                            foreach (GroupPossibility gp in wing.DGPList)
                            {
                                if (!gp.Equals(wingLinkGP) && gp.NumberList.ElementAt(0) == pivotOtherGP.NumberList.ElementAt(0))
                                {
                                    wingSameGP = gp;
                                }
                            }
                            if (wingSameGP == null)
                            {
                                if (bAlert)
                                {
                                    DW.ShowAlert("XY-wing系テクニックにおいて、論理エラーが見つかりました。", "解析エラー");
                                }
                                return InputResult.Error;
                            }
                            List<PossibilityObject> denyList = new List<PossibilityObject>();
                            // Candidates seen by both the pivot's and the wing's entries for the
                            // deny number, kept only while still possible.
                            foreach (PossibilityObject po in pivotOtherGP.LookAtPOList.Intersect(wingSameGP.LookAtPOList))
                            {
                                if (po.bPossible)
                                {
                                    denyList.Add(po);
                                }
                            }
                            // No candidate to remove for this link: the next pair of entries is
                            // tried.
                            if (denyList.Count <= 0)
                            {
                                continue;
                            }
                            // The set holds one delete order per denied candidate and is built
                            // even without navigation; AddNDS is called on each denied candidate.
                            NavigationDataSet nds = new NavigationDataSet(this);
                            foreach (PossibilityObject po in denyList)
                            {
                                nds.AddEO(new DeletePossibilityEditOrder(po));
                                po.AddNDS(nds);
                            }
                            // Explanation pages are added only when both bNavigation and bOutput
                            // are true: five detail pages and a conclusion page, colouring the
                            // wing, pivot and target cells and the deny, link and remaining
                            // numbers.
                            if (bNavigation && bOutput)
                            {
                                string sTechName = "";
                                // nParam 2 to 5 selects the technique name for the page titles;
                                // any other value leaves it empty.
                                switch (nParam)
                                {
                                    case 2:
                                        sTechName = "XY-wing";
                                        break;
                                    case 3:
                                        sTechName = "XYZ-wing";
                                        break;
                                    case 4:
                                        sTechName = "WXYZ-wing";
                                        break;
                                    case 5:
                                        sTechName = "sue de coq";
                                        break;
                                }
                                int nDenyNumber = pivotOtherGP.NumberList.ElementAt(0);
                                int nLinkNumber = pivotLinkGP.NumberList.ElementAt(0);
                                // Wing numbers other than the deny and link numbers. Example: wing
                                // {3, 5, 7}, deny 7, link 3 gives {5}.
                                List<int> restNumbers = new List<int>();
                                restNumbers.AddRange(wing.NumberList);
                                restNumbers.Remove(nDenyNumber);
                                restNumbers.Remove(nLinkNumber);
                                // The detail pages use the cell of the first denied candidate as
                                // the worked target.
                                ButtonEx targetButton = denyList[0].Button;
                                // Records the sets behind the pivot and the wing, so
                                // NavigationShowNext2 can mark them for display as well.
                                nds.AddYieldNDS(pivot.ReasonNDSList);
                                nds.AddYieldNDS(wing.ReasonNDSList);

                                NavigationData nd = new NavigationData();
                                nd.AddButtonColor(wing.ButtonList, ColorSelector.LSColor_Pink);
                                nd.AddButtonColor(pivot.ButtonList, ColorSelector.LSColor_Yellow);
                                nd.AddButtonColor(targetButton, ColorSelector.LSColor_Blue);
                                nd.AddPossibilityColor(targetButton, nDenyNumber, ColorSelector.DenyPossibilityColor);
                                nd.AddPossibilityColor(pivot.ButtonList, nDenyNumber, ColorSelector.ExplanationPossibilityColorGreen);
                                nd.AddPossibilityColor(pivot.ButtonList, nLinkNumber, ColorSelector.AnswerPossibilityColor);
                                nd.AddPossibilityColor(wing.ButtonList, nDenyNumber, ColorSelector.ExplanationPossibilityColorPurple);
                                nd.AddPossibilityColor(wing.ButtonList, nLinkNumber, ColorSelector.ExplanationPossibilityColorYellow);
                                nd.AddPossibilityColor(wing.ButtonList, restNumbers, ColorSelector.ExplanationPossibilityColorBrown);
                                nd.sTitle = sTechName + "(詳細解説1/5)";
                                nd.sContent = targetButton.ToString() + "(薄青)の" + nDenyNumber.ToString() + "の可能性、\n" + ListExtension.ListToString(wing.ButtonList) + "(薄赤)の" + ListExtension.ListToString(wing.NumberList) + "の可能性、\n" + ListExtension.ListToString(pivot.ButtonList) + "(薄黄)の" + ListExtension.ListToString(pivot.NumberList) + "の可能性に注目します。";
                                nds.AddND(nd);

                                nd = new NavigationData();
                                nd.AddButtonColor(pivot.ButtonList, ColorSelector.LSColor_Yellow);
                                nd.AddButtonColor(targetButton, ColorSelector.LSColor_Blue);
                                nd.AddPossibilityColor(targetButton, nDenyNumber, ColorSelector.DenyPossibilityColor);
                                nd.AddPossibilityColor(pivot.ButtonList, nDenyNumber, ColorSelector.ExplanationPossibilityColorGreen);
                                nd.AddPossibilityColor(pivot.ButtonList, nLinkNumber, ColorSelector.AnswerPossibilityColor);
                                nd.sTitle = sTechName + "(詳細解説2/5)";
                                nd.sContent = "ここで、" + targetButton.ToString() + "(薄青)に" + nDenyNumber.ToString() + "が入ると仮定します(赤)。\nすると、" + ListExtension.ListToString(pivot.ButtonList) + "(薄黄)において" + nDenyNumber.ToString() + "(緑)の可能性は否定され、このマスには" + nLinkNumber.ToString() + "(青)が入ります。";
                                nds.AddND(nd);

                                nd = new NavigationData();
                                nd.AddButtonColor(wing.ButtonList, ColorSelector.LSColor_Pink);
                                nd.AddButtonColor(pivot.ButtonList, ColorSelector.LSColor_Yellow);
                                nd.AddButtonColor(targetButton, ColorSelector.LSColor_Blue);
                                nd.AddPossibilityColor(targetButton, nDenyNumber, ColorSelector.DenyPossibilityColor);
                                nd.AddPossibilityColor(pivot.ButtonList, nDenyNumber, ColorSelector.ExplanationPossibilityColorGreen);
                                nd.AddPossibilityColor(pivot.ButtonList, nLinkNumber, ColorSelector.AnswerPossibilityColor);
                                nd.AddPossibilityColor(wing.ButtonList, nLinkNumber, ColorSelector.ExplanationPossibilityColorYellow);
                                nd.sTitle = sTechName + "(詳細解説3/5)";
                                nd.sContent = "すると、結果的に" + ListExtension.ListToString(wing.ButtonList) + "(薄赤)のマスに、" + nLinkNumber.ToString() + "(黄色)を解とするものは無いことになります。";
                                nds.AddND(nd);

                                nd = new NavigationData();
                                nd.AddButtonColor(wing.ButtonList, ColorSelector.LSColor_Pink);
                                nd.AddButtonColor(targetButton, ColorSelector.LSColor_Blue);
                                nd.AddPossibilityColor(targetButton, nDenyNumber, ColorSelector.DenyPossibilityColor);
                                nd.AddPossibilityColor(wing.ButtonList, nDenyNumber, ColorSelector.ExplanationPossibilityColorPurple);
                                nd.sTitle = sTechName + "(詳細解説4/5)";
                                nd.sContent = "先程、" + targetButton.ToString() + "(薄青)に" + nDenyNumber.ToString() + "が入ると仮定していました。\nこのことにより、" + ListExtension.ListToString(wing.ButtonList) + "(薄赤)のマスには、" + nDenyNumber.ToString() + "(紫色)を解とするものは無いことになります。";
                                nds.AddND(nd);

                                nd = new NavigationData();
                                nd.AddButtonColor(wing.ButtonList, ColorSelector.LSColor_Pink);
                                nd.AddButtonColor(pivot.ButtonList, ColorSelector.LSColor_Yellow);
                                nd.AddButtonColor(targetButton, ColorSelector.LSColor_Blue);
                                nd.AddPossibilityColor(targetButton, nDenyNumber, ColorSelector.DenyPossibilityColor);
                                nd.AddPossibilityColor(pivot.ButtonList, nDenyNumber, ColorSelector.ExplanationPossibilityColorGreen);
                                nd.AddPossibilityColor(pivot.ButtonList, nLinkNumber, ColorSelector.AnswerPossibilityColor);
                                nd.AddPossibilityColor(wing.ButtonList, nDenyNumber, ColorSelector.ExplanationPossibilityColorPurple);
                                nd.AddPossibilityColor(wing.ButtonList, nLinkNumber, ColorSelector.ExplanationPossibilityColorYellow);
                                nd.AddPossibilityColor(wing.ButtonList, restNumbers, ColorSelector.ExplanationPossibilityColorBrown);
                                nd.sTitle = sTechName + "(詳細解説5/5)";
                                nd.sContent = "すると、" + ListExtension.ListToString(wing.ButtonList) + "(薄赤)に入りうる数字は" + ListExtension.ListToString(restNumbers) + "のみになります。\nここで、薄赤のマスにおいて、入りうる数字よりもマスの数が多い、という矛盾が生じます。\nこれは、「" + targetButton.ToString() + "(薄青)に" + nDenyNumber.ToString() + "が入る」という仮定が誤りであったことを示しています。\n以上より、" + targetButton.ToString() + "(薄青)に" + nDenyNumber.ToString() + "は入らないことになります。";
                                // With two or more denied candidates, the last detail page adds a
                                // note that further eliminations follow the same reasoning.
                                if (denyList.Count >= 2)
                                {
                                    nd.sContent += "\n同様の理屈により否定される可能性が他にも存在します(結論を参照してください)。";
                                }
                                nds.AddND(nd);

                                nd = new NavigationData();
                                nd.AddButtonColor(wing.ButtonList, ColorSelector.LSColor_Pink);
                                nd.AddButtonColor(pivot.ButtonList, ColorSelector.LSColor_Yellow);
                                nd.AddPossibilityColor(denyList, ColorSelector.DenyPossibilityColor);
                                nd.AddPossibilityColor(pivot.ButtonList, nDenyNumber, ColorSelector.ExplanationPossibilityColorGreen);
                                nd.AddPossibilityColor(pivot.ButtonList, nLinkNumber, ColorSelector.AnswerPossibilityColor);
                                nd.AddPossibilityColor(wing.ButtonList, nDenyNumber, ColorSelector.ExplanationPossibilityColorPurple);
                                nd.AddPossibilityColor(wing.ButtonList, nLinkNumber, ColorSelector.ExplanationPossibilityColorYellow);
                                nd.AddPossibilityColor(wing.ButtonList, restNumbers, ColorSelector.ExplanationPossibilityColorBrown);
                                nd.sTitle = sTechName + "(結論)";
                                nd.sContent = ListExtension.ListToString(wing.ButtonList) + "(薄赤)の" + ListExtension.ListToString(wing.NumberList) + "の可能性、\n" + ListExtension.ListToString(pivot.ButtonList) + "(薄黄)の" + ListExtension.ListToString(pivot.NumberList) + "の可能性に注目することにより、\n" + ListExtension.ListToString(denyList) + "の可能性(赤色)は否定されます。";
                                nds.AddND(nd);
                            }
                            // All denied candidates are disabled and the first Error ends the
                            // call. Success returns after the first productive pair, so one call
                            // removes one group of candidates.
                            foreach (PossibilityObject po in denyList)
                            {
                                if (po.Disable() == InputResult.Error)
                                {
                                    if (bAlert)
                                    {
                                        DW.ShowAlert("「XY-wing系解法」で" + po.ToString() + "を否定する際にエラーが発生しました。", "解析エラー");
                                    }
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
        /// ALS及びALCを用いた連鎖系解法を実行します。
        /// </summary>
        public InputResult ALSALCMain(HashSet<int> ALSObjectNumber, HashSet<int> ALCObjectNumber, bool bUseGroupingInALC, bool bNavigation, bool bOutput, bool bAlert, LinkTechNames LTN)
        {
            // Runs in fixed order: reset, ALS and ALC lists for each requested size, optional
            // grouped ALS lists, weak links, arrows, the component search, and then the tests. A
            // null size set skips that kind of list. The return values of GetALSList and
            // GetALCList are not used here.
            BegeinALSALC();
            if (ALSObjectNumber != null)
            {
                foreach (int nNumber in ALSObjectNumber)
                {
                    foreach (SmallSurface ss in SSList)
                    {
                        foreach (Group group in ss.GroupList)
                        {
                            group.GetALSList(nNumber, bNavigation);
                        }
                    }
                }
            }
            if (ALCObjectNumber != null)
            {
                foreach (int nNumber in ALCObjectNumber)
                {
                    foreach (SmallSurface ss in SSList)
                    {
                        foreach (Group group in ss.GroupList)
                        {
                            group.GetALCList(nNumber, bNavigation);
                        }
                    }
                }
            }
            // Grouped lists come from both the column-block and the row-block
            // LockedCandidateGroups of every surface.
            if (bUseGroupingInALC)
            {
                foreach (SmallSurface ss in SSList)
                {
                    foreach (LockedCandidateGroup lcGroup in ss.arrColBlockGroup)
                    {
                        lcGroup.GetGroupedALSList(bNavigation);
                    }
                    foreach (LockedCandidateGroup lcGroup in ss.arrRowBlockGroup)
                    {
                        lcGroup.GetGroupedALSList(bNavigation);
                    }
                }
            }
            // Weak links are created on cells, number buttons and both element lists of every
            // block group, after all the lists above exist.
            foreach (ButtonEx button in arrButton)
            {
                if (button != null)
                {
                    button.CreateWeakLink();
                }
            }
            foreach (SmallSurface ss in SSList)
            {
                foreach (Group group in ss.GroupList)
                {
                    foreach (NumberButton numberButton in group.NumberButtonList)
                    {
                        numberButton.CreateWeakLink();
                    }
                }
                foreach (LockedCandidateGroup lcGroup in ss.arrColBlockGroup)
                {
                    foreach (ButtonElement element in lcGroup.ButtonListA)
                    {
                        element.CreateWeakLink();
                    }
                    foreach (ButtonElement element in lcGroup.ButtonListB)
                    {
                        element.CreateWeakLink();
                    }
                }
                foreach (LockedCandidateGroup lcGroup in ss.arrRowBlockGroup)
                {
                    foreach (ButtonElement element in lcGroup.ButtonListA)
                    {
                        element.CreateWeakLink();
                    }
                    foreach (ButtonElement element in lcGroup.ButtonListB)
                    {
                        element.CreateWeakLink();
                    }
                }
            }
            // Arrows are created for every object that was registered through AddLinkableObject.
            foreach (GroupPossibility lo in LinkableObjectList)
            {
                lo.CreateArrow();
            }

            //強連結成分分解
            SearchListTemp = new List<GroupPossibility>();
            // First pass: dfs visits every linkable object once along its arrows and appends each
            // one to SearchListTemp after all objects reachable from it, giving a finishing order.
            // dfs removes its argument from the unchecked list, so this loop always advances.
            SearchListTempNotChecked = new List<GroupPossibility>();
            SearchListTempNotChecked.AddRange(LinkableObjectList);
            while (SearchListTempNotChecked.Count != 0)
            {
                dfs(SearchListTempNotChecked[0]);
            }
            // Second pass over the same objects. Starting from the latest-finished object still
            // unchecked, rdfs follows arrows backwards and gathers every unchecked object it
            // reaches into component nSCCNumber. This two-pass search is Kosaraju's method, so
            // components come out in topological order: arrows leaving component i lead only to
            // component i or to higher indices.
            SearchListTempNotChecked.AddRange(SearchListTemp);
            int nSCCNumber = 0;
            while (SearchListTempNotChecked.Count != 0)
            {
                SCCListSub.Add(new List<GroupPossibility>());
                rdfs(SearchListTempNotChecked[SearchListTempNotChecked.Count - 1], nSCCNumber);
                nSCCNumber++;
            }
            for (int i = 0; i < SCCListSub.Count; i++)
            {
                // The SCCClass index i is the same as the nSCCNumber that rdfs wrote into its
                // objects.
                SCCList.Add(new SCCClass(SCCListSub[i], i, this));
            }
            foreach (SCCClass scc in SCCList)
            {
                foreach (GroupPossibility lo in scc.LOList)
                {
                    foreach (LinkData link in lo.ArrowLinkClass)
                    {
                        // Each arrow of each object adds a direct link from this component to the
                        // component of the arrow's target.
                        scc.AddDirectArrowLinkSCC(link.MainLO.SCC);
                    }
                }
            }
            // Indirect links are gathered from the last component back to the first, so components
            // that come later in the topological order are complete before the ones that point to
            // them.
            for (int i = SCCListSub.Count - 1; i >= 0; i--)
            {
                SCCList[i].SearchAndAddIndirectArrowLinkSCC();
            }
            foreach (SCCClass scc in SCCList)
            {
                scc.SearchShadowSCC();
            }
            foreach (SCCClass scc in SCCList)
            {
                // Each component is first tested on its own through CompleteLoop; the first
                // Success or Error ends the call.
                InputResult result = scc.CompleteLoop(false, bNavigation, bOutput, bAlert, LTN);
                if (result == InputResult.Success || result == InputResult.Error)
                {
                    return result;
                }
            }
            // Pairs of components are then tested by increasing index distance, StrongLink before
            // WeakLink for each pair. Example: four components give the pairs (0,1), (1,2), (2,3),
            // (0,2), (1,3), (0,3).
            for (int nDistance = 1; nDistance <= SCCList.Count - 1; nDistance++)
            {
                for (int i = 0; i + nDistance < SCCList.Count; i++)
                {
                    InputResult result = SCCList[i].StrongLink(SCCList[i + nDistance], bNavigation, bOutput, bAlert, LTN);
                    if (result == InputResult.Error)
                    {
                        return InputResult.Error;
                    }
                    if (result == InputResult.Success)
                    {
                        return InputResult.Success;
                    }
                    result = SCCList[i].WeakLink(SCCList[i + nDistance], bNavigation, bOutput, bAlert, LTN);
                    if (result == InputResult.Error)
                    {
                        return InputResult.Error;
                    }
                    if (result == InputResult.Success)
                    {
                        return InputResult.Success;
                    }
                }
            }
            return InputResult.NotChanged;
        }

        /// <summary>
        /// Depth-first search along ArrowLinkClass. If LO cannot be removed from the unchecked
        /// list, it was already visited. Adding LO only after its successors produces the finishing
        /// order.
        /// </summary>
        private void dfs(GroupPossibility LO)
        {
            if (!SearchListTempNotChecked.Remove(LO))
            {
                return;
            }
            foreach (LinkData link in LO.ArrowLinkClass)
            {
                dfs(link.MainLO);
            }
            SearchListTemp.Add(LO);
        }

        /// <summary>
        /// Depth-first search along ReverseArrowLinkClass that stamps each newly reached object
        /// with component n and adds it to SCCListSub[n].
        /// </summary>
        private void rdfs(GroupPossibility LO, int n)
        {
            if (!SearchListTempNotChecked.Remove(LO))
            {
                return;
            }
            foreach (LinkData link in LO.ReverseArrowLinkClass)
            {
                rdfs(link.MainLO, n);
            }
            LO.nSCCNumber = n;
            SCCListSub[n].Add(LO);
        }

        /// <summary>
        /// The parameter order here is (bNavigation, bAlert, bOutput), and it is passed to
        /// SmallSurface.PairSearch in that same order. Results combine as in Basic: Error returns
        /// at once, with navigation the first Success returns, otherwise every surface runs.
        /// </summary>
        public InputResult PairSearch(bool bNavigation, bool bAlert, bool bOutput)
        {
            InputResult result = InputResult.NotChanged;
            foreach (SmallSurface ss in SSList)
            {
                InputResult temp = ss.PairSearch(bNavigation, bAlert, bOutput);
                if (temp == InputResult.Error)
                {
                    return InputResult.Error;
                }
                if (temp == InputResult.Success)
                {
                    if (bNavigation)
                    {
                        return InputResult.Success;
                    }
                    result = InputResult.Success;
                }
            }
            return result;
        }

        /// <summary>
        /// For each small surface, tries column pairs and then row pairs through
        /// SmallSurface.Skyscraper; the string is the technique name handed on. TwoStringKite uses
        /// a column with a row, and TurbotFish a block with a column and then a block with a row.
        /// </summary>
        public InputResult Skyscraper(bool bNavigation, bool bOutput, bool bAlert)
        {
            foreach (SmallSurface ss in SSList)
            {
                InputResult result = ss.Skyscraper(GroupType.Col, GroupType.Col, "Skyscraper", bNavigation, bOutput, bAlert);
                if (result == InputResult.Success || result == InputResult.Error)
                {
                    return result;
                }
                result = ss.Skyscraper(GroupType.Row, GroupType.Row, "Skyscraper", bNavigation, bOutput, bAlert);
                if (result == InputResult.Success || result == InputResult.Error)
                {
                    return result;
                }
            }
            return InputResult.NotChanged;
        }

        public InputResult TwoStringKite(bool bNavigation, bool bOutput, bool bAlert)
        {
            foreach (SmallSurface ss in SSList)
            {
                InputResult result = ss.Skyscraper(GroupType.Col, GroupType.Row, "2-String Kite", bNavigation, bOutput, bAlert);
                if (result == InputResult.Success || result == InputResult.Error)
                {
                    return result;
                }
            }
            return InputResult.NotChanged;
        }

        public InputResult TurbotFish(bool bNavigation, bool bOutput, bool bAlert)
        {
            foreach (SmallSurface ss in SSList)
            {
                InputResult result = ss.Skyscraper(GroupType.Block, GroupType.Col, "Turbot Fish", bNavigation, bOutput, bAlert);
                if (result == InputResult.Success || result == InputResult.Error)
                {
                    return result;
                }
                result = ss.Skyscraper(GroupType.Block, GroupType.Row, "Turbot Fish", bNavigation, bOutput, bAlert);
                if (result == InputResult.Success || result == InputResult.Error)
                {
                    return result;
                }
            }
            return InputResult.NotChanged;
        }

        #endregion

        #region 操作履歴

        public bool IsOperationUndoPossible
        {
            get
            {
                // True while applied entries remain above the given floor.
                return nOperationNext > nOperationFirst;
            }
        }

        public bool IsOperationRedoPossible
        {
            get
            {
                // True while entries remain at or beyond nOperationNext.
                return nOperationNext < OperationList.Count;
            }
        }

        /// <summary>
        /// Clears the selection even when nothing can be undone, and returns Error in that case.
        /// Otherwise it steps nOperationNext back by one and rebuilds the board from the shorter
        /// history rather than reversing the last input, then examines, redraws everything and
        /// returns the result of Examine.
        /// </summary>
        public InputResult Undo()
        {
            SelectedButton = null;
            if (nOperationFirst >= nOperationNext)
            {
                return InputResult.Error;
            }
            nOperationNext--;
            RestoreUsingOperation();
            if (UseVirtualData(true) != InputResult.Error)
            {
                InputResult result = Examine(false, true);
                this.OutputSystem.DrawAll();
                return result;
            }
            this.OutputSystem.DrawAll();
            return InputResult.Error;
        }

        public InputResult Redo()
        {
            SelectedButton = null;
            if (nOperationNext >= OperationList.Count)
            {
                return InputResult.Error;
            }
            // A recorded clear (N 0) is redone by moving the pointer forward and rebuilding the
            // board from the history. Any other entry is applied on top of the current board
            // through SetQuestion, with true as its second argument.
            if (OperationList[nOperationNext].N == 0)
            {
                nOperationNext++;
                RestoreUsingOperation();
                if (UseVirtualData(true) != InputResult.Error)
                {
                    InputResult result = Examine(false, true);
                    this.OutputSystem.DrawAll();
                    return result;
                }
                this.OutputSystem.DrawAll();
                return InputResult.Error;
            }
            nOperationNext++;
            OperationSaveClass operation = OperationList[nOperationNext - 1];
            if (arrButton[operation.X, operation.Y].SetQuestion(operation.N, true) != InputResult.Error)
            {
                InputResult result = Examine(false, true);
                this.OutputSystem.DrawAll();
                return result;
            }
            this.OutputSystem.DrawAll();
            return InputResult.Error;
        }

        /// <summary>
        /// Records a given. Raising nOperationFirst before AddOperation moves nOperationNext keeps
        /// the new entry below the undo floor. In the shown callers the history has just been
        /// cleared, so both counters stay equal. Example: empty history, AddAnswer twice gives
        /// First 2 and Next 2.
        /// </summary>
        public void AddAnswer(int X, int Y, int N)
        {
            nOperationFirst++;
            AddOperation(X, Y, N);
        }

        /// <summary>
        /// Drops every entry from nOperationNext onwards, ending any redo chain, then appends.
        /// Example: 5 entries with Next 3 remove entries 3 and 4, add the new one at index 3 and
        /// set Next to 4.
        /// </summary>
        private void AddOperation(int X, int Y, int N)
        {
            while (nOperationNext <= OperationList.Count - 1)
            {
                OperationList.RemoveAt(nOperationNext);
            }
            OperationList.Add(new OperationSaveClass(X, Y, N));
            nOperationNext++;
        }

        /// <summary>
        /// Both checks run before ClearAll, so a rejected array leaves the board and the history
        /// unchanged. Accepted non-zero values become givens in x-major order and the board is
        /// rebuilt from them; if that rebuild fails, an alert is shown and the board is cleared
        /// again.
        /// </summary>
        public InputResult SetQuestionArray(int[,] arrQuestion)
        {
            if (arrQuestion.GetLength(0) != SurfaceSize.Width || arrQuestion.GetLength(1) != SurfaceSize.Height)
            {
                DW.ShowAlert("盤面に与条件を設定しようとしましたが盤面形状が一致しませんでした。\n縦と横のマスの数が一致しません。", "与条件設定エラー");
                return InputResult.Error;
            }
            for (int x = 0; x < SurfaceSize.Width; x++)
            {
                for (int y = 0; y < SurfaceSize.Height; y++)
                {
                    if (arrButton[x, y] == null && arrQuestion[x, y] != 0)
                    {
                        DW.ShowAlert("盤面に与条件を設定しようとしましたが盤面形状が一致しませんでした。\nマスが存在しないところに与条件設定しようとしています。", "与条件設定エラー");
                        return InputResult.Error;
                    }
                }
            }
            ClearAll();
            for (int x = 0; x < SurfaceSize.Width; x++)
            {
                for (int y = 0; y < SurfaceSize.Height; y++)
                {
                    if (arrQuestion[x, y] != 0)
                    {
                        AddAnswer(x, y, arrQuestion[x, y]);
                    }
                }
            }
            RestoreUsingOperation();
            if (UseVirtualData(false) != InputResult.Error)
            {
                this.OutputSystem.DrawAll();
                return InputResult.Success;
            }
            DW.ShowAlert("盤面に与条件を設定しようとしましたが原因不明のエラーが発生しました。\n与条件に論理的な矛盾が存在すると思われます。", "与条件設定エラー");
            ClearAll();
            this.OutputSystem.DrawAll();
            return InputResult.Error;
        }

        /// <summary>
        /// Clears every virtual value, clamps n to the last applied entry and writes entries 0 to n
        /// into the cells' nVirtualQuestion. A later entry for the same cell overwrites an earlier
        /// one, so a recorded clear wins over the value before it. Example: entries (1,1,5) then
        /// (1,1,0) leave 0 at (1,1). With no applied entries n is -1 and nothing is written.
        /// </summary>
        private void RestoreUsingOperation(int n)
        {
            ClearViatualData();
            if (n > nOperationNext - 1)
            {
                n = nOperationNext - 1;
            }
            for (int i = 0; i <= n; i++)
            {
                arrButton[OperationList[i].X, OperationList[i].Y].nVirtualQuestion = OperationList[i].N;
            }
        }

        /// <summary>
        /// Replays every applied entry, from index 0 up to nOperationNext - 1.
        /// </summary>
        public void RestoreUsingOperation()
        {
            RestoreUsingOperation(nOperationNext - 1);
        }

        /// <summary>
        /// Clears everything except the backups, then turns each cell's virtual value into a real
        /// given through ToRealQuestion. A failing cell does not stop the loop; each failure alerts
        /// when bAlert is set, and Error is returned if any cell failed.
        /// </summary>
        private InputResult UseVirtualData(bool bAlert)
        {
            InputResult Result = InputResult.Success;
            ClearExceptBackUp();
            for (int x = 0; x < SurfaceSize.Width; x++)
            {
                for (int y = 0; y < SurfaceSize.Height; y++)
                {
                    if (arrButton[x, y] != null && arrButton[x, y].ToRealQuestion(false) == InputResult.Error)
                    {
                        if (bAlert)
                        {
                            DW.ShowAlert("盤面再現の際にエラーが発生しました。", "エラー");
                        }
                        Result = InputResult.Error;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Rebuilds the board from the history; the result of the replay is not checked here.
        /// </summary>
        public void NavigationErrorProcess()
        {
            RestoreUsingOperation();
            UseVirtualData(false);
        }

        /// <summary>
        /// Clears surfaces and cells but keeps their backups and the operation history.
        /// </summary>
        public void ClearExceptBackUp()
        {
            for (int i = 0; i < SSList.Count; i++)
            {
                SSList[i].ClearExceptBackUp();
            }
            for (int x = 0; x < SurfaceSize.Width; x++)
            {
                for (int y = 0; y < SurfaceSize.Height; y++)
                {
                    if (arrButton[x, y] != null)
                    {
                        arrButton[x, y].ClearDataExceptBackUp();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike ClearExceptBackUp, this also empties the history and resets both counters.
        /// </summary>
        public void ClearAll()
        {
            for (int i = 0; i < SSList.Count; i++)
            {
                SSList[i].ClearData();
            }
            for (int x = 0; x < SurfaceSize.Width; x++)
            {
                for (int y = 0; y < SurfaceSize.Height; y++)
                {
                    if (arrButton[x, y] != null)
                    {
                        arrButton[x, y].ClearData();
                    }
                }
            }
            OperationList.Clear();
            nOperationFirst = 0;
            nOperationNext = 0;
        }

        /// <summary>
        /// Touches only the virtual values, which RestoreUsingOperation writes right after calling
        /// this.
        /// </summary>
        public void ClearViatualData()
        {
            for (int x = 0; x < SurfaceSize.Width; x++)
            {
                for (int y = 0; y < SurfaceSize.Height; y++)
                {
                    if (arrButton[x, y] != null)
                    {
                        arrButton[x, y].ClearVirtualData();
                    }
                }
            }
        }

        #endregion

        #region ナビゲーション

        public bool bIsConclusion
        {
            get
            {
                // True when a set is current and its last page, the conclusion, is shown.
                return nCurrentNDSNumber != -1 && nCurrentNDNumber == NDSList[nCurrentNDSNumber].NDList.Count - 1;
            }
        }

        /// <summary>
        /// Does nothing while no set is current. Otherwise it removes navigation references from
        /// cells and surfaces, disposes every set, empties the list and resets both cursors and
        /// bInputOccurred.
        /// </summary>
        public void ClearNDS()
        {
            if (nCurrentNDSNumber == -1)
            {
                return;
            }
            for (int x = 0; x < SurfaceSize.Width; x++)
            {
                for (int y = 0; y < SurfaceSize.Height; y++)
                {
                    if (arrButton[x, y] != null)
                    {
                        arrButton[x, y].ClearNDS();
                    }
                }
            }
            foreach (SmallSurface ss in SSList)
            {
                ss.ClearNDS();
            }
            bInputOccurred = false;
            foreach (NavigationDataSet nds in NDSList)
            {
                nds.Dispose();
            }
            NDSList.Clear();
            nCurrentNDNumber = -1;
            nCurrentNDSNumber = -1;
        }

        public void AddNDS(NavigationDataSet NDS)
        {
            NDSList.Add(NDS);
        }

        /// <summary>
        /// Clears the selection and rebuilds the board from the history so navigation starts from
        /// the recorded state; a failed rebuild alerts and returns Error.
        /// </summary>
        public InputResult StartNavigation2()
        {
            ClearSelection();
            RestoreUsingOperation();
            if (UseVirtualData(false) == InputResult.Error)
            {
                DW.ShowAlert("盤面再現中にエラーが発生しました。\nナビゲーションを中断します。", "エラー");
                return InputResult.Error;
            }
            return InputResult.Success;
        }

        /// <summary>
        /// Moves to the next set marked bOutput. If it has pages, the cursor lands on page 0 when
        /// the navigator shows details, and on the last page otherwise. A marked set without pages
        /// has its edit orders executed at once and is passed over; unmarked sets are passed over
        /// without executing. Past the end, CurrentND becomes null and NotChanged is returned,
        /// leaving nCurrentNDSNumber equal to the list count.
        /// </summary>
        private InputResult SearchNextNavigation(INavigationElement navi)
        {
            nCurrentNDSNumber++;
            while (nCurrentNDSNumber < NDSList.Count)
            {
                if (NDSList[nCurrentNDSNumber].bOutput)
                {
                    if (NDSList[nCurrentNDSNumber].NDList.Count != 0)
                    {
                        if (navi.bShowDetailInNavigation)
                        {
                            nCurrentNDNumber = 0;
                            navi.CurrentND = NDSList[nCurrentNDSNumber].NDList[nCurrentNDNumber];
                            return InputResult.Success;
                        }
                        nCurrentNDNumber = NDSList[nCurrentNDSNumber].NDList.Count - 1;
                        navi.CurrentND = NDSList[nCurrentNDSNumber].NDList[nCurrentNDNumber];
                        return InputResult.Success;
                    }
                    if (NDSList[nCurrentNDSNumber].ExecuteEO() == InputResult.Error)
                    {
                        DW.ShowAlert("ナビゲーションの解析中にエラーが発生しました。\nナビゲーションを中断します。", "エラー");
                        navi.CurrentND = null;
                        return InputResult.Error;
                    }
                }
                nCurrentNDSNumber++;
            }
            navi.CurrentND = null;
            return InputResult.NotChanged;
        }

        /// <summary>
        /// Advances the navigator one step. With no current set and a non-empty list, it searches
        /// for the first shown set. Inside a set it moves to the next page. On the last page it
        /// executes the set's edit orders and, unless bRecalculate is set, searches for the next
        /// shown set. When nothing is left, or bRecalculate is set, the sets are rebuilt by a fresh
        /// examine and this method calls itself to show the first page.
        /// </summary>
        public InputResult NavigationShowNext2(INavigationElement navi)
        {
            if (nCurrentNDSNumber == -1)
            {
                if (NDSList.Count != 0)
                {
                    switch (SearchNextNavigation(navi))
                    {
                        case InputResult.Error:
                            navi.CurrentND = null;
                            return InputResult.Error;
                        case InputResult.Success:
                            return InputResult.Success;
                        default:
                            // All sets were passed over. ClearNDS runs, because nCurrentNDSNumber
                            // now equals the list count rather than -1, and the call still reports
                            // Success.
                            ClearNDS();
                            return InputResult.Success;
                    }
                }
            }
            else if (nCurrentNDNumber != NDSList[nCurrentNDSNumber].NDList.Count - 1)
            {
                nCurrentNDNumber++;
                navi.CurrentND = NDSList[nCurrentNDSNumber].NDList[nCurrentNDNumber];
                return InputResult.Success;
            }
            if (NDSList.Count != 0)
            {
                if (NDSList[nCurrentNDSNumber].ExecuteEO() == InputResult.Error)
                {
                    DW.ShowAlert("ナビゲーションの解析中にエラーが発生しました。\nナビゲーションを中断します。", "エラー");
                    navi.CurrentND = null;
                    return InputResult.Error;
                }
                if (!navi.bRecalculate)
                {
                    switch (SearchNextNavigation(navi))
                    {
                        case InputResult.Error:
                            return InputResult.Error;
                        case InputResult.Success:
                            return InputResult.Success;
                    }
                }
            }
            navi.bRecalculate = false;
            ClearNDS();
            // The examine runs under a backup. On Success, BackUpPop restores the board saved
            // before the examine, and the sets' edit orders are left to ExecuteEO as the navigator
            // moves through them. On Error or NotChanged the backup is dropped instead.
            BackUpPush();
            switch (DW.ESW.Examine(true, true, false))
            {
                case InputResult.Success:
                    // When bInputOccurred is set, only the last set and, walking backwards, the
                    // yield sets of every marked set are marked. A chain is followed as far as
                    // each yield set lies earlier in the list than the set naming it. Example: in
                    // A, B, C with C yielding from A, C and then A are marked and B stays hidden.
                    // Otherwise every set is shown.
                    if (bInputOccurred)
                    {
                        NDSList[NDSList.Count - 1].bOutput = true;
                        for (int i = NDSList.Count - 1; i >= 0; i--)
                        {
                            if (NDSList[i].bOutput)
                            {
                                foreach (NavigationDataSet yieldNDS in NDSList[i].YieldNDSList)
                                {
                                    yieldNDS.bOutput = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (NavigationDataSet nds in NDSList)
                        {
                            nds.bOutput = true;
                        }
                    }
                    BackUpPop();
                    return NavigationShowNext2(navi);
                case InputResult.Error:
                    DW.ShowAlert("ナビゲーションの解析中にエラーが発生しました。\nナビゲーションを中断します。", "エラー");
                    BackUpDelete();
                    navi.CurrentND = null;
                    return InputResult.Error;
                default:
                    BackUpDelete();
                    return InputResult.NotChanged;
            }
        }

        /// <summary>
        /// Jumps back to the first page of the current set; returns Error when no set is current.
        /// </summary>
        public InputResult NavigationShowDetail2(INavigationElement navi)
        {
            if (nCurrentNDSNumber != -1)
            {
                navi.CurrentND = NDSList[nCurrentNDSNumber].NDList[0];
                nCurrentNDNumber = 0;
                return InputResult.Success;
            }
            return InputResult.Error;
        }

        #endregion

        #region 問題作成

        public bool bPatternReady
        {
            get
            {
                // True only when every small surface reports bPatternReady; with no surfaces at
                // all it is true.
                for (int i = 0; i < SSList.Count; i++)
                {
                    if (!SSList[i].bPatternReady)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Builds a full answer, records it as givens, then removes givens while the basic steps
        /// can still fill the removed cells. Each of ten trials shuffles the history and removes
        /// its first (Count - 1) / (nTrial + 2) entries, re-adding those whose cells stay unsolved.
        /// Example: 81 entries, trial 0 removes 40; if 10 come back, trial 1 starts from 51 and
        /// removes 16. A final pass then tries each remaining given one at a time.
        /// </summary>
        public InputResult CreateQuestion()
        {
            if (CreateAnswer() == InputResult.Success)
            {
                List<OperationSaveClass> removedList = new List<OperationSaveClass>();
                for (int nTrial = 0; nTrial < 10; nTrial++)
                {
                    removedList.Clear();
                    // OrderBy with a new Guid for each entry shuffles the history.
                    OperationList = OperationList.OrderBy(operation => Guid.NewGuid()).ToList();
                    for (int i = 0; i < (OperationList.Count - 1) / (nTrial + 2); i++)
                    {
                        removedList.Add(OperationList[i]);
                    }
                    OperationList.RemoveRange(0, (OperationList.Count - 1) / (nTrial + 2));
                    // Both counters equal the count, so every remaining entry is treated as a
                    // given while the board is rebuilt and checked.
                    nOperationFirst = OperationList.Count;
                    nOperationNext = OperationList.Count;
                    RestoreUsingOperation();
                    UseVirtualData(false);
                    ExamineForQuestionMaking();
                    // Removed entries whose cell was solved stay removed; the others go back to
                    // the end of the list.
                    for (int i = 0; i < removedList.Count; i++)
                    {
                        if (arrButton[removedList[i].X, removedList[i].Y].nAnswer == 0)
                        {
                            OperationList.Add(removedList[i]);
                        }
                    }
                    nOperationFirst = OperationList.Count;
                    nOperationNext = OperationList.Count;
                }
                removedList.Clear();
                removedList.AddRange(OperationList);
                // A given stays removed when its own cell is still solved by
                // ExamineForQuestionMaking after removal; otherwise it is appended again.
                // Iterating over a copy lets OperationList change inside the loop.
                foreach (OperationSaveClass operation in removedList)
                {
                    OperationList.Remove(operation);
                    nOperationFirst = OperationList.Count;
                    nOperationNext = OperationList.Count;
                    RestoreUsingOperation();
                    UseVirtualData(false);
                    ExamineForQuestionMaking();
                    if (arrButton[operation.X, operation.Y].nAnswer == 0)
                    {
                        OperationList.Add(operation);
                        nOperationFirst = OperationList.Count;
                        nOperationNext = OperationList.Count;
                    }
                }
                // Final rebuild, so the board shows the chosen givens with the basic steps applied
                // to them.
                RestoreUsingOperation();
                UseVirtualData(false);
                ExamineForQuestionMaking();
                return InputResult.Success;
            }
            return InputResult.Error;
        }

        /// <summary>
        /// Clears the board, then fills a temporary grid: overlap cells first through
        /// CreateSurfacePart, then CreateCrossAnswer and CreateAnswer for each small surface, all
        /// on the same grid. Any failure clears everything, alerts and returns Error. Non-zero grid
        /// values are then recorded as givens and replayed onto the board.
        /// </summary>
        public InputResult CreateAnswer()
        {
            ClearAll();
            byte[,] arrTempAnswer = new byte[SurfaceSize.Width, SurfaceSize.Height];
            for (int x = 0; x < SurfaceSize.Width; x++)
            {
                for (int y = 0; y < SurfaceSize.Height; y++)
                {
                    arrTempAnswer[x, y] = 0;
                }
            }
            // Retry limit: 1000 for size 9, and 3000 for any other size.
            int nErrorLimit = nSize == 9 ? 1000 : 3000;
            if (OverlapButtonList.Count > 0 && CreateSurfacePart(arrTempAnswer, OverlapButtonList, nErrorLimit) == InputResult.Error)
            {
                ClearAll();
                DW.ShowAlert("問題・解答作成に失敗しました。\nもう一度実行すると成功することがあります。", "作成エラー");
                return InputResult.Error;
            }
            for (int i = 0; i < SSList.Count; i++)
            {
                if (SSList[i].CreateCrossAnswer(arrTempAnswer, nErrorLimit) == InputResult.Error)
                {
                    ClearAll();
                    DW.ShowAlert("問題・解答作成に失敗しました。\nもう一度実行すると成功することがあります。", "作成エラー");
                    return InputResult.Error;
                }
            }
            for (int i = 0; i < SSList.Count; i++)
            {
                if (SSList[i].CreateAnswer(arrTempAnswer, nErrorLimit) == InputResult.Error)
                {
                    ClearAll();
                    DW.ShowAlert("問題・解答作成に失敗しました。\nもう一度実行すると成功することがあります。", "作成エラー");
                    return InputResult.Error;
                }
            }
            for (int x = 0; x < SurfaceSize.Width; x++)
            {
                for (int y = 0; y < SurfaceSize.Height; y++)
                {
                    if (arrTempAnswer[x, y] != 0)
                    {
                        AddAnswer(x, y, arrTempAnswer[x, y]);
                    }
                }
            }
            RestoreUsingOperation();
            if (UseVirtualData(false) != InputResult.Error)
            {
                return InputResult.Success;
            }
            DW.ShowAlert("問題・解答作成に失敗しました。\nもう一度実行すると成功することがあります。", "作成エラー");
            ClearAll();
            return InputResult.Error;
        }

        /// <summary>
        /// Assigns random values to the listed cells in the temp grid; null returns NotChanged. The
        /// order is shuffled once into a new list, so the caller's list keeps its order. Each
        /// attempt gives each cell a value from 1 to nSize that no cell returned by
        /// GetSameGroupButtonList holds in the grid, including values written earlier in the same
        /// attempt.
        /// </summary>
        public InputResult CreateSurfacePart(byte[,] arrTempAnswer, List<ButtonEx> Buttons, int nErrorLimit)
        {
            if (Buttons == null)
            {
                return InputResult.NotChanged;
            }
            Buttons = Buttons.OrderBy(button => Guid.NewGuid()).ToList();
            int nErrorCount = 0;
            Random random = new Random();
            while (nErrorCount <= nErrorLimit)
            {
                bool bFailed = false;
                List<int> candidates = new List<int>();
                for (int i = 0; i < Buttons.Count; i++)
                {
                    List<ButtonEx> sameGroupButtons = Buttons[i].GetSameGroupButtonList();
                    candidates.Clear();
                    bool bUsable = true;
                    for (int n = 1; n <= nSize; n++)
                    {
                        bUsable = true;
                        for (int j = 0; j < sameGroupButtons.Count; j++)
                        {
                            if (arrTempAnswer[sameGroupButtons[j].pAbsoluteLocation.X, sameGroupButtons[j].pAbsoluteLocation.Y] == n)
                            {
                                bUsable = false;
                                break;
                            }
                        }
                        if (bUsable)
                        {
                            candidates.Add(n);
                        }
                    }
                    // A dead end resets only this method's cells to 0 and starts a new attempt in
                    // the same order with fresh random values. Attempts run while nErrorCount is
                    // at most nErrorLimit, so a limit of 1000 allows 1001 attempts before Error.
                    if (candidates.Count == 0)
                    {
                        foreach (ButtonEx button in Buttons)
                        {
                            arrTempAnswer[button.pAbsoluteLocation.X, button.pAbsoluteLocation.Y] = 0;
                        }
                        nErrorCount++;
                        bFailed = true;
                        break;
                    }
                    arrTempAnswer[Buttons[i].pAbsoluteLocation.X, Buttons[i].pAbsoluteLocation.Y] = (byte)candidates[random.Next(candidates.Count)];
                }
                if (!bFailed)
                {
                    return InputResult.Success;
                }
            }
            return InputResult.Error;
        }

        /// <summary>
        /// Givens only, indexed [x, y] like the board; blank cells and holes give 0.
        /// </summary>
        public int[,] GetQuestionArray()
        {
            int[,] arrQuestion = new int[SurfaceSize.Width, SurfaceSize.Height];
            for (int x = 0; x < SurfaceSize.Width; x++)
            {
                for (int y = 0; y < SurfaceSize.Height; y++)
                {
                    if (arrButton[x, y] != null)
                    {
                        arrQuestion[x, y] = arrButton[x, y].nQuestion;
                    }
                    else
                    {
                        arrQuestion[x, y] = 0;
                    }
                }
            }
            return arrQuestion;
        }

        #endregion

        #region HTML出力

        /// <summary>
        /// HTMLファイルの先頭からスタイルシートの指定までを追加します。
        /// </summary>
        public static void AppendHTMLHead(StringBuilder sb)
        {
            // Writes the XML declaration, the XHTML doctype, the html root and the opening of
            // head, with language and content-type meta tags and a link to NumberPlaceDesign.css,
            // which resolves next to the output file. head is left open for the caller's title.
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n");
            sb.Append("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n");
            sb.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
            sb.Append("\t<head>\r\n");
            sb.Append("\t\t<meta content=\"ja\" http-equiv=\"Content-Language\" />\r\n");
            sb.Append("\t\t<meta content=\"text/html; charset=utf-8\" http-equiv=\"Content-Type\" />\r\n");
            sb.Append("\t\t<link href=\"NumberPlaceDesign.css\" rel=\"stylesheet\" type=\"text/css\" />\r\n");
        }

        /// <summary>
        /// The title depends on which parts are output and on whether nQuestionNumber is 0, which
        /// shows no number. With both flags false, the answer title is used and the body holds only
        /// the footer. StreamWriter writes UTF-8 by default, matching the declared charset, and
        /// replaces any existing file.
        /// </summary>
        public void CreateHTML(int nQuestionNumber, bool bOutputQuestion, bool bOutputAnswer, string sFileName)
        {
            StringBuilder sb = new StringBuilder();
            AppendHTMLHead(sb);
            if (bOutputQuestion & bOutputAnswer)
            {
                if (nQuestionNumber == 0)
                {
                    sb.Append("\t\t<title>ナンプレ問題＆解答</title>\r\n");
                }
                else
                {
                    sb.Append("\t\t<title>ナンプレ第" + nQuestionNumber.ToString() + "問 問題＆解答</title>\r\n");
                }
            }
            else if (bOutputQuestion && !bOutputAnswer)
            {
                if (nQuestionNumber == 0)
                {
                    sb.Append("\t\t<title>ナンプレ問題</title>\r\n");
                }
                else
                {
                    sb.Append("\t\t<title>ナンプレ第" + nQuestionNumber.ToString() + "問 問題</title>\r\n");
                }
            }
            else if (nQuestionNumber == 0)
            {
                sb.Append("\t\t<title>ナンプレ解答</title>\r\n");
            }
            else
            {
                sb.Append("\t\t<title>ナンプレ第" + nQuestionNumber.ToString() + "問 解答</title>\r\n");
            }
            sb.Append("\t</head>\r\n");
            sb.Append("\t<body class=\"Default\">\r\n");
            if (bOutputQuestion)
            {
                sb.Append(CreateQuestionText(nQuestionNumber).ToString());
            }
            if (bOutputAnswer)
            {
                sb.Append(CreateAnswerText(nQuestionNumber).ToString());
            }
            sb.Append("\t\t<p class=\"FontTypeSmall\">このファイルは、ナンプレメーカーによって作成されました。</p>");
            sb.Append("\t</body>\r\n");
            sb.Append("</html>");
            using (StreamWriter writer = new StreamWriter(sFileName))
            {
                writer.Write(sb.ToString());
            }
        }

        /// <summary>
        /// マスを表すtdタグの開始部分とclass属性の値を追加します。
        /// </summary>
        private void AppendCellClass(StringBuilder sb, int x, int y)
        {
            // Opens a td and its class list, leaving the attribute open so the caller closes it
            // with a quote and may add more attributes. Top and left borders appear only on the
            // first row or column under a cell, because interior edges come from the neighbour's
            // right and bottom entries. Cross is added for cells with bCrossButton.
            sb.Append("\t\t\t\t\t<td class=\"TdAll ");
            if (y == 0 && arrButton[x, y] != null)
            {
                sb.Append("TopThick ");
            }
            else
            {
                sb.Append("TopNone ");
            }
            switch (arrRightLineData[x, y])
            {
                case LineData.NoLine:
                    sb.Append("RightNone ");
                    break;
                case LineData.Thin:
                    sb.Append("RightThin ");
                    break;
                case LineData.Thick:
                    sb.Append("RightThick ");
                    break;
            }
            switch (arrBottomLineData[x, y])
            {
                case LineData.NoLine:
                    sb.Append("BottomNone ");
                    break;
                case LineData.Thin:
                    sb.Append("BottomThin ");
                    break;
                case LineData.Thick:
                    sb.Append("BottomThick ");
                    break;
            }
            if (x == 0 && arrButton[x, y] != null)
            {
                sb.Append("LeftThick");
            }
            else
            {
                sb.Append("LeftNone");
            }
            if (arrButton[x, y] != null && arrButton[x, y].bCrossButton)
            {
                sb.Append(" Cross");
            }
        }

        /// <summary>
        /// Rows run over y and columns over x to match the table layout. Givens are wrapped in the
        /// Question class; blanks and holes get a non-breaking space.
        /// </summary>
        private StringBuilder CreateQuestionText(int nQuestionNumber)
        {
            StringBuilder sb = new StringBuilder();
            if (nQuestionNumber == 0)
            {
                sb.Append("\t\t<p class=\"FontTypeTitle\">問題</p>\r\n");
                sb.Append("\t\t<table cellspacing=\"0\" class=\"TableStyle\" summary=\"問題\">\r\n");
            }
            else
            {
                sb.Append("\t\t<p class=\"FontTypeTitle\">第" + nQuestionNumber.ToString() + "問-問題</p>\r\n");
                sb.Append("\t\t<table cellspacing=\"0\" class=\"TableStyle\" summary=\"第" + nQuestionNumber.ToString() + "問-問題\">\r\n");
            }
            sb.Append("\t\t\t<tbody>\r\n");
            for (int y = 0; y < SurfaceSize.Height; y++)
            {
                sb.Append("\t\t\t\t<tr>\r\n");
                for (int x = 0; x < SurfaceSize.Width; x++)
                {
                    AppendCellClass(sb, x, y);
                    sb.Append("\">");
                    if (arrButton[x, y] == null)
                    {
                        sb.Append("&nbsp;</td>\r\n");
                    }
                    else
                    {
                        sb.Append((arrButton[x, y].nQuestion == 0 ? "&nbsp;" : "<span class=\"Question\">" + arrButton[x, y].nQuestion.ToString() + "</span>") + "</td>\r\n");
                    }
                }
                sb.Append("\t\t\t\t</tr>\r\n");
            }
            sb.Append("\t\t\t</tbody>\r\n");
            sb.Append("\t\t</table>\r\n");
            return sb;
        }

        /// <summary>
        /// Givens use the Question class, solved cells the Answer class, and unsolved cells and
        /// holes stay blank.
        /// </summary>
        private StringBuilder CreateAnswerText(int nAnswerNumber)
        {
            StringBuilder sb = new StringBuilder();
            if (nAnswerNumber == 0)
            {
                sb.Append("\t\t<p class=\"FontTypeTitle\">解答</p>\r\n");
                sb.Append("\t\t<table cellspacing=\"0\" class=\"TableStyle\" summary=\"解答\">\r\n");
            }
            else
            {
                sb.Append("\t\t<p class=\"FontTypeTitle\">第" + nAnswerNumber.ToString() + "問-解答</p>\r\n");
                sb.Append("\t\t<table cellspacing=\"0\" class=\"TableStyle\" summary=\"第" + nAnswerNumber.ToString() + "問-解答\">\r\n");
            }
            sb.Append("\t\t\t<tbody>\r\n");
            for (int y = 0; y < SurfaceSize.Height; y++)
            {
                sb.Append("\t\t\t\t<tr>\r\n");
                for (int x = 0; x < SurfaceSize.Width; x++)
                {
                    AppendCellClass(sb, x, y);
                    sb.Append("\">");
                    if (arrButton[x, y] == null)
                    {
                        sb.Append("&nbsp;</td>\r\n");
                    }
                    else if (arrButton[x, y].nQuestion != 0)
                    {
                        sb.Append("<span class=\"Question\">" + arrButton[x, y].nQuestion.ToString() + "</span></td>\r\n");
                    }
                    else
                    {
                        sb.Append((arrButton[x, y].nAnswer == 0 ? "&nbsp;" : "<span class=\"Answer\">" + arrButton[x, y].nAnswer.ToString() + "</span>") + "</td>\r\n");
                    }
                }
                sb.Append("\t\t\t\t</tr>\r\n");
            }
            sb.Append("\t\t\t</tbody>\r\n");
            sb.Append("\t\t</table>\r\n");
            return sb;
        }

        /// <summary>
        /// ブラウザ上で解答を入力して採点できるHTMLファイルを作成します。
        /// </summary>
        public void CreateScript(string sFileName, int nQuestionNumber)
        {
            // Writes a standalone page whose script holds the givens and answers and lets a reader
            // enter numbers, check them, show the answer or reset. The arrays are written row by
            // row, so the script reads them as [y][x], while arrButton is [x, y]. Each cell gets
            // an id of the form x{X}y{Y} and an onclick carrying its coordinates.
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n");
            sb.Append("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n");
            sb.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
            sb.Append("\t<head>\r\n");
            sb.Append("\t\t<meta content=\"ja\" http-equiv=\"Content-Language\" />\r\n");
            sb.Append("\t\t<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\" />\r\n");
            sb.Append("\t\t<meta http-equiv=\"Content-Style-Type\" content=\"text/css\" />\r\n");
            sb.Append("\t\t<meta http-equiv=\"Content-Script-Type\" content=\"text/javascript\" />\r\n");
            sb.Append("\t\t<link href=\"NumberPlaceDesign.css\" rel=\"stylesheet\" type=\"text/css\" />\r\n");
            if (nQuestionNumber == 0)
            {
                sb.Append("\t\t<title>ナンプレに挑戦</title>\r\n");
            }
            else
            {
                sb.Append("\t\t<title>ナンプレに挑戦-第" + nQuestionNumber.ToString() + "問</title>\r\n");
            }
            sb.Append("\t\t<script type=\"text/javascript\">\r\n");
            sb.Append("\t\t\t<!--\r\n");
            sb.Append("\t\t\t\tvar nTempX=-1;\r\n\t\t\t\tvar nTempY=-1;\r\n\t\t\t\tvar bAnswerShow=false;\r\n");
            sb.Append("\t\t\t\tvar arrQuestion=[");
            for (int y = 0; y < SurfaceSize.Height; y++)
            {
                sb.Append("[");
                for (int x = 0; x < SurfaceSize.Width; x++)
                {
                    if (arrButton[x, y] != null)
                    {
                        sb.Append(arrButton[x, y].nQuestion.ToString());
                    }
                    else
                    {
                        sb.Append("0");
                    }
                    if (x != SurfaceSize.Width - 1)
                    {
                        sb.Append(",");
                    }
                }
                sb.Append("]");
                if (y != SurfaceSize.Height - 1)
                {
                    sb.Append(",");
                }
            }
            sb.Append("];\r\n");
            sb.Append("\t\t\t\tvar arrAnswer=[");
            for (int y = 0; y < SurfaceSize.Height; y++)
            {
                sb.Append("[");
                for (int x = 0; x < SurfaceSize.Width; x++)
                {
                    if (arrButton[x, y] != null)
                    {
                        sb.Append(arrButton[x, y].nAnswer.ToString());
                    }
                    else
                    {
                        sb.Append("0");
                    }
                    if (x != SurfaceSize.Width - 1)
                    {
                        sb.Append(",");
                    }
                }
                sb.Append("]");
                if (y != SurfaceSize.Height - 1)
                {
                    sb.Append(",");
                }
            }
            sb.Append("];\r\n");
            // Script behaviour: a click selects a cell only if it has no given, has an answer, and
            // answers are not being shown. A number button writes into the selected cell in blue,
            // or clears it with 0. ShowAnswer writes every missing answer in red. Check compares
            // each cell's text with its answer and highlights mismatches. Format empties the
            // non-given cells. Loop bounds are the board width and height, written in as literals.
            sb.Append("\t\t\t\tfunction TableClicked(nLocationX,nLocationY)\r\n\t\t\t\t{\r\n\t\t\t\t\tif(arrQuestion[nLocationY][nLocationX]!=0 || arrAnswer[nLocationY][nLocationX]==0 || bAnswerShow)\r\n\t\t\t\t\t\treturn;\r\n\t\t\t\t\telse\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\tif(nTempX!=-1 && nTempY!=-1)\r\n\t\t\t\t\t\t\tdocument.getElementById(\"x\"+nTempX+\"y\"+nTempY).style.background=\"#FFFFFF\";\r\n\t\t\t\t\t\tdocument.getElementById(\"x\"+nLocationX+\"y\"+nLocationY).style.background=\"#CCFFFF\";\r\n\t\t\t\t\t\tnTempX=nLocationX;\r\n\t\t\t\t\t\tnTempY=nLocationY;\r\n\t\t\t\t\t}\r\n\t\t\t\t}\r\n\t\t\t\tfunction InputButtonClicked(nNumber)\r\n\t\t\t\t{\r\n\t\t\t\t\tif(nTempX!=-1 && nTempY!=-1)\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\tdocument.getElementById(\"x\"+nTempX+\"y\"+nTempY).style.background=\"#FFFFFF\";\r\n\t\t\t\t\t\tif(nNumber==0)\r\n\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\tdocument.getElementById(\"x\"+nTempX+\"y\"+nTempY).innerHTML=\"&nbsp;\";\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t\telse\r\n\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\tdocument.getElementById(\"x\"+nTempX+\"y\"+nTempY).innerHTML=nNumber;\r\n\t\t\t\t\t\t\tdocument.getElementById(\"x\"+nTempX+\"y\"+nTempY).style.color=\"#0000FF\";\r\n\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t\tnTempX=-1;\r\n\t\t\t\t\t\tnTempY=-1;\r\n\t\t\t\t\t}\r\n\t\t\t\t}\r\n\t\t\t\tfunction ShowAnswer()\r\n\t\t\t\t{\r\n\t\t\t\t\tfor(i=0;i<" + SurfaceSize.Width.ToString() + ";i++)\r\n\t\t\t\t\t\tfor(j=0;j<" + SurfaceSize.Height.ToString() + ";j++)\r\n\t\t\t\t\t\t\tif(arrAnswer[j][i]!=0 && arrQuestion[j][i]==0)\r\n\t\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\t\tdocument.getElementById(\"x\"+i+\"y\"+j).innerHTML=arrAnswer[j][i];\r\n\t\t\t\t\t\t\t\tdocument.getElementById(\"x\"+i+\"y\"+j).style.color=\"#FF0000\";\r\n\t\t\t\t\t\t\t\tdocument.getElementById(\"x\"+i+\"y\"+j).style.background=\"#FFFFFF\";\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\tbAnswerShow=true;\r\n\t\t\t\t}\r\n\t\t\t\tfunction Check()\r\n\t\t\t\t{\r\n\t\t\t\t\tif(bAnswerShow)\r\n\t\t\t\t\t\treturn;\r\n\t\t\t\t\tvar bCorrect=true;\r\n\t\t\t\t\tfor(i=0;i<" + SurfaceSize.Width.ToString() + ";i++)\r\n\t\t\t\t\t\tfor(j=0;j<" + SurfaceSize.Height.ToString() + ";j++)\r\n\t\t\t\t\t\t\tif(arrAnswer[j][i]!=0 && arrQuestion[j][i]==0)\r\n\t\t\t\t\t\t\t\tif(document.getElementById(\"x\"+i+\"y\"+j).innerHTML!=arrAnswer[j][i])\r\n\t\t\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\t\t\tdocument.getElementById(\"x\"+i+\"y\"+j).style.color=\"#FF0000\";\r\n\t\t\t\t\t\t\t\t\tdocument.getElementById(\"x\"+i+\"y\"+j).style.background=\"#FFCCCC\";\r\n\t\t\t\t\t\t\t\t\tbCorrect=false;\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\tif(bCorrect)\r\n\t\t\t\t\t\talert(\"正解です。おめでとうございます。\");\r\n\t\t\t\t\telse\r\n\t\t\t\t\t\talert(\"残念、間違いがあります。\");\r\n\t\t\t\t}\r\n\t\t\t\tfunction Format()\r\n\t\t\t\t{\r\n\t\t\t\t\tfor(i=0;i<" + SurfaceSize.Width.ToString() + ";i++)\r\n\t\t\t\t\t\tfor(j=0;j<" + SurfaceSize.Height.ToString() + ";j++)\r\n\t\t\t\t\t\t\tif(arrAnswer[j][i]!=0 && arrQuestion[j][i]==0)\r\n\t\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\t\tdocument.getElementById(\"x\"+i+\"y\"+j).innerHTML=\"\";\r\n\t\t\t\t\t\t\t\tdocument.getElementById(\"x\"+i+\"y\"+j).style.color=\"#000000\";\r\n\t\t\t\t\t\t\t\tdocument.getElementById(\"x\"+i+\"y\"+j).style.background=\"#FFFFFF\";\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\tbAnswerShow=false;\r\n\t\t\t\t}\r\n\t\t\t-->\r\n\t\t</script>");
            sb.Append("\r\n\t</head>\r\n");
            sb.Append("\t<body class=\"Default\">\r\n");
            if (nQuestionNumber == 0)
            {
                sb.Append("\t\t<p class=\"FontTypeTitle\">ナンプレに挑戦</p>\r\n");
            }
            else
            {
                sb.Append("\t\t<p class=\"FontTypeTitle\">ナンプレに挑戦-第" + nQuestionNumber.ToString() + "問</p>\r\n");
            }
            sb.Append("\t\t<table cellspacing=\"0\" class=\"TableStyle Question\" summary=\"ナンプレに挑戦\" style=\"color:#000000;background-color:#FFFFFF\">\r\n");
            sb.Append("\t\t\t<tbody>\r\n");
            for (int y = 0; y < SurfaceSize.Height; y++)
            {
                sb.Append("\t\t\t\t<tr>\r\n");
                for (int x = 0; x < SurfaceSize.Width; x++)
                {
                    AppendCellClass(sb, x, y);
                    sb.Append("\" id=\"x" + x.ToString() + "y" + y.ToString() + "\" onclick=\"TableClicked(" + x.ToString() + "," + y.ToString() + ")\" onkeypress=\"\">");
                    if (arrButton[x, y] == null)
                    {
                        sb.Append("&nbsp;</td>\r\n");
                    }
                    else
                    {
                        sb.Append((arrButton[x, y].nQuestion == 0 ? "&nbsp;" : arrButton[x, y].nQuestion.ToString()) + "</td>\r\n");
                    }
                }
                sb.Append("\t\t\t\t</tr>\r\n");
            }
            sb.Append("\t\t\t</tbody>\r\n");
            sb.Append("\t\t</table>\r\n");
            // One button per number from 1 to nSize, with a line break after every tenth button.
            // Example: nSize 16 breaks once, after 10.
            for (int n = 1; n <= nSize; n++)
            {
                sb.Append("\t\t<input type=\"button\" value=\"" + n.ToString() + "\" onclick=\"InputButtonClicked(" + n.ToString() + ")\" onkeypress=\"\" />\r\n");
                if (n % 10 == 0)
                {
                    sb.Append("\t\t<br />");
                }
            }
            sb.Append("\t\t<input type=\"button\" value=\"消去\" onclick=\"InputButtonClicked(0)\" onkeypress=\"\" />\r\n\t\t<br />\r\n");
            sb.Append("\t\t<input type=\"button\" value=\"解答表示\" onclick=\"ShowAnswer()\" onkeypress=\"\" />\r\n");
            sb.Append("\t\t<input type=\"button\" value=\"初期化\" onclick=\"Format()\" onkeypress=\"\" />\r\n");
            sb.Append("\t\t<input type=\"button\" value=\"採点\" onclick=\"Check()\" onkeypress=\"\" />\r\n");
            sb.Append("\t\t<p class=\"FontTypeSmall\">このファイルは、ナンプレメーカーによって作成されました。</p>\r\n\t</body>\r\n</html>");
            using (StreamWriter writer = new StreamWriter(sFileName))
            {
                writer.Write(sb.ToString());
            }
        }

        #endregion

        #region 数独に挑戦

        /// <summary>
        /// Hands the output layer to every existing cell.
        /// </summary>
        public void StartPlayMode(PlayModeOutputLayer PMOL)
        {
            for (int x = 0; x < SurfaceSize.Width; x++)
            {
                for (int y = 0; y < SurfaceSize.Height; y++)
                {
                    if (arrButton[x, y] != null)
                    {
                        arrButton[x, y].StartPlayMode(PMOL);
                    }
                }
            }
        }

        public void EndPlayMode()
        {
        }

        #endregion

        /// <summary>
        /// One line per row, top to bottom: '.' for blanks and holes, the given otherwise, and CRLF
        /// at the end of each row.
        /// </summary>
        public string GetQuestionString()
        {
            StringBuilder sb = new StringBuilder();
            for (int y = 0; y < SurfaceSize.Height; y++)
            {
                for (int x = 0; x < SurfaceSize.Width; x++)
                {
                    if (arrButton[x, y] != null)
                    {
                        if (arrButton[x, y].nQuestion == 0)
                        {
                            sb.Append(".");
                        }
                        else
                        {
                            sb.Append(arrButton[x, y].nQuestion.ToString());
                        }
                    }
                    else
                    {
                        sb.Append(".");
                    }
                }
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 入力された問題が唯一解を持つかどうかを確認します。
        /// </summary>
        public InputResult CheckAll()
        {
            // Clears the selection and counts cells and givens before any analysis, so a board
            // with too few givens is rejected without being changed.
            ClearSelection();
            int nButtonCount = 0;
            int nQuestionCount = 0;
            for (int x = 0; x < SurfaceSize.Width; x++)
            {
                for (int y = 0; y < SurfaceSize.Height; y++)
                {
                    if (arrButton[x, y] != null)
                    {
                        nButtonCount++;
                        if (arrButton[x, y].nQuestion != 0)
                        {
                            nQuestionCount++;
                        }
                    }
                }
            }
            // Givens must be more than 15 percent of the cells. Example: 81 cells give 12.15, so
            // 12 givens are rejected and 13 pass; the rejection returns NotChanged, not Error.
            if (nQuestionCount <= nButtonCount * 0.15)
            {
                DW.ShowAlert("入力されたマスが少なすぎます。", "エラー");
                return InputResult.NotChanged;
            }
            // Basic runs with surfaces first under a backup. Error restores the board; a solved
            // board keeps its analysed state and returns Success.
            BackUpPush();
            if (Basic(false, false, false, false) == InputResult.Error)
            {
                DW.ShowAlert("解析中にエラーが発生しました。問題自体に誤りがある可能性があります。", "エラー");
                BackUpPop();
                return InputResult.Error;
            }
            if (bSolved)
            {
                BackUpDelete();
                return InputResult.Success;
            }
            // CompleteCheckA runs on every surface until no surface reports Success. Error
            // restores the board; any other outcome keeps the analysed board and returns Success.
            bool bChanged;
            do
            {
                bChanged = false;
                foreach (SmallSurface ss in SSList)
                {
                    InputResult result = ss.CompleteCheckA();
                    if (result == InputResult.Error)
                    {
                        BackUpPop();
                        return InputResult.Error;
                    }
                    if (result == InputResult.Success)
                    {
                        bChanged = true;
                    }
                }
            } while (bChanged);
            BackUpDelete();
            return InputResult.Success;
        }
    }
}
