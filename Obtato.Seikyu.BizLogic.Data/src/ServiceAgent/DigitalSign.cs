using System;
using System.Runtime.InteropServices;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// デジタル署名に関するロジックを管理するクラスです。
    /// </summary>
    public static class DigitalSign
    {
        /// <summary>
        /// ファイルのデジタル署名の検証を行います。
        /// </summary>
        /// <param name="path">対象ファイルのパス</param>
        /// <returns>検証の結果</returns>
        public static bool Verify(string path)
        {
            // This GUID selects the generic Authenticode verification policy that WinVerifyTrust
            // runs on the file.
            Guid actionId = new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2);
            WinTrustFileInfo fileInfo = new WinTrustFileInfo
                                        {
                                            cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo)),
                                            pcwszFilePath = path,
                                            hFile = IntPtr.Zero,
                                            pgKnownSubject = IntPtr.Zero,
                                        };
            // The file info must sit in unmanaged memory because WinTrustData only holds a pointer
            // to it. The try/finally below frees it.
            IntPtr fileInfoRef = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(WinTrustFileInfo)));
            // fDeleteOld is false because the block is freshly allocated and holds no old
            // structure to release.
            Marshal.StructureToPtr(fileInfo, fileInfoRef, false);

            // A StateAction of Ignore means WinVerifyTrust keeps no state data, so no second Close
            // call is needed. No UI is shown, so the check can run without a window.
            WinTrustData data = new WinTrustData
                                {
                                    cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustData)),
                                    pPolicyCallbackData = IntPtr.Zero,
                                    pSIPClientData = IntPtr.Zero,
                                    dwUIChoice = WinTrustDataUIChoice.None,
                                    fdwRevocationChecks = WinTrustDataRevocationChecks.None,
                                    dwUnionChoice = WinTrustDataChoice.File,
                                    pFile = fileInfoRef,
                                    dwStateAction = WinTrustDataStateAction.Ignore,
                                    hWVTStateData = IntPtr.Zero,
                                    pwszURLReference = null,
                                    dwProvFlags = WinTrustDataProvFlags.RevocationCheckChainExcludeRoot,
                                    dwUIContext = WinTrustDataUIContext.Execute,
                                };
            // The free sits in finally so the unmanaged block is released even if the P/Invoke
            // throws.
            try
            {
                // A null hWnd is allowed because dwUIChoice None suppresses every dialog.
                WinVerifyTrustResult result = WinVerifyTrust(IntPtr.Zero, ref actionId, ref data);
                // Only an exact zero counts as valid. Every other code, listed in the enum or not,
                // returns false.
                return result == WinVerifyTrustResult.Success;
            }
            finally
            {
                Marshal.FreeCoTaskMem(fileInfoRef);
            }
        }

        /// <summary>
        /// The return type is a uint-backed enum, so HRESULT values above 0x7FFFFFFF map without
        /// sign problems.
        /// </summary>
        [DllImport("Wintrust.dll")]
        private static extern WinVerifyTrustResult WinVerifyTrust([In] IntPtr hWnd, ref Guid pgActionID, ref WinTrustData pWVTData);

        /// <summary>
        /// Field order and types must match the native WINTRUST_DATA layout. cbStruct tells the API
        /// which layout is used, so do not reorder or insert fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WinTrustData
        {
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public WinTrustDataUIChoice dwUIChoice;
            public WinTrustDataRevocationChecks fdwRevocationChecks;
            public WinTrustDataChoice dwUnionChoice;
            public IntPtr pFile;
            public WinTrustDataStateAction dwStateAction;
            public IntPtr hWVTStateData;
            [MarshalAs(UnmanagedType.LPWStr)] public string pwszURLReference;
            public WinTrustDataProvFlags dwProvFlags;
            public WinTrustDataUIContext dwUIContext;
        }
        // WinTrust Data structure for file info
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WinTrustFileInfo
        {
            /// <summary>
            /// cbStruct is set from Marshal.SizeOf so it always matches this managed layout.
            /// </summary>
            public uint cbStruct;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
        /// <summary>
        /// Parsed into a Guid on every call to Verify.
        /// </summary>
        private static readonly string WINTRUST_ACTION_GENERIC_VERIFY_V2 = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

        private enum WinVerifyTrustResult : uint
        {
            // Success
            Success = 0x00000000,

            // The cryptographic provider in the registry is unknown and unusable
            ProviderUnknown = 0x800b0001,

            // The action is unknown in the selected cryptographic provider
            ActionUnknown = 0x800b0002,

            // Currently not used
            SubjectFormUnknown = 0x800b0003,

            // Currently not used
            SubjectNotTrusted = 0x800b0004,

            // Invalid certificate, corrupted, unreadable, or invalid signature
            FileNotSigned = 0x800b0100,

            // Explicitly distrusted
            SubjectExplicitlyDistrusted = 0x800B0111,

            // The resource is corrupted
            SignatureOrFileCorrupt = 0x80096010,

            // The public key certificate expired
            SubjectCertExpired = 0x800B0101,

            // Revoked
            SubjectCertificateRevoked = 0x0800B010,
        }

        /// <summary>
        /// Only File is used here. It tells the API that pFile points to a WinTrustFileInfo.
        /// </summary>
        private enum WinTrustDataChoice : uint
        {
            File = 1,
            Catalog = 2,
            Blob = 3,
            Signer = 4,
            Certificate = 5
        }

        // Flags for opening and validating the file
        [Flags]
        private enum WinTrustDataProvFlags : uint
        {
            // Verifies the signatures by using the SAFER policy rules
            SaferFlag = 0x00000100,

            UseIe4TrustFlag = 0x00000001,

            NoIe4ChainFlag = 0x00000002,

            // Policy check of advanced certificate fields is not done
            NoPolicyUsageFlag = 0x00000004,

            // Revocation checking is not done
            RevocationCheckNone = 0x00000010,

            // Revocation checking is done on the end certificate only
            RevocationCheckEndCert = 0x00000020,

            // Revocation checking is done on the whole chain
            RevocationCheckChain = 0x00000040,

            // Revocation checking is done on the whole chain except the root certificate
            RevocationCheckChainExcludeRoot = 0x00000080,

            HashOnlyFlag = 0x00000200,

            UseDefaultOsverCheck = 0x00000400,

            LifetimeSigningFlag = 0x00000800,

            CacheOnlyUrlRetrieval = 0x00001000,

            // Prevents MD2 and MD4 as an active cryptographic hashing algorithms
            DisableMD2andMD4 = 0x00002000
        }

        // Describes the verification that should be done
        private enum WinTrustDataRevocationChecks : uint
        {
            // Don't do revocation checking - Default choice
            None,

            // If revocation check fails, treat the signature as invalid
            WholeChain,
        }

        // Describes the actions that WinVerifyTrust can take
        private enum WinTrustDataStateAction : uint
        {
            Ignore = 0x00000000,

            Verify = 0x00000001,

            // Used as the second action on the 2nd call to WinVerifyTrust to release the state data.
            Close = 0x00000002,

            AutoCache = 0x00000003,
            AutoCacheFlush = 0x00000004,
        }

        // Describes how the UI should be shown
        private enum WinTrustDataUIChoice : uint
        {
            // UI is shown
            All = 1,

            // No UI is shown
            None = 2,

            // Only show the UI if an untrusted certificate is found
            NoBad = 3,

            // Only show the UI if a trusted certificate is found
            NoGood = 4,
        }

        /// <summary>
        /// Execute is the value zero, which is also the default for an unset field.
        /// </summary>
        private enum WinTrustDataUIContext : uint
        {
            Execute = 0,
            Install = 1,
        }
    }
}
