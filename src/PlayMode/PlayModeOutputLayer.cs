/*
 * Passes play mode board events on to OutputSystem drawing calls. Every public method ends in
 * PlayModeInvalidate, which makes the changes appear. Candidate color changes and enabling both go
 * through DrawPossibility. That method erases the candidate's output when its color index is
 * negative and otherwise draws it in the indexed play mode color.
 */
using NumberPlaceMakerForm.Surface;

namespace NumberPlaceMakerForm.PlayMode
{
    /// <summary>
    /// プレイモードの盤面変化をOutputSystemの描画に伝える層
    /// </summary>
    public class PlayModeOutputLayer
    {
        /// <summary>
        /// 描画先
        /// </summary>
        public OutputSystem OS { get; private set; }

        public PlayModeOutputLayer(OutputSystem OS)
        {
            this.OS = OS;
        }

        /// <summary>
        /// マスの入力値が変わった
        /// </summary>
        public void PlayModeChanged(ButtonEx b)
        {
            OS.PlayModeDrawCell(b);
            // The cell is redrawn and the result drawn earlier for it is cleared, because its
            // entry has changed.
            OS.PlayModeClearResult(b);
            OS.PlayModeInvalidate();
        }

        /// <summary>
        /// 選択肢の色が変わった
        /// </summary>
        public void PlayModeColorChanged(PossibilityObject PO)
        {
            DrawPossibility(PO);
        }

        public void POEnable(PossibilityObject PO)
        {
            OS.PlayModeDrawCell(PO.Button);
            DrawPossibility(PO);
        }

        public void PODisable(PossibilityObject PO, bool bHadColor)
        {
            OS.PlayModeDrawCell(PO.Button);
            // Colored output is removed only if the candidate had a color; otherwise redrawing the
            // cell is enough.
            if (bHadColor)
            {
                OS.PlayModeDeleteOutput(PO);
            }
            OS.PlayModeInvalidate();
        }

        private void DrawPossibility(PossibilityObject PO)
        {
            // A negative index means no color. Otherwise the index picks the entry, so 2 selects
            // the third color of arrPlayModePossibilityColor.
            if (PO.nPlayModeCurrentOutputColorNumber < 0)
            {
                OS.PlayModeDeleteOutput(PO);
            }
            else
            {
                OS.PlayModeDrawOutput(PO, ColorSelector.arrPlayModePossibilityColor[PO.nPlayModeCurrentOutputColorNumber]);
            }
            OS.PlayModeInvalidate();
        }
    }
}
