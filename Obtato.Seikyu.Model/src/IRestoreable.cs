namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 既定値に戻すことを表すインターフェイス。
    /// </summary>
    public interface IRestoreable
    {
        /// <summary>
        /// 既定値に戻す。
        /// </summary>
        void RestoreDefault();
    }
}
