using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// メニューのジャンプリスト作成用サービス
    /// </summary>
    public partial interface IJumpListService
    {
        /// <summary>
        /// ジャンプリストの更新
        /// </summary>
        /// <param name="categoryName">カテゴリー名</param>
        /// <param name="parameter">パラメータ</param>
        void RefreshJumpList(string categoryName, List<JumpListParameter> parameter);

        /// <summary>
        /// ジャンプリストの初期化
        /// </summary>
        void InitializeJumpList();
    }

    /// <summary>
    /// JumpListを作成するためのパラメータ
    /// </summary>
    [Obtato.Common.Core.CoverageExclusive("OS機能のラッパークラスのため")]
    public class JumpListParameter
    {
        /// <summary>
        /// アプリケーションパス
        /// </summary>
        public string AppPath { get; set; }

        /// <summary>
        /// 表示部分
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// アプリケーションパスへのパラメータ
        /// </summary>
        public string Arguments { get; set; }
    }
}
