/*
 * Defines the shape of the saved file: a SaveData root holding the layout under Define and the
 * question grid as CSV text under Question. The object is built from a BigSurface, and GetBS and
 * GetQuestion turn it back into one.
 */
using NumberPlaceMakerForm.Surface;
using System.Xml.Serialization;
using NumberPlaceMakerForm.SurfaceSetting;
using System.Drawing;

namespace NumberPlaceMakerForm.XML
{
    [XmlRoot("SaveData")]
    public class XMLSaveClass
    {
        [XmlElement("Define")]
        public SurfaceSettingData SSD { get; set; }
        [XmlElement("Question")]
        public string sQuestion { get; set; }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the object when
        /// loading.
        /// </summary>
        public XMLSaveClass() { }

        public XMLSaveClass(BigSurface BS)
        {
            SSD = BS.SSD;
            sQuestion = CSVProcessor.CreateCSVData(BS.GetQuestionArray());
        }

        //大きいほうの入力盤面
        public BigSurface GetBS(DefaultWindow DW)
        {
            // A file without a Define element gives no board.
            if(SSD == null)
            {
                return null;
            }
            return new BigSurface(DW, SSD);
        }

        //入力された問題
        public int[,] GetQuestion(Size SurfaceSize)
        {
            int[,] arrResult = new int[SurfaceSize.Width, SurfaceSize.Height];
            int[] list = CSVProcessor.CreateIntArray(sQuestion);
            for (int i = 0; i < SurfaceSize.Width; i++)
            {
                for (int j = 0; j < SurfaceSize.Height; j++)
                {
                    // Values are read row by row with x varying fastest, matching CreateCSVData;
                    // with width 15, cell (2, 1) takes value 17, and cells past the end of the
                    // list stay 0.
                    if ((j * SurfaceSize.Width + i) < (list.Length))
                    {
                        arrResult[i, j] = list[j * SurfaceSize.Width + i];
                    }
                    else {
                        arrResult[i, j] = 0;
                    }
                }
            }
            return arrResult;
        }
    }
}
