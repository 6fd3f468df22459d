/*
 * Stores a pixel position with a count; the constructor sets all three values and they are
 * read-only from outside afterwards.
 */
namespace NumberPlaceMakerForm.OCR
{
    public class OCRCheckClass
    {
        public int X { get; private set; }

        public int Y { get; private set; }

        public int nCount { get; private set; }

        public OCRCheckClass(int X, int Y, int nCount)
        {
            this.X = X;
            this.Y = Y;
            this.nCount = nCount;
        }
    }
}
