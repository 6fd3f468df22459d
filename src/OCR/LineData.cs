/*
 * Pixel span of one grid line: first and last index, both inclusive.
 */
namespace NumberPlaceMakerForm.OCR
{
    internal struct LineData
    {
        public int nStart { get; set; }
        public int nEnd { get; set; }
    }
}
