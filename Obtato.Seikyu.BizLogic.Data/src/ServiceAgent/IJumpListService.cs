using System.Collections.Generic;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// 「ジャンプリスト」を操作する
    /// </summary>
    public interface IJumpListService
    {
        /// <summary>
        /// ジャンプリストに該当したファイルを削除し、登録する
        /// </summary>
        /// <param name="categoryName">向けて削除したいリースト</param>
        /// <param name="parameter">登録ジャンプリスト</param>
        void RefreshJumpList(string categoryName, System.Collections.Generic.List<JumpListParameter> parameter);

        /// <summary>
        /// ジャンプリストが登録したオブジェクトDictonaryで削除する
        /// </summary>
        void InitializeJumpList();
    }
}
