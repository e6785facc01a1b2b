/*
 * Scores how often and how recently items were used and, for rated items, turns those scores into
 * ratings from 1 to 5. GetFrecencyScore multiplies the use count by the average recency weight of
 * the use dates, and both Set methods write that score into each item. SetFrecencyWithRating keeps
 * user-set ratings, gives unused items rating 1, splits the list size into per-rating quotas, and
 * fills the highest ratings first with the highest-scoring used items, using SummaryArray for the
 * cumulative totals it compares.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obtato.Seikyu.Model.Logic
{
    /// <summary>
    /// 利用頻度管理クラス
    /// </summary>
    public static class FrecencyManager
    {
        /// <summary>
        /// 利用頻度が付与されたコレクションの利用頻度スコアをセットします
        /// </summary>
        public static void SetFrecency<T>(ICollection<T> list)
                where T : IFrecency
        {
            // Every item is rescored. An item whose UsedDates is empty scores 0.
            foreach (IFrecency frecency in list)
            {
                // スコアをセットする
                frecency.FrecencyScore = GetFrecencyScore(frecency);
            }
        }

        /// <summary>
        /// 利用頻度が付与されたコレクションの利用頻度スコアを
        /// 評価に絡めてセットします
        /// </summary>
        public static void SetFrecencyWithRating<T>(ICollection<T> list)
                where T : IFrecencyWithRating
        {
            // 評価ごとの定義数カウント配列
            int[] ratCounts = new int[5] { 0, 0, 0, 0, 0 };
            // 評価按分数カウント配列
            int[] devCounts = new int[5] { 0, 0, 0, 0, 0 };
            // 利用頻度リスト
            // 評価設定済みの定義はカウントに含めるので
            // 一旦、利用頻度リストで管理し、利用頻度の高い項目に対して
            // 評価用値をセットすることとする
            List<IFrecencyWithRating> freqList = new List<IFrecencyWithRating>();
            foreach (IFrecencyWithRating frecency in list)
            {
                // スコアをセットする
                if (frecency.UsedCount == 0)
                {
                    // Unused items get 0 without their dates being examined.
                    frecency.FrecencyScore = 0;
                }
                else
                {
                    frecency.FrecencyScore = GetFrecencyScore(frecency);                    
                }
                // Rating must be 1 to 5 here or the index is out of range; a user-defined rating
                // also counts toward the cumulative quota of every lower rating.
                if (frecency.UserDefined)
                {
                    // ユーザ定義済みの場合はデフォルトの評価で配れる最大数を
                    // カウントしておいて、残りの按分配布に用いる
                    ratCounts[frecency.Rating - 1]++;
                }
                else
                {
                    // 未使用のものは評価１、使用済みのものは按分対象とします
                    if (frecency.UsedCount == 0)
                    {
                        // Items rated 1 here are not added to ratCounts.
                        frecency.Rating = 1;
                    }
                    else
                    {
                        freqList.Add(frecency);
                    }
                }
            }
            // 按分数をカウントしていきます
            // 評価5はかならず最大数の按分数を配分
            for (int devCount = devCounts.Length; devCount > 0 ; devCount--)
            {
                // 配分数＝項目数÷５
                devCounts[devCount - 1] = list.Count / 5;
                // 割り切れなかった場合は順に１ずつ配置する
                if (list.Count % 5 != 0)
                {
                    // The remainder goes to the top ratings: for 7 items, 7 / 5 = 1 and 7 % 5 = 2,
                    // so 5 - 2 = 3 < devCount holds for ratings 4 and 5, giving quotas 1, 1, 1, 2,
                    // 2 for ratings 1 to 5.
                    if ((5 - list.Count % 5) < devCount)
                    {
                        devCounts[devCount - 1]++;
                    }
                }
            }

            // ここから按分作業
            // まずは利用頻度の高いリストを作成
            freqList.Sort((x, y) => y.FrecencyScore - x.FrecencyScore);

            // 評価用の値をセットすることとする
            for (int index = 0; index < freqList.Count; index++)
            {
                // 基準
                // ・ユーザ定義済みの評価で1～5間に配置可能な数
                // ・上位から順に未定義の評価項目を配置
                // ・下の行から倍数チェック
                // （ひとつの評価に対して配置できる最大数一杯になったら一つ上の評価に渡す）
                // 評価５から１（ゼロは無いので）に対して
                for (int countEst = 5; countEst >= 1; countEst--)
                {
                    // 強制配置（一番上の評価か上位評価の積み上げ数が下の評価の配置予定数を超えていない場合）
                    if (countEst == 1)
                    {                        
                        // Rating 1 has no quota check, so any item not placed higher ends up here.
                        freqList[index].Rating = countEst;
                        ratCounts[countEst - 1]++;
                        break;
                    }
                    else if (SummaryArray(ratCounts, countEst) < SummaryArray(devCounts, countEst))
                    {
                        // A rating is taken while items already placed at it or above are fewer
                        // than the quotas for it and above; with quotas 1, 1, 1, 2, 2 the first
                        // two items get 5, and the third finds 2 at or above 5, so it gets 4
                        // because 2 < 4.
                        freqList[index].Rating = countEst;
                        ratCounts[countEst - 1]++;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// With UsedCount 4 and dates 5, 20, 60 and 200 days ago, the weights are 100, 70, 50 and
        /// 10, the average is 57.5 and the score is (int)(4 × 57.5) = 230; the average divides by
        /// the number of dates while the multiplier is UsedCount, so the two counts may differ.
        /// </summary>
        public static int GetFrecencyScore(IFrecency frecency)
        {
            // With no use dates the average below would be 0/0, so the score is 0.
            if (frecency.UsedDates.Count == 0)
            {
                return 0;
            }

            // ここで指定された使用基準日別スコアは検討済みの数字を参考にしています
            double useSum = 0; // 使用日合算値
            foreach (DateTime useDate in frecency.UsedDates)
            {
                // Bounds are inclusive and measured from today's midnight, so any use on the day
                // 13 days back still adds 100.
                if (useDate >= DateTime.Today.AddDays(-13))
                {
                    // 使用日が直近２週間なら重み３
                    useSum = useSum + 100;
                }
                else if (useDate >= DateTime.Today.AddDays(-30))
                {
                    // 使用日が直近１ヶ月なら重み２
                    useSum = useSum + 70;
                }
                else if (useDate >= DateTime.Today.AddDays(-89))
                {
                    // 使用日が直近一四半期なら重み１．５
                    useSum = useSum + 50;
                }
                else if (useDate >= DateTime.Today.AddDays(-179))
                {
                    // 使用日が直近半年ならば重み１
                    useSum = useSum + 30;
                }
                else
                {
                    useSum = useSum + 10;
                }
            }
            return (int)(frecency.UsedCount * (useSum / frecency.UsedDates.Count));
        }

        /// <summary>
        /// 配列のある部分の合計を返す（配置済みカウントの合計・配置予定数の合計を出すために利用）
        /// </summary>
        private static int SummaryArray(int[] array, int count)
        {
            int retInt = 0;
            // Sums array[count - 1] through the last element, i.e. the entries for ratings count
            // to 5; SummaryArray([1,1,1,2,2], 4) is 4.
            for (int index = array.Length; index >= count;  index--)
            {
                retInt = retInt + array[index - 1];
            }
            return retInt;
        }
    }
}
