using System;
using Obtato.CommonApp.CCProxy.Communication.Communicate;
using Obtato.MessageCenter.Client.Properties;

namespace Obtato.MessageCenter.Client.WebService
{
    /// <summary>
    /// Opens a page for the signed-in user.
    /// </summary>
    internal class ShowWebWithAuth
    {
        /// <summary>
        /// Opens url in the default browser; throws when nobody is signed in.
        /// </summary>
        /// <param name="ownerHandle">owner window</param>
        /// <param name="url">page</param>
        /// <param name="forceLogin">ask for a new sign-in first (the host's sign-in, not available here)</param>
        public void Execute(IntPtr ownerHandle, string url, bool forceLogin)
        {
            if (forceLogin || !AppModel.Singleton.IsLoggedIn)
            {
                throw new InvalidOperationException("サインインしていません。");
            }
            ShowWebUtility.ShowWeb(url, 61405, 2001, Resources.L61405_2001);
        }
    }
}
