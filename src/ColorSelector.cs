/*
 * Holds the application's colors as read-only static properties, plus PossibilityColorSet values
 * that pair a background color with a text color computed from it. Every PossibilityColorSet
 * property builds a new instance on each read. The two arrays hold instances created once, when
 * the class is first used, and every caller shares them. nALSALCColors reports how many entries
 * arrALSALCColor holds.
 */
using System.Drawing;



namespace NumberPlaceMakerForm
{
    public static class ColorSelector
    {
        public static Color MainColor_Green   { get { return      Color.Lime;                                        } }

        public static Color SubColor_Green { get { return Color.LightGreen; } }
        /// <summary>
        /// The three-argument FromArgb always yields a fully opaque color, so these custom colors
        /// have alpha 255 like the named ones.
        /// </summary>
        public static Color SubColor_Red   { get { return Color.FromArgb(255, 128, 128); } }
        public static Color SubColor_Blue  { get { return Color.FromArgb(128, 128, 255); } }
        public static Color SubColor_Orange{ get { return Color.Orange;     } }

        public static Color LSColor_Pink   { get { return Color.LightPink; } }
        public static Color LSColor_Yellow { get { return Color.FromArgb(255, 255, 128); } }
        public static Color LSColor_Blue   { get { return Color.FromArgb(192, 192, 255); } }
        public static Color LSColor_Green  { get { return Color.FromArgb(128, 255, 128); } }

        public static Color WeakLinkA      { get { return Color.PaleTurquoise; } }
        public static Color WeakLinkB      { get { return Color.LightPink; } }
        public static Color WeakLinkC      { get { return Color.LightGoldenrodYellow; } }
        public static Color WeakLinkRC     { get { return Color.DarkCyan; } }

        /// <summary>
        /// Each read returns a fresh object, so two reads of the same property are distinct
        /// instances with equal colors.
        /// </summary>
        public static PossibilityColorSet AnswerPossibilityColor                { get { return new PossibilityColorSet(Color.Blue);        } }
        public static PossibilityColorSet ExplanationPossibilityColorYellow     { get { return new PossibilityColorSet(Color.Yellow);      } }
        public static PossibilityColorSet ExplanationPossibilityColorOrange     { get { return new PossibilityColorSet(Color.Orange);      } }
        public static PossibilityColorSet ExplanationPossibilityColorGreen      { get { return new PossibilityColorSet(Color.Green);       } }
        public static PossibilityColorSet ExplanationPossibilityColorPurple     { get { return new PossibilityColorSet(Color.Purple);      } }
        public static PossibilityColorSet ExplanationPossibilityColorBrown      { get { return new PossibilityColorSet(Color.Brown);       } }
        public static PossibilityColorSet DenyPossibilityColor                  { get { return new PossibilityColorSet(Color.Red);         } }
        public static PossibilityColorSet ALSALC_CreateColor                    { get { return new PossibilityColorSet(Color.YellowGreen); } }

        /// <summary>
        /// Tracks the array length, eight with the entries listed, so adding a color to
        /// arrALSALCColor changes this count with no other edit.
        /// </summary>
        public static int nALSALCColors
        {
            get
            {
                return arrALSALCColor.Length;
            }
        }

        public static PossibilityColorSet[] arrALSALCColor =
        {
            new PossibilityColorSet(Color.Green),
            new PossibilityColorSet(Color.DarkOrange),
            new PossibilityColorSet(Color.Maroon),
            new PossibilityColorSet(Color.Purple),
            new PossibilityColorSet(Color.Brown),
            new PossibilityColorSet(Color.Olive),
            new PossibilityColorSet(Color.Indigo),
            new PossibilityColorSet(Color.Black)
        };

        /// <summary>
        /// Ten sets, the first of which uses Lime, the same color as MainColor_Green.
        /// </summary>
        public static PossibilityColorSet[] arrPlayModePossibilityColor =
        {
            new PossibilityColorSet(Color.Lime),
            new PossibilityColorSet(Color.Red),
            new PossibilityColorSet(Color.Blue),
            new PossibilityColorSet(Color.Green),
            new PossibilityColorSet(Color.Yellow),
            new PossibilityColorSet(Color.Purple),
            new PossibilityColorSet(Color.Brown),
            new PossibilityColorSet(Color.Pink),
            new PossibilityColorSet(Color.Orange),
            new PossibilityColorSet(Color.LightBlue)
        };

    }

    /// <summary>
    /// Pairs a background color with a text color derived from it on every read, so the two can
    /// never drift apart.
    /// </summary>
    public class PossibilityColorSet
    {
        public PossibilityColorSet(Color BGColor)
        {
            this.BGColor = BGColor;
        }
        /// <summary>
        /// Only the constructor assigns this, so a set keeps its background for its whole life.
        /// </summary>
        public Color BGColor { get; private set; }
        /// <summary>
        /// Inverts each RGB channel and sets full opacity, ignoring the background's alpha:
        /// Color.Blue (0, 0, 255) gives (255, 255, 0), which is yellow, and Color.Red (255, 0, 0)
        /// gives (0, 255, 255). A mid-grey such as (128, 128, 128) gives (127, 127, 127), so
        /// backgrounds near the middle of the range get text of almost the same shade.
        /// </summary>
        public Color TextColor
        {
            get
            {
                return Color.FromArgb(
                    255,
                    255 - BGColor.R,
                    255 - BGColor.G,
                    255 - BGColor.B);
            }
        }
    }
}
