/*
 * Forwards performance timing and memory logging by reflection to an optional logging assembly.
 * The static constructor looks for that DLL beside this assembly and caches its logger type. Each
 * public method then passes its name to the static method of the same name on that type. If the
 * DLL is absent or loading fails, the cached type stays null and every call does nothing.
 */
using System;
using System.IO;
using System.Reflection;

namespace Obtato.Elvevio.Presentation
{
    /// <summary>
    /// 動作検証用に処理時間とメモリのログをとる処理
    /// Obtato.CommonApp.Log.dllアセンブリのPerformanceLoggerクラスを呼び出す。
    /// </summary>
    public static class PerformanceLogger
    {
        /// <summary>Obtato.CommonApp.Log.dll内のPerformanceLogger</summary>
        private static Type _t;

        /// <summary>
        /// 静的コンストラクタ
        /// Obtato.CommonApp.Log.dllアセンブリの読み込みを試みる。
        /// </summary>
        static PerformanceLogger()
        {
            try
            {
                var basedir = Path.GetDirectoryName(typeof(PerformanceLogger).Assembly.Location);

                // The file check skips loading when the DLL is not deployed, and the empty catch
                // leaves _t null on any failure, so the type initializer itself does not throw.
                if (File.Exists(Path.Combine(basedir, "Obtato.CommonApp.Log.dll")))
                {
                    _t = Assembly
                        .Load(new AssemblyName("Obtato.CommonApp.Log").Name)
                        .GetType("Obtato.CommonApp.Log.PerformanceLogger");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Obtato.CommonApp.Log.dll内のPerformanceLoggerメソッドを実行する。
        /// </summary>
        /// <param name="methodName">メソッド名</param>
        /// <param name="arg">メソッドの引数</param>
        private static void InvokeMethod(string methodName, string arg)
        {
            if (_t == null)
            {
                return;
            }

            // Looks up a public static method that takes one string; if the type lacks it,
            // GetMethod returns null and this line throws, and exceptions from the target come
            // back wrapped in TargetInvocationException.
            _t.GetMethod(methodName, new[] { typeof(string) }).Invoke(null, new object[] { arg });
        }

        /// <summary>
        /// 処理時間を計測を"開始"行を追加する。
        /// </summary>
        /// <param name="name">ログの先頭に表示させる名前</param>
        public static void StartTime(string name)
        {
            InvokeMethod("StartTime", name);
        }

        /// <summary>
        /// 処理時間を計測を"終了"行を追加する。
        /// </summary>
        /// <param name="name">ログの先頭に表示させる名前</param>
        public static void EndTime(string name)
        {
            InvokeMethod("EndTime", name);
        }

        /// <summary>
        /// メモリ計測開始
        /// </summary>
        /// <param name="name">ログの先頭に表示させる名前</param>
        public static void StartMemory(string name)
        {
            InvokeMethod("StartMemory", name);
        }

        /// <summary>
        /// メモリ計測終了
        /// </summary>
        /// <param name="name">ログの先頭に表示させる名前</param>
        public static void EndMemory(string name)
        {
            InvokeMethod("EndMemory", name);
        }
    }
}
