/*
 * Reads the login state kept in a named memory-mapped block, choosing the Win32 or the managed
 * implementation by platform. GetAccessTokenFromMMF gives null when the block does not exist and
 * the token when the stored status is Loggedin. Any other status gives an empty string.
 */
using System;
using Obtato.Invoice.Proxy.DataDef.Classes;
using Obtato.Invoice.Proxy.Properties;

namespace Obtato.Invoice.Proxy.MMF
{
    internal class MMFDataGetter
    {
        /// <summary>
        /// MMFのアクセストークンを取得する
        /// </summary>
        /// <returns>アクセストークン、なければnull</returns>
        public static string GetAccessTokenFromMMF()
        {
            using (var mmf = CreateManager(Resources.MMFName))
            {
                string accessToken = null;
                // IsExist opens and closes its own handle, so Open must still be called before
                // Read.
                if (!mmf.IsExist())
                {
                    return null;
                }

                mmf.Open();
                var info = mmf.Read<UniIDAuthInfo>();

                if (info.Status == StatusType.Loggedin)
                {
                    accessToken = info.AccessToken;
                }
                else
                {
                    accessToken = string.Empty; 
                }

                return accessToken;
            }
        }

        /// <summary>
        /// Win32 file mapping on Windows; elsewhere (Mono) the same named block through MemoryMappedFile.
        /// </summary>
        private static IMMFManager CreateManager(string mmfName)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                return new MMFManager(mmfName);
            }

            return new MemoryMappedFileManager(mmfName);
        }

    }
}
