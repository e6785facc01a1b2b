/*
 * Contract for the data password. It checks whether a password is needed and whether a given one
 * succeeds, each for the current data directory or a named one. It switches to a new password
 * while raising progress and end events, and its cancel flag can only be written.
 */
using Slf;
using System;
using Obtato.Elvevio.Domain.Model;
using Unity;
using Obtato.Elvevio.Data.ServiceAgent;
using Obtato.Elvevio.Data.ServiceAgent.Internal;

namespace Obtato.Elvevio.Data.DataManagement
{
    public interface IEncryptionManager
    {
        string Password { get; }

        bool IsNecessaryPassword();
        bool IsNecessaryPassword(string targetDataDirectory);

        bool IsSuccessful(string password);
        bool IsSuccessful(string password, string targetDataDirectory);

        void SwitchPassword(string password);

        /// <summary> 暗号化/複合化が始まるイベント </summary>
        event EventHandler<EncryptionPasswordSwitchProgressChangeEventArgs> PasswordSwitchProgressChange;

        /// <summary> 暗号化/複合化が終了したときのイベント </summary>
        event EventHandler PasswordSwitchEnd;

        /// <summary> 実行の中止 </summary>
        bool IsCanceled { set; }
    }
}
