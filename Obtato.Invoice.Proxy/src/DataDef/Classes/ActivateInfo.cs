namespace Obtato.Invoice.Proxy.DataDef.Classes
{
    using Obtato.Invoice.Proxy.DataDef.Enums;

    /// <summary>
    /// アクティベート情報
    /// </summary>
    internal class ActivateInfo
    {
        /// <summary>
        /// 顧客番号が未登録の際に返されるダミーの文字列
        /// </summary>
        private const string NotRegisteredCustomerNumber = "-1";

        /// <summary>
        /// 顧客番号
        /// </summary>
        public string CustomerNumber { get; set; }

        /// <summary>
        /// アクティベートステータス
        /// </summary>
        public CustomActivateStatus Status { get; set; }

        /// <summary>
        /// 突合情報の登録済みかを表す
        /// </summary>
        public bool IsUserRegistered
        {
            get
            {
                // 未登録状態の場合、顧客番号にダミー文字列が返されるため、
                // null or ダミー文字列の場合は、顧客番号が未登録状態だと判断
                return this.CustomerNumber != null && this.CustomerNumber != NotRegisteredCustomerNumber;
            }
        }

        /// <summary>
        /// アクティベート済みかをフラグ
        /// </summary>
        public bool IsActivated
        {
            get
            {
                // Only the Activated status counts; every other status value is treated as not
                // activated.
                return this.Status == CustomActivateStatus.Activated;
            }
        }
    }
}
