/*
 * Turns a ColorDialog's chosen color into an uppercase "#RRGGBB" string by writing each channel as
 * two hex digits.
 */
using System.Windows.Forms;

namespace NumberPlaceMakerForm.Tools
{
    static public class DefaultCalc
    {
        /// <summary>
        /// ColorDialogからカラーチップ形式の文字列に変換
        /// </summary>
        /// <param name="CDialog"></param>
        /// <returns></returns>
        public static string ColorDialogToString( ColorDialog CDialog)
        {
             int nR = CDialog.Color.R;
             int nG = CDialog.Color.G;
             int nB = CDialog.Color.B;

            return "#" + IntToInt16A(nR) + IntToInt16A(nG) + IntToInt16A(nB);
        }
        
        /// <summary>
        /// Splits a value from 0 to 255 into a high and a low hex digit. For example, 200 gives 12
        /// and 8, which becomes "C8".
        /// </summary>
        public static string IntToInt16A(int n)
        {
            int buf1 = n / 16;
            int buf2 = n % 16;
            return IntToInt16B(buf1) + IntToInt16B(buf2);
        }
        /// <summary>
        /// Only 0 to 15 map to a single character. Larger values fall through to ToString, so 16
        /// gives "16".
        /// </summary>
        public static string IntToInt16B(int n)
        {
            switch (n)
            {
                case 10:return "A";
                case 11: return "B";
                case 12: return "C";
                case 13: return "D";
                case 14: return "E";
                case 15: return "F";
                default:return n.ToString();
            }
        }
    }
}
