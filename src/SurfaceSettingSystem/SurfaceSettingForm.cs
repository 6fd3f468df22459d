/*
 * Lets the user edit a puzzle board's layout, which is a grid size picked in the combo box plus a
 * list of small surfaces held in CurrentData.SurfaceList. The constructor copies the incoming list
 * and size into OldData. The button and list handlers then edit CurrentData directly and call
 * ReviseData to rebuild the list box from it. SmallSurfaceSettingForm dialogs opened here receive
 * this form, whose SwitchSmallSurfaceData replaces or removes an entry and sets bChanged.
 * OKButton_Click compares CurrentData with OldData to set bChanged, which the caller reads along
 * with CurrentData once the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NumberPlaceMakerForm.SurfaceSetting;

namespace NumberPlaceMakerForm.SurfaceSettingSystem
{
    public partial class SurfaceSettingForm : Form
    {
        /// <summary>
        /// Snapshot taken in the constructor; OKButton_Click compares against it and
        /// CancelButton_Click hands it back as CurrentData.
        /// </summary>
        SurfaceSettingData OldData;
        int nOldSize = 9;

        /// <summary>
        /// Written by OKButton_Click, SwitchSmallSurfaceData and CancelButton_Click, and read by
        /// the caller after the form closes.
        /// </summary>
        public bool bChanged
        {
            get; private set;
        }
        public SurfaceSettingData CurrentData
        {
            get; private set;
        }
        /// <summary>
        /// Makes SizeSelectionComboBox_SelectedIndexChanged ignore the event raised when the
        /// constructor selects the current size, so opening the form does not wipe the surface
        /// list.
        /// </summary>
        bool bEscapeClear = true;

        public SurfaceSettingForm( SurfaceSettingData CurrentData )
        {
            InitializeComponent();

            this.CurrentData = CurrentData;

            // OldData gets its own list holding the same entries, so later adds, removals and
            // replacements in CurrentData.SurfaceList leave the snapshot's membership as it was.
            OldData = new SurfaceSettingData();
            foreach (SmallSurfaceData SSD in this.CurrentData.SurfaceList)
            {
                OldData.SurfaceList.Add( SSD );
                SSList.Items.Add( SSD );
            }
            OldData.nSize = this.CurrentData.nSize;

            this.nOldSize = CurrentData.nSize;
            // Setting SelectedIndex raises SelectedIndexChanged, which bEscapeClear swallows once.
            // A size that is not in the combo box leaves nothing selected, and the nSize property
            // then returns 0.
            switch (this.CurrentData.nSize)
            {
                case 4:
                    SizeSelectionComboBox.SelectedIndex = 0;
                    break;
                case 5:
                    SizeSelectionComboBox.SelectedIndex = 1;
                    break;
                case 6:
                    SizeSelectionComboBox.SelectedIndex = 2;
                    break;
                case 7:
                    SizeSelectionComboBox.SelectedIndex = 3;
                    break;
                case 8:
                    SizeSelectionComboBox.SelectedIndex = 4;
                    break;
                case 9:
                    SizeSelectionComboBox.SelectedIndex = 5;
                    break;
                case 16:
                    SizeSelectionComboBox.SelectedIndex = 6;
                    break;
                case 25:
                    SizeSelectionComboBox.SelectedIndex = 7;
                    break;
            }
        }

        /// <summary>
        /// Replaces SSDPre with SSDPro at the same index, or removes SSDPre when SSDPro is null.
        /// Removal is refused, returning false, when only one surface is left, so this path never
        /// empties the list. When replacing, SSDPre must be in the list, because IndexOf returns -1
        /// otherwise and the indexer throws.
        /// </summary>
        public bool SwitchSmallSurfaceData( SmallSurfaceData SSDPre , SmallSurfaceData SSDPro)
        {
            if (SSDPro == null && CurrentData.SurfaceList.Count == 1)
                return false;

            if (SSDPro != null)
                CurrentData.SurfaceList[ CurrentData.SurfaceList.IndexOf(SSDPre) ] = SSDPro;
            else
                CurrentData.SurfaceList.Remove(SSDPre);
            bChanged = true;
            return true;
        }

        /// <summary>
        /// Reverses the constructor's mapping from combo box index to grid size. For example, index
        /// 6 gives 16, and no selection gives 0.
        /// </summary>
        public int nSize
        {
            get{
                switch (SizeSelectionComboBox.SelectedIndex)
                {
                    case 0:
                        return 4;
                    case 1:
                        return 5;
                    case 2:
                        return 6;
                    case 3:
                        return 7;
                    case 4:
                        return 8;
                    case 5:
                        return 9;
                    case 6:
                        return 16;
                    case 7:
                        return 25;
                }
                return 0;
            }
        }

        /// <summary>
        /// データを再解釈する
        /// </summary>
        private void ReviseData()
        {
            // Rebuilds the list box from scratch so it matches CurrentData.SurfaceList after any
            // edit, including edits made by another form.
            SSList.Items.Clear();
                
            foreach (SmallSurfaceData SSD in CurrentData.SurfaceList)
            {
                SSList.Items.Add(SSD);
            }
        }

        /// <summary>
        /// Also handles ShowPropertyButton clicks. Opens the selected surface in a modal
        /// SmallSurfaceSettingForm, passing this form and the current size. ReviseData runs only
        /// after the dialog closes, so changes made while it was open show up.
        /// </summary>
        private void SSList_DoubleClick(object sender, EventArgs e)
        {
            if (SSList.SelectedIndex != -1)
            {
                SmallSurfaceSettingForm new_SmallSurfaceSettingForm = new SmallSurfaceSettingForm(this,nSize, SSList.SelectedItem as SmallSurfaceData);
                new_SmallSurfaceSettingForm.ShowDialog();
                ReviseData();
            }
        }

        private void DeleteSurfaceButton_Click(object sender, EventArgs e)
        {
            if (SSList.SelectedIndex != -1)
            {
                // At least two surfaces are required, so deleting never leaves the list empty;
                // SwitchSmallSurfaceData keeps the same rule.
                if (SSList.Items.Count >= 2)
                {
                    CurrentData.SurfaceList.Remove(SSList.SelectedItem as SmallSurfaceData);
                    SSList.Items.Remove(SSList.SelectedItem);
                    ReviseData();
                }
            }
        }

        private void AddSurfaceButton_Click(object sender, EventArgs e)
        {
            // New surfaces are created at the size currently selected in the combo box.
            CurrentData.SurfaceList.Add( new SmallSurfaceData( nSize ));
            ReviseData();
        }


        private void OKButton_Click(object sender, EventArgs e)
        {
            // 変更の有無を判定
            bChanged = !SurfaceSettingData.IsSame(CurrentData, OldData);

            // ValidateData runs after the comparison, so any adjustment it makes does not by
            // itself set bChanged.
            CurrentData.ValidateData();

            Close();
        }

        /// <summary>
        /// Working copy filled by CreatSSDList. SurfaceSize is the bounding box of all surfaces in
        /// cells.
        /// </summary>
        List<SmallSurfaceData> SSDList = new List<SmallSurfaceData>();
        Size SurfaceSize = Size.Empty;

        /// <summary>
        /// Gathers the surfaces, finds the smallest and largest nUserPositionX and nUserPositionY,
        /// and sizes the board to cover them. For X positions 5, 2 and 8 with nSize 9, the width is
        /// 8 - 2 + 9 = 15. An empty list gives an nSize by nSize board.
        /// </summary>
        private void CreatSSDList()
        {
            SSDList.Clear();

            // X,Yの最小値(nSize単位)
            int nMinPositionX = 0, nMaxPositionX = 0, nMinPositionY = 0, nMaxPositionY = 0;

            // 盤面リストから取り出してSSDListに並べる
            for (int j = 0; j < CurrentData.SurfaceList.Count; j++)
            {
                SmallSurfaceData SSD = CurrentData.SurfaceList[j];
                // SSDList holds the same objects as CurrentData.SurfaceList, so the shift below
                // also moves the positions stored there.
                SSDList.Add( SSD );

                // X,Yの最小値を抽出（nSize単位なので問題ない）
                if (j == 0)
                {
                    nMinPositionX = SSD.nUserPositionX;
                    nMaxPositionX = SSD.nUserPositionX;
                    nMinPositionY = SSD.nUserPositionY;
                    nMaxPositionY = SSD.nUserPositionY;
                }
                else
                {
                    // else-if is enough here: the first surface seeds both min and max, so no
                    // value can be below the min and above the max at the same time.
                    if (nMinPositionX > SSD.nUserPositionX)
                        nMinPositionX = SSD.nUserPositionX;
                    else if (nMaxPositionX < SSD.nUserPositionX)
                        nMaxPositionX = SSD.nUserPositionX;

                    if (nMinPositionY > SSD.nUserPositionY)
                        nMinPositionY = SSD.nUserPositionY;
                    else if (nMaxPositionY < SSD.nUserPositionY)
                        nMaxPositionY = SSD.nUserPositionY;
                }

            }

            // 盤面のサイズ
            SurfaceSize = new Size(nMaxPositionX - nMinPositionX + nSize, nMaxPositionY - nMinPositionY + nSize);

            // 最小値を原点に合わせるようにSSDListの全盤面をスライド
            for (int k = 0; k < SSDList.Count; k++)
            {
                // After the shift the smallest X and Y are 0. In the example above, X positions 5,
                // 2 and 8 become 3, 0 and 6.
                SSDList[k].nUserPositionX -= nMinPositionX;
                SSDList[k].nUserPositionY -= nMinPositionY;
            }
        }

        private void PreviewButton_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void SurfaceSettingForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Every size change after the first throws away all surfaces and starts again with a
        /// single surface of the new size.
        /// </summary>
        private void SizeSelectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 1回目での変更は無効にする
            if (bEscapeClear)
            {
                bEscapeClear = false;
                return;
            }

            // データを完全に削除して初期化
            CurrentData.SurfaceList.Clear();

            // 新しいサイズを設定
            CurrentData.nSize = nSize;

            // 基本盤を設定
            // 盤面の大きさはサイズと等しくなるように
            CurrentData.SurfaceList.Add(new SmallSurfaceData(nSize));

            ReviseData();
        }

        /// <summary>
        /// サイズが決まったとき、対応する初期状態検定データを呼び出して返す
        /// </summary>
        /// <param name="nSize">サイズ</param>
        /// <returns></returns>
        public static int[,] GetInitialGroupSetting(int nSize)
        {
            //--------------------------------------------------
            // 整形
            //--------------------------------------------------

            if (nSize == 4 || nSize == 9 || nSize == 16 || nSize == 25)
            {
                // Square sizes get regular blocks nGroupSize cells wide, where nGroupSize squared
                // equals nSize.
                int[,] ReturnArray = new int[nSize, nSize];
                int nGroupSize = 0;

                switch (nSize)
                {
                    case 4:
                        nGroupSize = 2;
                        break;
                    case 9:
                        nGroupSize = 3;
                        break;
                    case 16:
                        nGroupSize = 4;
                        break;
                    case 25:
                        nGroupSize = 5;
                        break;
                }

                for (int i = 0; i < nGroupSize; i++)
                {
                    for (int j = 0; j < nGroupSize; j++)
                    {
                        for (int k = 0; k < nGroupSize; k++)
                        {
                            for (int s = 0; s < nGroupSize; s++)
                            {
                                // The cell at row nGroupSize*i+k and column nGroupSize*j+s lies in
                                // block row i and block column j, and gets id nGroupSize*j+i, so
                                // ids count down each block column first. For nSize 9, row 4
                                // column 7 is in block row 1 and block column 2, so it gets 3*2+1
                                // = 7.
                                ReturnArray[nGroupSize * i + k, nGroupSize * j + s] = nGroupSize * j + i;
                            }
                        }
                    }
                }
                return ReturnArray;
            }

            //--------------------------------------------------
            // 整形以外のサイズ
            //--------------------------------------------------


            switch (nSize)
            {
                // Sizes 5 to 8 have no whole square root, so hand-laid irregular region maps
                // numbered from 0 are returned; each literal's comment draws the same map.
                case 5:
                    /* 5x5
                     * 00011
                     * 00211
                     * 32221
                     * 33244
                     * 33444
                     */
                    return new int[,]{
                        {0,0,0,1,1},
                        {0,0,2,1,1},
                        {3,2,2,2,1},
                        {3,3,2,4,4},
                        {3,3,4,4,4},
                    };
                 case 6:
                    /* 6x6
                     * 000111
                     * 002211
                     * 022231
                     * 423355
                     * 443355
                     * 444555
                     */
                    return new int[,]{
                        {0,0,0,1,1,1},
                        {0,0,2,2,1,1},
                        {0,2,2,2,3,1},
                        {4,2,3,3,3,5},
                        {4,4,3,3,5,5},
                        {4,4,4,5,5,5},
                    };
                  case 7:
                    /* 7x7
                     * 0001111
                     * 0022211
                     * 0223341
                     * 0233345
                     * 6233445
                     * 6644555
                     * 6666555
                     */
                    return new int[,]{
                        {0,0,0,1,1,1,1},
                        {0,0,2,2,2,1,1},
                        {0,2,2,3,3,4,1},
                        {0,2,3,3,3,4,5},
                        {6,2,3,3,4,4,5},
                        {6,6,4,4,4,5,5},
                        {6,6,6,6,5,5,5},
                    };
                   case 8:
                    /* 8x8
                     * 00001111
                     * 00223311
                     * 02222331
                     * 02222331
                     * 45555667
                     * 45555667
                     * 44556677
                     * 44447777
                     */                    
                    return new int[,]{
                        {0,0,0,0,1,1,1,1},
                        {0,0,2,2,3,3,1,1},
                        {0,2,2,2,3,3,3,1},
                        {0,2,2,2,3,3,3,1},
                        {4,5,5,5,6,6,6,7},
                        {4,5,5,5,6,6,6,7},
                        {4,4,5,5,6,6,7,7},
                        {4,4,4,4,7,7,7,7},
                    };
                    // Any other size has no default map, and the caller gets null.
                    default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the constructor's snapshot as CurrentData and reports no change to the caller.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            CurrentData = OldData;
            bChanged = false;
            Close();
        }
    }
}
