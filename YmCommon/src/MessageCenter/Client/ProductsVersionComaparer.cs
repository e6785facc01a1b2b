/*
 * Orders product IDs by the row of the Versions table in which they appear, so an ID from a later
 * row compares greater. Any ID that ProductCode does not recognize is first turned into -1, which
 * is in no row. An ID found in no row gets index -1 and sorts before every listed ID. Two IDs in
 * the same row, or two unlisted IDs, compare equal.
 */
using System.Collections.Generic;
using System.Linq;

namespace Obtato.MessageCenter.Client
{
    class ProductsVersionComaparer : IComparer<int>
    {
        /// <summary>
        /// 次期バージョンを指し示す 行の配列。
        /// </summary>
        private static readonly int[][] Versions = new int[][]
        {
            new int[] { 5140, 1200,1201,1202,1203,1206,2171,2172,2173,2174,2175,3170,3172,4081 },
            new int[] { 5150, 1210,1211,1212,1213,1216,2181,2182,2183,2184,2185,3180,3182,4091 },
            new int[] { 5160, 1220,1221,1222,1223,1226,2191,2192,2193,2194,2195,3190,3192,4101 },
            new int[] { 5170, 1230,1231,1232,1233,1236,2201,2202,2203,2204,2205,3200,3202,4111 },
            new int[] { 5180, 1240,1241,1242,1243,1246,2211,2212,2213,2214,2215,3210,3212,4121 },
            new int[] { 5190, 1250,1251,1252,1253,1256,2221,2222,2223,2224,2225,3220,3222,4131 },
            new int[] { 5200, 1260,1261,1262,1263,1266,2231,2232,2233,2234,2235,3230,3232,4141 },
            new int[] { 5210, 1270,1271,1272,1273,1276,2241,2242,2243,2244,2245,3240,3242,4151 },
            new int[] { 5220, 1280,1281,1282,1283,1286,2251,2252,2253,2254,2255,3250,3252,4161 },
            new int[] { 5230, 1290,1291,1292,1293,1296,2261,2262,2263,2264,2265,3260,3262,4171 },
            new int[] { 5240, 1300,1301,1302,1303,1306,2271,2272,2273,2274,2275,3270,3272,4181 },
            new int[] { 5250, 1310,1311,1312,1313,1316,2281,2282,2283,2284,2285,3280,3282,4191 },
            new int[] { 5260, 1320,1321,1322,1323,1326,2291,2292,2293,2294,2295,3290,3292 },
            new int[] { 5270, 1330,1331,1332,1333,1336,2301,2302,2303,2304,2305,3300,3302 },
        };

        /// <summary>
        /// 引かれた製品IDが属する バージョン。を求めます。
        /// </summary>
        /// <remarks>
        /// 製品として識別できない場合は -1 を返します。
        /// </remarks>
        /// <param name="productId">バージョンを求める為の製品ID。</param>
        /// <returns>バージョンを返します。</returns>
        private static int GetProductsVersion(int productId)
        {
            ProductCode product = ProductCode.FromID(productId);
            // Only the fallback entry has an empty title, so a recognized ID comes back unchanged,
            // and for example 9999 becomes -1.
            return !string.IsNullOrEmpty(product.Title) ? product.Value : -1;
        }

        /// <summary>
        /// 製品IDのバージョンに下において、“次期”バージョンを指している行インデックス
        /// </summary>
        /// <remarks>
        /// Versions 行列を線形走査します。
        /// </remarks>
        /// <param name="productId">製品ID</param>
        /// <returns>バージョンの行インデックスを返します。</returns>
        private static int GetVersionIndex(int productId)
        {
            // Linear scan that returns the first row containing the ID; example: 1211 appears only
            // in row 1, so it gets index 1.
            for (int i = 0; i < Versions.Length; i++)
            {
                if (Versions[i].Contains(productId) == true)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 自身とを比較して、旧、新を判断します。
        /// </summary>
        /// <param name="x">比較する製品ID』x</param>
        /// <param name="y">比較する製品ID』y</param>
        /// <returns></returns>
        public int Compare(int x, int y)
        {
            // Example: Compare(1206, 2181) gives nx=0 and ny=1, so it returns -1; Compare(1206,
            // 9999) gives nx=0 and ny=-1, so it returns 1.
            int nx = GetVersionIndex(GetProductsVersion(x));
            int ny = GetVersionIndex(GetProductsVersion(y));

            if (nx > ny)
            {
                return 1;
            }
            else if (nx < ny)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }
}
