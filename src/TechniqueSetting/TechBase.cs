/*
 * Base for every analysis technique in the settings lists. It carries the display name returned by
 * ToString, which the list boxes show, the navigation flag that Examine reads, and the number that
 * fixes its place when it is returned to the unselected list.
 */
using NumberPlaceMakerForm.Surface;

namespace NumberPlaceMakerForm.TechniqueSetting
{
    //手法の基底クラス
    public class TechBase
    {
        public TechBase(string sTechName, int nTechNumber)
        {
            this.sTechName = sTechName;
            this.bShowInNavigation = true;
            this.nTechNumber = nTechNumber;
        }

        //表示名
        private string sTechName;

        //この手法をナビゲーションで利用するか
        public bool bShowInNavigation { get; set; }

        //手法の判定順番を示す番号
        public int nTechNumber { get; private set; }

        //ToStringをオーバーライドして表示名のみを戻す
        public override string ToString()
        {
            return this.sTechName;
        }

        /// <summary>
        /// 解析する
        /// </summary>
        /// <param name="BS"></param>
        /// <param name="bNavigation">ナビゲーションかどうか</param>
        /// <param name="bOutput">解析処理のコンソール出力のフラグ</param>
        /// <param name="bAlert">Alertを表示するかどうか</param>
        /// <returns></returns>
        public virtual InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            // Returns NotChanged, so a technique without an override never makes Examine restart
            // its loop.
            return InputResult.NotChanged;
        }
    }
}
