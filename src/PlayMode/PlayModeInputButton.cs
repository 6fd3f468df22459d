/*
 * Sends each value picked in the button grid to the parent form's InputAnswer; the eraser cell
 * arrives as 0.
 */
namespace NumberPlaceMakerForm.PlayMode
{
    /// <summary>
    /// プレイモード用入力ボタン
    /// </summary>
    public class PlayModeInputButton :PlayModeButtonBase
    {
        /// <summary>
        /// Button作成
        /// </summary>
        /// <param name="PMIF">親フォーム</param>
        public PlayModeInputButton(PlayModeInputForm PMIF): base (PMIF)
        {
        }

        protected override void InputProcessor(int nInput)
        {
            PMIF.InputAnswer(nInput);
        }
    }
}
