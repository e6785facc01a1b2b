/*
 * Maps an integer product ID to a title and a priority by testing an ordered table of predicates
 * and taking the first match. Positive IDs are grouped by their thousands digit, and two groups
 * are split further by whether the last digit is zero. Negative IDs match exact values. An ID that
 * matches nothing gets a shared fallback with an empty title and priority 9999, which sorts after
 * every listed entry.
 */
using System;
using System.Linq;

namespace Obtato.MessageCenter.Client
{
    internal class ProductCode
    {
        /// <summary>
        /// Order matters because FromID takes the first match. Example: 1206/1000 is 1 and 1206%10
        /// is 6, so 1206 maps to the first entry, priority 22, while 1200 maps to the second,
        /// priority 23. C# division truncates, so -8180/1000 is -8, and negative IDs never fall
        /// into the positive groups.
        /// </summary>
        private static readonly ProductCode[] Collection = 
        {
            new ProductCode((i) => { return (i / 1000 == 1) && (i % 10 > 0);}){ Title = "弥生会計", Priority = 22},
            new ProductCode((i) => { return (i / 1000 == 1) && (i % 10 == 0);}){ Title = "やよいの青色申告", Priority = 23},
            new ProductCode((i) => { return (i / 1000 == 3) && (i % 10 > 0);}){ Title = "弥生給与", Priority = 24},
            new ProductCode((i) => { return (i / 1000 == 3) && (i % 10 == 0);}){ Title = "やよいの給与計算", Priority = 25},
            new ProductCode((i) => { return (i / 1000 == 2);}){ Title = "弥生販売", Priority = 26},
            new ProductCode((i) => { return (i / 1000 == 5);}){ Title = "やよいの見積・納品・請求書", Priority = 27},
            new ProductCode((i) => { return (i / 1000 == 4);}){ Title = "やよいの顧客管理", Priority = 28},
            new ProductCode((i) => { return i == -8180;}){ Title = "弥生のいつでも労務相談AI", Priority = 29},

            new ProductCode((i) => { return i == -8140;}){ Title = "ZEXT", Priority = 0},
            new ProductCode((i) => { return i == -8190;}){ Title = "弥生の記帳代行AI", Priority = 1},
            new ProductCode((i) => { return i == -8080;}){ Title = "弥生会計 Next", Priority = 2},
            new ProductCode((i) => { return i == -8090;}){ Title = "弥生請求 Next", Priority = 3},
            new ProductCode((i) => { return i == -8100;}){ Title = "弥生経費 Next", Priority = 4},
            new ProductCode((i) => { return i == -8170;}){ Title = "弥生経費 Next エキスパート", Priority = 5},
            new ProductCode((i) => { return i == -8110;}){ Title = "弥生証憑 Next", Priority = 6},
            new ProductCode((i) => { return i == -8030;}){ Title = "やよいの給与明細オンライン", Priority = 7},
            new ProductCode((i) => { return i == -8040;}){ Title = "やよいの給与明細 Next", Priority = 8},
            new ProductCode((i) => { return i == -8070;}){ Title = "弥生給与 Next", Priority = 9},
            new ProductCode((i) => { return i == -8120;}){ Title = "弥生勤怠 Next", Priority = 10},
            new ProductCode((i) => { return i == -8130;}){ Title = "弥生労務 Next", Priority = 11},
            new ProductCode((i) => { return i == -8000;}){ Title = "弥生会計オンライン", Priority = 12},
            new ProductCode((i) => { return i == -8010;}){ Title = "やよいの青色申告オンライン", Priority = 13},
            new ProductCode((i) => { return i == -8020;}){ Title = "やよいの白色申告オンライン", Priority = 14},
            new ProductCode((i) => { return i == -8060;}){ Title = "やよいの従業員オンライン", Priority = 15},
            new ProductCode((i) => { return i == -8050;}){ Title = "Misoca", Priority = 16},
            new ProductCode((i) => { return i == -8160;}){ Title = "バンキングサービス by renviro", Priority = 32},
            new ProductCode((i) => { return i == -8150;}){ Title = "ビジネスカード by renviro", Priority = 33},
        };

        /// <summary>
        /// The fallback is not part of Collection, so its null predicate is never invoked; its
        /// Value stays 0.
        /// </summary>
        private static readonly ProductCode Dummy = new ProductCode(null) { Title = string.Empty, Priority = 9999};

        private Func<int, bool> predicate;

        public static ProductCode FromID(int id)
        {
            ProductCode item = null;

            try
            {
                // Predicates are evaluated twice, once by Any and once by First, so they must not
                // have side effects.
                if (Collection.Any((c) => { return c.predicate(id); }))
                {
                    item = Collection.First((c) => { return c.predicate(id); });
                    // The returned object is the shared table entry itself, and its Value is
                    // overwritten on each lookup. A caller that keeps an earlier result will see
                    // the Value of the most recent ID that matched the same entry.
                    item.Value = id;
                    return item;
                }
            }
            catch
            {
            }

            // Reached when no predicate matched, or when a predicate threw inside the try.
            if (item == null)
            {
                item = Dummy;
            }

            return item;
        }

        private ProductCode(Func<int, bool> predicate)
        {
            this.predicate = predicate;
        }

        public int Value { get; private set; }
        public string Title { get; private set; }
        public int Priority { get; private set; }
    }
}
