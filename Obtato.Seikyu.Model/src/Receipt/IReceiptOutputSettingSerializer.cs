/*
 * Contract for saving a ReceiptSetting to a file, loading one back with an error value in err1,
 * and comparing two settings.
 */
namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 領収書出力設定ファイルのシリアライザ
    /// </summary>
    public interface IReceiptOutputSettingSerializer
    {
        void Serialize(ReceiptSetting receiptsetting, string filePath);

        ReceiptSetting Deserialize(out int err1, string filePath);

        bool IsChanged(ReceiptSetting save, ReceiptSetting current);
    }
}
