/*
 * Saves a BigSurface to an XML file and loads it back, both through XmlSerializer over
 * XMLSaveClass. Save creates or overwrites the file, while Load opens an existing file and closes
 * it before returning.
 */
using System.Xml;
using NumberPlaceMakerForm.SurfaceSetting;
using NumberPlaceMakerForm.Surface;
using System.IO;

//XML形式が実用に耐えられるかどうか
namespace NumberPlaceMakerForm.XML
{
    public static class XMLProcessor
    {
        //XMLの書き込み
        public static void Save(BigSurface BS, string sFileName)
        {
            // The board is wrapped first so that only its layout and question grid are serialized.
            XMLSaveClass XSC = new XMLSaveClass(BS);

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(XMLSaveClass));
            // Write
            FileStream fs = new FileStream(sFileName, FileMode.Create);
            serializer.Serialize(fs, XSC);
            fs.Close();
        }

        //XMLの読み込み
        public static XMLSaveClass Load(string sFileName)
        {
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(XMLSaveClass));
            // Read
            using (FileStream fs = new FileStream(sFileName, FileMode.Open))
            {
                return (XMLSaveClass)serializer.Deserialize(fs);
            }
        }
    }
}
