/*
 * Rebuilds the application's taskbar jump list through the Windows API Code Pack. RefreshJumpList
 * replaces the list with one custom category holding the given links, and InitializeJumpList
 * commits a list with no custom categories. Both return at once when IsUsableJumpList reports an
 * OS version below 6.1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.WindowsAPICodePack.Taskbar;
using System.Diagnostics.CodeAnalysis;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// UnitTest対象外
    /// </summary>
    /// <remarks>
    /// WindowsAPICodePackを利用しているクラスのため
    /// </remarks>
    [Obtato.Common.Core.CoverageExclusive("OS機能のラッパークラスのため")]
    public class JumpListService : IJumpListService
    {
        /// <summary>
        /// ジャンプリストの更新
        /// </summary>
        /// <param name="categoryName">カテゴリー名</param>
        /// <param name="parameter">パラメータ</param>
        public void RefreshJumpList(string categoryName, List<JumpListParameter> parameter)
        {
            // Only UnauthorizedAccessException is swallowed below. Any other error propagates to
            // the caller, such as a null parameter list reaching Select.
            if (!IsUsableJumpList())
            {
                return;
            }
            //  管理者権限エラーが加味しここでTry Catch入れる
            try
            {
                // ジャンプリスト作成
                var jumpList = JumpList.CreateJumpList();
                // KnownCategoryを表示しない
                jumpList.KnownCategoryToDisplay = JumpListKnownCategoryType.Neither;
                // 一旦リフレッシュしてコレクションをリセットしておく
                jumpList.Refresh();
                //カテゴリー(常駐項目)の作成
                var category = new JumpListCustomCategory(categoryName);
                // ジャンプリストにカテゴリー追加
                jumpList.AddCustomCategories(category);
                // パラメータからジャンプリンク作成
                var jumpListLink = parameter.Select(x => new JumpListLink(x.AppPath, x.Title) { Arguments = x.Arguments }).ToArray();
                // カテゴリにジャンプリンク追加
                category.AddJumpListItems(jumpListLink);
                // ジャンプリストのリフレッシュ
                jumpList.Refresh();
            }
            catch (UnauthorizedAccessException)
            {
                // 権限エラーはリストに追加しない
            }
        }

        /// <summary>
        /// ジャンプリストの初期化
        /// </summary>
        public void InitializeJumpList()
        {
            if (!IsUsableJumpList())
            {
                return;
            }
            // ジャンプリストを削除する
            var jumpList = JumpList.CreateJumpList();
            // KnownCategoryを表示しない
            jumpList.KnownCategoryToDisplay = JumpListKnownCategoryType.Neither;
            // Refreshing with nothing added commits an empty list with known categories hidden,
            // which clears links left by an earlier RefreshJumpList.
            jumpList.Refresh();
        }

        /// <summary>
        /// JumpList機能が使用できるかどうか
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// <para>WindowsAPICodePackがXPをサポートしないためXPで実行すると例外が発生する事がある</para>
        /// <para>一方Windows7では正常に起動するので、OSのバージョンを判定する仕組みを入れた</para>
        /// </remarks>
        private static bool IsUsableJumpList()
        {
            // Major 5 or lower fails here and 6.0 fails the next check, while 6.1, 6.2 and 10.0
            // pass. The minor version is examined only when the major version is exactly 6.
            if (System.Environment.OSVersion.Version.Major < 6)
            {
                return false;
            }
            if (System.Environment.OSVersion.Version.Major == 6 && System.Environment.OSVersion.Version.Minor < 1)
            {
                return false;
            }
            return true;
        }
    }
}
