/*
 * Its only member, Start, takes no arguments and returns nothing.
 */
namespace Obtato.Elvevio.Data.ServiceAgent
{
    /// <summary>
    /// 不具合報告プログラムの起動を請け負うサービス
    /// </summary>
    public interface ISupportHelperService
    {
        void Start();
    }
}
