/*
 * Extension helpers over sequences: a set-like comparison, overlap tests, comma-separated display
 * text and enumeration of fixed-size combinations. TypeMatch builds on Match, which lists
 * ascending index combinations, and Match sizes its loop with MatchSub, the binomial coefficient.
 * Every comparison goes through Contains, so element equality is the type's default equality.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NumberPlaceMakerForm.Tools
{
    public static class ListExtension
    {
        /// <summary>
        /// ２つのListが一致しているかどうかをチェックする
        /// </summary>
        /// <typeparam name="Type"></typeparam>
        /// <param name="ListA"></param>
        /// <param name="ListB"></param>
        /// <returns></returns>
        public static bool IsListSame<Type>
        (
            this IEnumerable<Type> ListA,
            IEnumerable<Type> ListB
        )
        {
            //要素数が異なっていたら、不一致
            if (ListA.Count() != ListB.Count())
            {
                return false;
            }

            //ListBの要素がListAに含まれているかチェック
            foreach (Type b in ListB)
            {
                if (!ListA.Contains(b))
                {
                    return false;
                }
            }
            //Aに含まれる要素がBに含まれているかチェック
            foreach (Type a in ListA)
            {
                if (!ListB.Contains(a))
                {
                    return false;
                }
            }

            //含まれないものが無かったら、一致
            return true;
        }

        /// <summary>
        /// ２つのListに共通部分が存在する場合にtrueを戻す
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ListA"></param>
        /// <param name="ListB"></param>
        /// <returns></returns>
        public static bool IsListOverlap<T>
        (
            this IEnumerable<T> ListA,
            IEnumerable<T> ListB
        )
        {
            foreach (T a in ListA)
            {
                // Returns on the first shared element; an empty ListA gives false.
                if (ListB.Contains(a))
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// ２つのListに共通部分のリストを返す
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ListA"></param>
        /// <param name="ListB"></param>
        /// <returns></returns>
        public static HashSet<T> GetListOverlap<T>
        (
            this IEnumerable<T> ListA,
            IEnumerable<T> ListB
        )
        {
            // The HashSet drops repeats, so [1,1,2] against [1,3] gives {1}.
            var result = new HashSet<T>();

            foreach (T a in ListA)
            {
                if (ListB.Contains(a))
                {
                    result.Add(a);
                }
            }
            return result;
        }

        /// <summary>
        /// ListのToStringはデバッグ用なので、デバッグ用でない表示用の実装
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ObjectList"></param>
        /// <returns></returns>
        public static string ListToString<T>(this IEnumerable<T> ObjectList)
        {
            var result = new StringBuilder();
            // Puts a comma between elements and none at the end, so [1,2,3] gives "1,2,3" and an
            // empty sequence gives an empty string.
            for (int i = 0; i < ObjectList.Count(); i++)
            {
                result.Append(ObjectList.ElementAt(i).ToString());
                if (i != ObjectList.Count() - 1)
                {
                    result.Append(",");
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// ObjectList中からnCount個タイプのリストを作る
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ObjectList"></param>
        /// <param name="nCount"></param>
        /// <returns></returns>
        public static List<T[]> TypeMatch<T>(this IEnumerable<T> ObjectList, int nCount)
        {
            // Asking for more elements than exist gives an empty list, so Match never sees b
            // greater than a here.
            if (nCount > ObjectList.Count())
            {
                return new List<T[]>();
            }

            List<T[]> result = new List<T[]>();

            foreach (int[] a in Match(ObjectList.Count(), nCount))
            {
                T[] match = new T[nCount];
                for (int i = 0;i < nCount; i++)
                {
                    // Each index array from Match is ascending, so [A,B,C] with nCount 2 gives
                    // [A,B], [A,C], [B,C].
                    match[i] = ObjectList.ElementAt(a[i]);
                }
                result.Add(match);
            }

            return result;
        }



        /// <summary>
        /// Info= aCb を求める
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        //aCb を総当たりで循環的に求めるサブルーチン。
        public static List<int[]> Match(int a, int b)
        {
            List<int[]> List = new List<int[]>();

            if (b > a)
            {
                return null;
            }

            int i, j,k, m, c, p, q ,r ;

            int[] x;
            int y;

            c = 0;
            p = 0;
            //場合の数d
            i = MatchSub(a, b);
            //任意配列(配列の数b)
            int[] n;
            // n holds the first index in n[0] and the gap to each following index in the later
            // slots, each gap at least 1, so the sum of n is the last index.
            n = new int[b];
            //任意配列の任意のｘ個の和
            y = 0;

            n[0] = 0;
            for (q = 1; q <= b - 1; q++)
            {
                n[q] = 1;
            }

            while (p != i)
            {
                y = 0;
                for (r = 0; r <= b - 1; r++)
                {
                    y = y + n[r];
                }
                // When the sum passes a-1, the last index is out of range. The scan finds the slot
                // before the one where the running sum first exceeds a-1, raises that gap by one
                // and resets every later gap to 1, like a carry.
                if (y > a - 1)
                {
                    j = 0;
                    k = 0;
                    while (k <= a - 1)
                    {
                        k = k + n[j];
                        j = j + 1;
                    }
                    c = j - 2; n[c] = n[c] + 1;
                    for (int s = c + 1; s <= b - 1; s++)
                    {
                        n[s] = 1;
                    }
                }
                else
                {
                    //ここから解析結果を展開してリストに入れる
                    x = new int[b];
                    // Otherwise prefix sums turn the gaps into absolute indices. For a=3, b=2, n
                    // goes [0,1] then [0,2] (emitted), then [0,3] overflows and carries to [1,1],
                    // which gives [1,2], the third and last of 3C2 = 3.
                    x[0] = n[0];

                    m = 1;
                    while (m <= b - 1)
                    {
                        x[m] = x[m - 1] + n[m];
                        m = m + 1;
                    }
                    List.Add(x);                    
                    p = p + 1;
                    n[b - 1] = n[b - 1] + 1;
                }
            }
            return List;
        }

        //場合の数を求めるサブルーチン。
        private static int MatchSub(int a, int b)
        {
            if (b == 0)
            {
                return 1;
            }

            int i;
            //階乗がintに収まらない要素数でも求められるよう、decimalで計算する
            decimal A, B, C;

            // Computes a!/(b!(a-b)!) from three separate factorials; for a=4, b=2 that is 24/(2*2)
            // = 6. decimal holds factorials up to 27!, so an a above 27 overflows.
            A = 1;
            B = 1;
            C = 1;
            i = 1;

            while (i <= a)
            {
                A = A * i;
                i = i + 1;
            }
            i = 1;
            while (i <= b)
            {
                B = B * i;
                i = i + 1;
            }
            i = 1;
            while (i <= a - b)
            {
                C = C * i;
                i = i + 1;
            }
            return (int)(A / (B * C));
        }
    }
}
