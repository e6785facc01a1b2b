using System;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 帳票履歴 (a saved copy of a form)
    /// </summary>
    [Serializable]
    public class FormHistory
    {
        /// <summary> ID </summary>
        public Guid ID { get; set; }
        /// <summary> 帳票 </summary>
        public FormBase Form { get; set; }
    }
}
