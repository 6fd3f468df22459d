/*
 * Supplies board-layout defaults: a group id for every cell of a board of a given size, a default
 * 9x9 setting with one small surface, and the set of groups shared by a collection of buttons.
 * Square sizes get regular boxes computed from the box side, sizes 5 to 8 get fixed irregular
 * tables, and any other size gets null.
 */
using NumberPlaceMakerForm.Surface;
using NumberPlaceMakerForm.SurfaceSetting;
using System.Collections.Generic;
using System.Linq;

namespace NumberPlaceMakerForm.Tools
{
    static public class SurfaceSettingExtension
    {
        /// <summary>
        /// nSize用の初期グループ設定を返す
        /// 16x16の場合は独自設定
        /// </summary>
        /// <param name="nSize"></param>
        /// <returns></returns>
        static public int[,] GetInitialGroupSetting(int nSize)
        {
            switch (nSize)
            {
                case 4:
                case 9:
                case 16:
                case 25:
                    {
                        var result = new int[nSize, nSize];
                        // nOneSide is the square root of nSize; the default branch cannot be
                        // reached because the outer case labels admit only these four sizes.
                        int nOneSide = 0;
                        switch (nSize)
                        {
                            case 4:
                                nOneSide = 2;
                                break;
                            case 9:
                                nOneSide = 3;
                                break;
                            case 16:
                                nOneSide = 4;
                                break;
                            case 25:
                                nOneSide = 5;
                                break;
                            default:
                                break;
                        }
                        for (int i = 0; i < nOneSide; i++)
                        {
                            for (int y = 0; y < nOneSide; y++)
                            {
                                for (int x = 0; x < nOneSide; x++)
                                {
                                    for (int yy = 0; yy < nOneSide; yy++)
                                    {
                                        // i and x give the block and the offset along the first
                                        // index, and y and yy give them along the second. The
                                        // group id is nOneSide*y + i, so ids run 0 to nSize-1. For
                                        // nSize 9, result[4,7] has i=1, x=1, y=2, yy=1 and gets
                                        // group 7.
                                        result[nOneSide *  i + x, nOneSide * y + yy] = nOneSide * y + i;
                                    }
                                }
                            }
                        }
                        return result;
                    }
            }

            //独自設定
            switch (nSize)
            {
                case 5:
                    // Irregular layouts are written with the first index as the outer braces, and
                    // each table uses ids 0 to nSize-1, as the square sizes do.
                    return new int[5, 5]
                    {
                        { 0, 0, 0, 1, 1 },
                        { 0, 0, 2, 1, 1 },
                        { 3, 2, 2, 2, 1 },
                        { 3, 3, 2, 4, 4 },
                        { 3, 3, 4, 4, 4 },
                    };
                case 6:
                    return new int[6, 6]
                    {
                        { 0, 0, 0, 1, 1, 1 },
                        { 0, 0, 2, 2, 1, 1 },
                        { 0, 2, 2, 2, 3, 1 },
                        { 4, 2, 3, 3, 3, 5 },
                        { 4, 4, 3, 3, 5, 5 },
                        { 4, 4, 4, 5, 5, 5 },
                    };
                case 7:
                    return new int[7, 7]
                    {
                        { 0, 0, 0, 1, 1, 1, 1 },
                        { 0, 0, 2, 2, 2, 1, 1 },
                        { 0, 2, 2, 3, 3, 4, 1 },
                        { 0, 2, 3, 3, 3, 4, 5 },
                        { 6, 2, 3, 3, 4, 4, 5 },
                        { 6, 6, 4, 4, 4, 5, 5 },
                        { 6, 6, 6, 6, 5, 5, 5 },
                    };
                case 8:
                    return new int[8, 8]
                    {
                        { 0, 0, 0, 0, 1, 1, 1, 1 },
                        { 0, 0, 2, 2, 3, 3, 1, 1 },
                        { 0, 2, 2, 2, 3, 3, 3, 1 },
                        { 0, 2, 2, 2, 3, 3, 3, 1 },
                        { 4, 5, 5, 5, 6, 6, 6, 7 },
                        { 4, 5, 5, 5, 6, 6, 6, 7 },
                        { 4, 4, 5, 5, 6, 6, 7, 7 },
                        { 4, 4, 4, 4, 7, 7, 7, 7 },
                    };
                default:
                    // Sizes with no layout here, such as 10, give null, so callers must check the
                    // result.
                    return null;
            }
        }

        /// <summary>
        /// 初期表示などで表示するデフォルトのSurfaceSettingDataを戻す
        /// </summary>
        /// <returns></returns>
        static public SurfaceSettingData GetDefaultSurfaceSettingData()
        {
            const int nDefaultSize = 9;
            // The collection initializer calls Add on the SurfaceList that the new object already
            // holds, so SurfaceSettingData must create that list itself.
            return new SurfaceSettingData()
            {
                nSize = nDefaultSize,
                SurfaceList = {
                    new SmallSurfaceData(nDefaultSize)
                }
            };
        }

        /// <summary>
        /// ButtonList中のすべてのButtonExに共通するGroupを戻す
        /// </summary>
        /// <returns></returns>
        static public HashSet<Group> GetOverlapGroupList(this IEnumerable<ButtonEx> ButtonList)
        {
            var OverlapGroupList = new HashSet<Group>();
            // An empty button list gives an empty set rather than null.
            if (ButtonList.Count() == 0)
            {
                return OverlapGroupList;
            }

            // Starts from the first button's groups and narrows the set with each later button;
            // groups {g1,g2,g3} and {g2,g3,g4} give {g2,g3}. The count check below only skips a
            // loop that would run zero times anyway.
            foreach (Group group in ButtonList.ElementAt(0).GetAllGoupList())
            {
                OverlapGroupList.Add(group);
            }

            if (ButtonList.Count() >= 2)
            {
                for (int i = 1; i < ButtonList.Count(); i++)
                {
                    OverlapGroupList.IntersectWith(ButtonList.ElementAt(i).GetAllGoupList());
                }
            }

            return OverlapGroupList;
        }
    }
}
