/*
 * Writes default registry values for grid display state, the exchange path and general window
 * geometry, but only when the root key does not exist yet. Initalize returns true only when every
 * InitializeRegistry call completed; it returns false both when the root key is already present
 * and when a call throws, logging the exception in the latter case.
 */
using System;
using Unity;
using Obtato.Elvevio.Data.ServiceAgent;
using Obtato.Elvevio.Presentation.Properties;
using Obtato.Seikyu.BizLogic.DI;
using Slf;

namespace Obtato.Elvevio.Presentation.Utility
{
    /// <summary>
    /// 印刷メニューUI表示に使用するレジストリ情報のデフォルトの初期化を行います。
    /// レジストリルートキーが未作成の場合は、レジストリキー「かんたん入力/自動印刷」を作成して必要な値を入力します。
    /// </summary>
    public static class RegistryInitializeUtility
    {
        /// <summary>
        /// 印刷メニューUI表示に使用するレジストリ情報のデフォルトの初期化を行います。
        /// </summary>
        /// <returns>成否</returns>
        public static bool Initalize()
        {
            var container = UnitySingleton.Container;

            // An existing root key skips every InitializeRegistry call and yields false, the same
            // result the caller gets for a failure.
            if (container.Resolve<IRegistoryService>().IsRootKeyFound())
                return false;

            // A throw stops the remaining calls, so keys written before the failing one stay
            // written and later ones are left uninitialized.
            try
            {
                // State keys are written before window keys, so a failure here leaves all window
                // keys untouched.
                InitalizeState(container);
                InitializeWindow(container);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so callers only see false.
                container.Resolve<ILogger>().Error(ex, Resources.Log_AppInitError);
                return false;
            }

            return true;
        }

        #region プライベート

        /// <summary>
        /// グリッド表示・スナップ状態と帳票保存パスのレジストリキーが見つからない場合は値を初期化します。
        /// </summary>
        /// <param name="container">DIコンテナ</param>
        private static void InitalizeState(IUnityContainer container)
        {
            // Each helper resolves its own service from the container it is given.
            var registoryService = container.Resolve<IRegistoryService>();
            
            // Each key is initialized by its own call, independently of the others.
            registoryService.InitializeRegistry(RegistoryKey.StateShowGridLine);
            
            registoryService.InitializeRegistry(RegistoryKey.StateSnapGridLine);

            registoryService.InitializeRegistry(RegistoryKey.ExchangePath);
        }


        /// <summary>
        /// ウィンドウ表示位置・サイズに使用するレジストリキーが見つからない場合は値を初期化します。
        /// </summary>
        /// <param name="container">DIコンテナ</param>
        private static void InitializeWindow(IUnityContainer container)
        {
            var registoryService = container.Resolve<IRegistoryService>();
            
            // Position, size and window state are handled as five separate keys in this order.
            registoryService.InitializeRegistry(RegistoryKey.WindowGeneralWindowPosX);

            registoryService.InitializeRegistry(RegistoryKey.WindowGeneralWindowPosY);

            registoryService.InitializeRegistry(RegistoryKey.WindowGeneralWindowHeight);

            registoryService.InitializeRegistry(RegistoryKey.WindowGeneralWindowWidth);
            
            registoryService.InitializeRegistry(RegistoryKey.WindowGeneralWindowState);
        }

        #endregion
    }
}
