/*
 * Maps a launcher product to its FAQ tab URL. Convert splits the product code into a function
 * group (the code divided by 1000) and an edition (its last digit), then dispatches by group to
 * one helper per product family. Codes whose group is not 1 to 5 get the general FAQ URL. Each
 * helper chooses by product generation, and the accounting and sales-management helpers first
 * separate edition 0 from every other edition, with the accounting one also taking the isAE flag.
 */
using Obtato.MessageCenter.Client.Model.Launcher;
using Obtato.MessageCenter.Client.Model;
using System.Windows.Interop;
using Obtato.CommonApp.CCProxy.Communication;

namespace Obtato.MessageCenter.Client
{
    /// <summary>
    /// Stateless: every method is static and works only from its arguments.
    /// </summary>
    internal static class FaqUrlConverter
    {
        /// <summary>
        /// FAQタブのURLを返却する
        ///  ※2023年新製品名における機能ごとのFaQのURLを設定する処理
        /// </summary>
        /// <param name="product"></param>
        /// <param name="isAE"></param>
        /// <returns></returns>

        public static string Convert(LauncherInfo product, bool isAE)
               {
                // Integer division truncates, e.g. code 1235 gives function 1; a code of 10000 or
                // more gives 10 or above and falls to default, and a null product throws here.
                int function = product.Code/1000;
                // The last decimal digit, e.g. 1235 gives 5; only the accounting and
                // sales-management branches use it.
                int edition = product.Code%10;
                // switch文

                switch(function)
                {
                    case 1: //会計
                        // isAE is passed only on this branch; the other families ignore both the
                        // flag and, apart from sales management, the edition.
                        return KaikeiFAQUrlString(product, isAE, edition);

                    case 2: //給与
                      return  KyuyoFAQUrlString(product);

                    case 3: //販売管理
                        return HanbaiFAQUrlString(product, edition);

                    case 4://顧客
                        return KokyakuFAQUrlString(product); 


                    case 5://請求
                        return SeikyuURLString(product);

                    default:
                        // Reached for any group outside 1 to 5, including 0 for codes below 1000.
                        return "https://www.support.example/faq/";
                }
        }

        /// <summary>
        ///  【請求】FaQのURLを返却
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        private static string SeikyuURLString(LauncherInfo product)
        {
            // Only the generation is consulted here; Obtato16 and every other generation take
            // separate arms.
            switch (product.Generation)
            {
                case ObtatoGeneration.Obtato16://１６
                    return "https://www.support.example/faq/"; 

                default:
                    return "https://www.support.example/faq/";
            }

        }
        /// <summary>
        ///  【顧客】FaQのURLを返却する
        /// </summary>
        /// <param name="product"></param>
        /// <returns>FaQのURL</returns>
        private static string KokyakuFAQUrlString(LauncherInfo product)
        {
            switch (product.Generation)
            {
                case ObtatoGeneration.Obtato16://１６
                    return "https://www.support.example/faq/";

                default:
                    return "https://www.support.example/faq/";
            }
        }

        /// <summary>
        ///  【販売管理版】FaQのURLを返却する
        /// </summary>
        /// <param name="product">販売管理版の製品情報</param>
        /// <returns>FAQタブのURL</returns>
        private static string HanbaiFAQUrlString(LauncherInfo product,int g)
        {
            // g is the edition digit from Convert: 0 takes the first arm, any other digit the
            // second.
            switch (g)
            {
                case 0://販売管理
                    switch (product.Generation)
                    {
                        case ObtatoGeneration.Obtato16://１６
                            return "https://www.support.example/faq/";
                        default:
                            return "https://www.support.example/faq/";
                    }


                default:
                    switch (product.Generation)
                    {
                        case ObtatoGeneration.Obtato16://１６
                            return "https://www.support.example/faq/";
                        default:
                            return "https://www.support.example/faq/";
                    }
            }
        }

        /// <summary>
        /// 【給与】FaQのURLを返却する
        /// </summary>
        /// <param name="product"></param>
        /// <returns>FaQのURL</returns>
        private static string KyuyoFAQUrlString(LauncherInfo product)
        {
            switch (product.Generation)
            {
                case ObtatoGeneration.Obtato16://１６
                    return "https://www.support.example/faq/";
                default:
                    return "https://www.support.example/faq/";
            }
        }

        /// <summary>
        /// 【会計版】FaQのURLを返却する
        /// </summary>
        /// <param name="product"></param>
        /// <param name="isAE"></param>
        /// <param name="g"></param>
        /// <returns>FaQのURL</returns>
        private static string KaikeiFAQUrlString(LauncherInfo product, bool isAE, int g)
        {
            // Edition 0 chooses by generation alone, so code 1230 with isAE true still returns
            // from this first switch and never reads the flag.
            switch (g)
            {
                case 0:
                    switch (product.Generation)
                    {
                        case ObtatoGeneration.Obtato16:
                            return "https://www.support.example/faq/";
                        default:
                            return "https://www.support.example/faq/";
                    }



                default:
                    switch (product.Generation)
                    {
                        case ObtatoGeneration.Obtato16:
                            // isAE is examined only for Obtato16 with a non-zero edition digit.
                            if (isAE == false)
                            {
                                return "https://www.support.example/faq/";
                            }
                            else
                            {
                                return "https://www.support.example/faq/";
                            }

                        // Obtato17 is matched only in this branch; elsewhere it falls to default.
                        case ObtatoGeneration.Obtato17:
                            return "https://www.support.example/faq/";
                        default:
                            return "https://www.support.example/faq/";
                    }
            }
        }        
 
    }
}
