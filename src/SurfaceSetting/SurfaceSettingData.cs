/*
 * Holds the board layout that is saved to and loaded from XML: a list of square small boards, each
 * with a 1-based position and a group map, plus the side length they share. ValidateData combines
 * the small boards into one large grid. It shifts their positions so the lowest X and Y become 1
 * and marks which cells of the large grid hold a button; nWidth, nHeight and arrIsButtonExist run
 * it on first read. CSVProcessor turns grids into comma-separated text and back, with x varying
 * fastest within each row. SmallSurfaceData classifies its map as the default or a zigzag layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using NumberPlaceMakerForm.SurfaceSetting;
using System.Xml.Serialization;

using NumberPlaceMakerForm.Tools;

namespace NumberPlaceMakerForm.SurfaceSetting
{
    //昔のバージョンのを再利用（XML化に伴い修正）
    public class SurfaceSettingData
    {
        /// <summary>
        /// Builds the standard layout of one 9×9 small board at (1,1); the collection initializer
        /// adds to the list that the constructor has already created.
        /// </summary>
        public static SurfaceSettingData GetDefaultSSD()
        {
            return new SurfaceSettingData { nSize = 9, SurfaceList = { new SmallSurfaceData(9) } };
        }


        /// <summary>
        /// Side length of every small board, stored in the attribute nSize2.
        /// </summary>
        [XmlAttribute("nSize2")]
        public int nSize;

        //過去の頃の作ったファイルを読めるように対応
        [XmlAttribute("nSize")]
        public int nSizeTemp
        {
            get
            {
                return (int)Math.Sqrt(nSize);
            }
            set
            {
                // Older files store the square root under nSize, and it is squared only when
                // nSize2 has not already set nSize, so nSize="3" gives 9; the getter writes the
                // root back, so 9 saves as 3.
                if (nSize == 0)
                {
                    nSize = value * value;
                }
            }
        }


        /// <summary>
        /// Each entry becomes one square region of the large grid, and ValidateData rewrites the
        /// positions of the entries.
        /// </summary>
        [XmlArrayItem("SmallSurface")]
        public List<SmallSurfaceData> SurfaceList; //玉から色々生成したいので”小”盤面呼び出しである

        //IO用に作ったクラス。ユーザーが設定した小盤面にデータを送信するために作る
        //これは保存する必要はないわ、保存するなら別の形にできるように変換してね。って仕様

        private int _nWidth = -1; //-1:初期化されていない、-2:上手く行かなかった
        /// <summary>
        /// -1 means not yet computed; the nWidth and nHeight getters call ValidateData while the
        /// field still holds -1.
        /// </summary>
        private int _nHeight = -1;
        
        /// <summary>
        /// Stays null until ValidateData fills it, which is the condition the arrIsButtonExist
        /// getter checks.
        /// </summary>
        private bool[,] _arrIsButtonExist;


        public SurfaceSettingData() {
            SurfaceList = new List<SmallSurfaceData>();
        }

        //2つの盤面が同じかどうか
        public static bool IsSame(SurfaceSettingData SSDA, SurfaceSettingData SSDB)
        {
            // Two layouts are equal only when the side length, the number of small boards and each
            // small board in list order all match, so the same boards in a different order compare
            // unequal.
            if (SSDA.nSize != SSDB.nSize)
            {
                return false; //サイズ違う
            }
            if(SSDA.SurfaceList.Count != SSDB.SurfaceList.Count)
            {
                return false; //小盤面が違う
            }

            for (int i = 0; i < SSDA.SurfaceList.Count; i++)
            {
                //小盤面が違う
                if (!SmallSurfaceData.IsSame(SSDA.SurfaceList[i], SSDB.SurfaceList[i])){
                    return false;
                }
            }
            return true; //すべてのチェックを通過したので、同じ
        }

        //大盤面の幅
        [XmlIgnore]
        public int nWidth
        {
            get
            {
                if (_nWidth == -1)
                {
                    ValidateData();
                }
                return _nWidth;
            }
            private set
            {
                _nWidth = value;
            }
        }
        //後方互換性も考えて、データを変更できるようにした。
        //大盤面の高さ
        [XmlIgnore]
        public int nHeight
        {
            get
            {
                if (_nHeight == -1)
                {
                    ValidateData();
                }
                return _nHeight;
            }
            private set
            {
                _nHeight = value;
            }
        }
        
        //大盤面にボタンが存在するかどうか
        [XmlIgnore]
        public bool[,] arrIsButtonExist
        {
            get
            {
                if (_arrIsButtonExist == null)
                {
                    ValidateData();
                }
                return _arrIsButtonExist;
            }
            private set
            {
                _arrIsButtonExist = value;
            }
        }

        //すべてのデータがそろったタイミングで実施してね。
        public void ValidateData()
        {
            // Zero in nMinX and nMinY means no value yet, so the first small board sets the
            // minimum; with 1-based positions the maxima can start at zero.
            int nMinX = 0;
            int nMinY = 0;

            int nMaxX = 0;
            int nMaxY = 0;

            foreach (SmallSurfaceData SSD in SurfaceList)
            {

                //小盤面の左端の座標取得
                if (nMinX == 0)
                {
                    nMinX = SSD.nUserPositionX;
                }
                else if (SSD.nUserPositionX < nMinX)
                {
                    nMinX = SSD.nUserPositionX;
                }

                //小盤面の右端の座標取得
                if (nMaxX < SSD.nUserPositionX)
                {
                    nMaxX = SSD.nUserPositionX;
                }

                //小盤面の下端の座標取得
                if (nMinY == 0)
                {
                    nMinY = SSD.nUserPositionY;
                }
                else if (SSD.nUserPositionY < nMinY)
                {
                    nMinY = SSD.nUserPositionY;
                }

                //小盤面の上端の座標取得
                if (nMaxY < SSD.nUserPositionY)
                {
                    nMaxY = SSD.nUserPositionY;
                }
            }

            //大きいサーフェスの幅・高さを計算
            nWidth = nMaxX - nMinX + nSize;
            // The large grid spans from the lowest to the highest position plus one board width,
            // so nSize 9 with boards at X 3 and 9 gives 9 - 3 + 9 = 15 columns; an empty list
            // gives an nSize×nSize grid with no buttons.
            nHeight = nMaxY - nMinY + nSize;


            //大盤面の大きさをnWidth*nHeightにする
            arrIsButtonExist = new bool[nWidth, nHeight];
            for (int i = 0; i < nWidth; i++)
            {
                for (int j = 0; j < nHeight; j++)
                {
                    _arrIsButtonExist[i, j] = false;
                }
            }

            //大盤面にある小盤面から、大盤面の座標までの足し算を行う。
            foreach (SmallSurfaceData SSD in SurfaceList)
            {
                // Positions are shifted so the smallest becomes 1, turning X 3 and 9 into 1 and 7.
                // This rewrites the stored data, so a second call finds the minimum already at 1
                // and leaves the positions as they are.
                SSD.nUserPositionX = SSD.nUserPositionX - nMinX + 1;
                SSD.nUserPositionY = SSD.nUserPositionY - nMinY + 1;


                // Marks the nSize×nSize cells that the board covers, starting at its 0-based
                // position; boards may overlap, so boards at 1 and 7 cover columns 0–8 and 6–14.
                for (int i = SSD.nUserPositionX - 1; i < SSD.nUserPositionX - 1 + nSize; i++)
                {
                    for (int j = SSD.nUserPositionY - 1; j < SSD.nUserPositionY - 1 + nSize; j++)
                    {
                        _arrIsButtonExist[i, j] = true;
                    }
                }
            }
        }
    }

    //小盤面の情報を取得。XMLのデータ取得を円滑化するためだけに作られています。nSystemはSurface関数から取ってきただけやねん。
    public class SmallSurfaceData
    {
        //2つの小盤面が同じかどうか
        public static bool IsSame(SmallSurfaceData SSDA, SmallSurfaceData SSDB)
        {
            // Position, diagonal flag, size and type are compared before the group map, so the
            // cells are read only when both sizes match.
            if (SSDA.nUserPositionX != SSDB.nUserPositionX)
            {
                return false;
            }
            if (SSDA.nUserPositionY != SSDB.nUserPositionY)
            {
                return false;
            }
            if (SSDA.bCross != SSDB.bCross)
            {
                return false;
            }
            if (SSDA.nSize != SSDB.nSize)
            {
                return false;
            }
            if (SSDA.SurfaceType != SSDB.SurfaceType)
            {
                return false;
            }
            for (int i = 0; i < SSDA.nSize; i++)
            {
                for (int j = 0; j < SSDB.nSize; j++)
                {
                    if (SSDA.arrGroupSetting[i, j] != SSDB.arrGroupSetting[i, j])
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Not saved as an attribute; it is set by the sized or copying constructor, or worked out
        /// from the number of values when sGroupSetting is read.
        /// </summary>
        [XmlIgnore]
        public int nSize { get; private set; } //ボタンの縦横の数。

        /// <summary>
        /// User coordinates start at 1; nSystemPositionX and nSystemPositionY give the matching
        /// 0-based index into the large grid.
        /// </summary>
        [XmlAttribute("X")]
        public int nUserPositionX { get; set; } //盤面左下から1スタート
        [XmlAttribute("Y")]
        public int nUserPositionY { get; set; }

        [XmlIgnore]
        public int nSystemPositionX
        {
            get
            {
                return nUserPositionX - 1;
            }
        }
        [XmlIgnore]
        public int nSystemPositionY
        {
            get
            {
                return nUserPositionY - 1;
            }
        }

        /// <summary>
        /// Saved as IsCrossRuleExist; the sized constructor leaves it false.
        /// </summary>
        [XmlAttribute("IsCrossRuleExist")]
        public bool bCross { get; set; }

        /// <summary>
        /// Group number of each cell, indexed [x, y]; it is saved through sGroupSetting rather than
        /// directly.
        /// </summary>
        [XmlIgnore]
        public int[,] arrGroupSetting { get; set; }

        [XmlIgnore]
        SurfaceTypeEnum _SurfaceType;
        [XmlIgnore]
        public SurfaceTypeEnum SurfaceType
        {
            get
            {
                // The type is computed once and cached, so later changes to arrGroupSetting do not
                // change it. Sizes 4, 9, 16 and 25 give Default only when every cell equals the
                // initial grouping for that size, and any other size gives Zigzag.
                if (_SurfaceType == SurfaceTypeEnum.NotDefined)
                {
                    if (nSize == 4 || nSize == 9 || nSize == 16 || nSize == 25)
                    {
                        int[,] arrDefaultList = SurfaceSettingExtension.GetInitialGroupSetting(nSize);
                        for (int i = 0; i < nSize; i++)
                        {
                            for (int j = 0; j < nSize; j++)
                            {
                                if (arrGroupSetting[i, j] != arrDefaultList[i, j])
                                {
                                    _SurfaceType = SurfaceTypeEnum.Zigzag;
                                    // This break only leaves the y loop; the check below ends the
                                    // x loop as well.
                                    break;
                                }
                            }
                            if (_SurfaceType != SurfaceTypeEnum.NotDefined)
                            {
                                break;
                            }
                        }
                        if (_SurfaceType == SurfaceTypeEnum.NotDefined)
                        {
                            _SurfaceType = SurfaceTypeEnum.Default;
                        }
                    }
                    else
                    {
                        _SurfaceType = SurfaceTypeEnum.Zigzag;
                    }
                }
                return _SurfaceType;
            }
        }


        [XmlElement("GroupSetting")]
        public string sGroupSetting //XMLの保存用。cciや大盤面ではそのまま使わずにarrList経由で使うのでご注意
        {
            get
            {
                return CSVProcessor.CreateCSVData(arrGroupSetting);
            }
            set
            {
                int[] arrAllData = CSVProcessor.CreateIntArray(value);

                //大盤面的なサイズが指定されていないのに演算すると死ぬので、死なないように対策を施し、盤面も表示できるようにする
                if (nSize == 0)
                {
                    // With no size known, the side length comes from the value count.
                    // CreateCSVData ends every value with a comma, so 81 cells read back as 82
                    // values: the square root rounds down to 9 and the remainder of 1 is within 2,
                    // so the size is 9. 85 values leave a remainder of 4 and give size 10.
                    int nTemp = (int)Math.Sqrt(arrAllData.Length);
                    if (arrAllData.Length - nTemp * nTemp <= 2)
                    {
                        //2以内の誤差だったのでこれでよし
                        nSize = nTemp;
                    }
                    else
                    {
                        nSize = nTemp + 1;
                    }
                }

                // ConvertArray pads missing cells with 0 and ignores extra values.
                arrGroupSetting = CSVProcessor.ConvertArray(arrAllData, nSize);
            }
        }

        //nSize事前に設定不要
        public SmallSurfaceData() { }


        //複製する場合は、これを使う
        public SmallSurfaceData(SmallSurfaceData SSDPre)
        {
            this.nUserPositionX = SSDPre.nUserPositionX;
            this.nUserPositionY = SSDPre.nUserPositionY;
            this.bCross = SSDPre.bCross;
            // The group map is cloned so the copy can be edited on its own; the cached type is not
            // copied and is worked out again on first read.
            this.arrGroupSetting = (int[,])SSDPre.arrGroupSetting.Clone();
            this.nSize = SSDPre.nSize;
        }

        //現在のデータを表示
        public override string ToString()
        {
            if (SurfaceType == SurfaceTypeEnum.Default)
            {
                return "(" + nUserPositionX + "," + nUserPositionY + ")の通常型盤面";
            }
            else if(SurfaceType == SurfaceTypeEnum.Zigzag)
            {
                return "(" + nUserPositionX + "," + nUserPositionY + ")のジグザグ型盤面";
            }
            return base.ToString();
        }

        //自動でグループ設定を作成するコンストラクタ
        //性能上の問題で、現在はnSize = {4,9,16,25} の４つのみ対応か。
        public SmallSurfaceData(int nSize)
        {
            this.nSize = nSize;
            nUserPositionX = 1;
            nUserPositionY = 1;
            bCross = false; //デフォルトで対角線禁止
            this.arrGroupSetting = SurfaceSettingExtension.GetInitialGroupSetting(nSize);
        }
    }

    //CSV形式を読み込む。csv使うと楽だけど、単にMicrosoft.Officeの参照が増えるのが嫌。
    //よってXML形式で保存する。
    public static class CSVProcessor
    {
        public static string CreateCSVData(int[,] arrData)
        {
            System.Text.StringBuilder SB = new System.Text.StringBuilder();
            // Rows (the second index) are written in order, each listing x from 0 upward, so cell
            // [x, y] becomes value y*width + x, the order that ConvertArray and
            // XMLSaveClass.GetQuestion read back. Every value is followed by a comma, including
            // the last one in a row.
            for (int i = 0; i < arrData.GetLength(1); i++)
            {
                SB.Append("\r\n        ");
                for (int j = 0; j < arrData.GetLength(0); j++)
                {
                    SB.Append(arrData[j, i] + ",");
                }
            }
            SB.Append("\r\n      ");

            return SB.ToString();
        }

        //1次元になっちゃうけど、いいや
        public static int[] CreateIntArray(string sCSVData)
        {
            // All spacing, including full-width spaces, is removed so that the rows join into one
            // comma-separated list.
            sCSVData = sCSVData.Replace("\r", "");
            sCSVData = sCSVData.Replace("\n", "");
            sCSVData = sCSVData.Replace("\t", "");
            sCSVData = sCSVData.Replace(" ", "");
            sCSVData = sCSVData.Replace("　", ""); //全角スペースすら送信するから、すべて削除しちゃおうね。

            List<int> arrList = new List<int>();
            // Any token that does not parse becomes 0, including the empty one after the final
            // comma, so the result can be one longer than the cell count.
            foreach (string sTemp in sCSVData.Split(','))
            {
                int n;
                try
                {
                    n = int.Parse(sTemp);
                    arrList.Add(n);
                }
                catch
                {
                    arrList.Add(0); //失敗した時は盤面が狂うので適当な数値を入力
                }
            }

            return arrList.ToArray();
        }

        public static int[,] CreateIntArray(string sCSVData, int nSize)
        {
            int[] arrTemp = CreateIntArray(sCSVData);
            return ConvertArray(arrTemp, nSize);
        }

        public static int[,] ConvertArray(int[] arrData, int nSize)
        {
            int[,] arrList = new int[nSize, nSize];
            for (int i = 0; i < nSize * nSize; i++)
            {
                // Index i fills [i % nSize, i / nSize], so with nSize 9, i 10 goes to [1, 1];
                // indexes past the end of the data become 0.
                if (i > arrData.Length - 1)
                {
                    arrList[i % nSize, i / nSize] = 0;
                }
                else
                {
                    arrList[i % nSize, i / nSize] = arrData[i];
                }
            }
            return arrList;
        }
    }
}
