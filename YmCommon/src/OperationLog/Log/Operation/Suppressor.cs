/*
 * Decides once per process, from the current user's registry, whether operation logging is turned
 * off. The lazily created Instance reads the Mode value under KEY_PATH in its constructor and
 * caches the answer in IsSuppress, which Logger checks before it creates its log4net logger.
 */
using System;
using Microsoft.Win32;
namespace Obtato.OperationLog.Log.Operation
{
    /// <summary>
    /// ロガーの抑制チェッククラス 
    /// </summary>
    internal sealed class Suppressor
    {
        private const string KEY_PATH = @"SOFTWARE\Obtato\OperationLog";
        private const string VALUE_NAME = "Mode";
        private const string VALUE_DATA = "No";

        //インスタンス
        private static Suppressor instance;
        public static Suppressor Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Suppressor();
                }
                return instance;
            }
        }

        //コンストラクタ
        private Suppressor()
        {
            Initialize();
        }

        //ログ出力を抑制するかどうか
        public Boolean IsSuppress { get; private set; }

        private void Initialize()
        {
            RegistryKey key = null;
            try
            {
                //レジストリから設定値を取得する
                key
                    = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KEY_PATH);
                // Only a string value equal to VALUE_DATA, compared case-sensitively, turns
                // suppression on. Any other text, a value that is not a string, or a missing value
                // leaves it off.
                string Opelog
                    = key.GetValue(VALUE_NAME) as string;

                //判定　抑制する設定かどうか
                if (VALUE_DATA == Opelog)
                {
                    IsSuppress = true;
                }
                else
                {
                    IsSuppress = false;
                }
            }
            catch
            {
                // When the key is absent, OpenSubKey returns null, so the GetValue call throws and
                // ends up here. Any registry failure therefore leaves logging enabled.
                IsSuppress = false;
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                    key = null;
                }
            }
        }
    }
}
