using System;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 送り状設定 (the settings XML kept as text)
    /// </summary>
    [Serializable]
    public class CourierFormSetting
    {
        /// <summary> 設定データ </summary>
        public string Data { get; set; }
    }
}
