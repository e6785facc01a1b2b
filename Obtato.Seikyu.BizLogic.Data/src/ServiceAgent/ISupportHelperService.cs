namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// テクニカルコールセンターの起動を行うサービスのインターフェース
    /// </summary>
    public interface ISupportHelperService
    {
        /// <summary>
        /// テクニカルコールセンターを起動する。
        /// </summary>
        void Start();
    }
}
