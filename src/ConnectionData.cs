/*
 * Remembers one pair of ButtonEx objects and reports whether a queried pair matches it in either
 * order, so a line between two buttons has no direction.
 */
using NumberPlaceMakerForm.Surface;

namespace NumberPlaceMakerForm
{
    public class ConnectionData
    {
        private ButtonEx b1;
        private ButtonEx b2;

        public void SetData(ButtonEx b1, ButtonEx b2)
        {
            this.b1 = b1;
            this.b2 = b2;
        }

        //このさしてる場所にラインがあるかどうかを判断する
        public bool IsLineExist(ButtonEx b1,ButtonEx b2)
        {
            if (this.b1 == b1 && this.b2 == b2)
            {
                return true;
            }
            if (this.b1 == b2 && this.b2 == b1)
            {
                return true;
            }
            return false;
        }
    }
}
