namespace Obtato.Seikyu.BizLogic.Data
{
    public class GyoshuSettingResult
    {
        /// <summary>
        /// 業種変更が行われたかのフラグ
        /// </summary>
        public bool IsGyoshuChanged { get; set; }

        /// <summary>
        /// 業種設定 - 大分類
        /// </summary>
        public string GyoshuDaiBunrui { get; set; }

        /// <summary>
        /// 業種設定 - 中分類
        /// </summary>
        public string GyoshuChuBunrui { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GyoshuSettingResult()
        {
            // Defaults mean no change and empty codes, never null, so callers can compare the
            // strings without null checks.
            IsGyoshuChanged = false;
            GyoshuDaiBunrui = string.Empty;
            GyoshuChuBunrui = string.Empty;
        }
    }
}
