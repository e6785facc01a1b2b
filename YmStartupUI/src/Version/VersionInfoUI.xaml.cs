using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

using Obtato.YmUtil.Toolkit;
using Obtato.YmUtil.AppInfo;

using YCom = Obtato.YmCommon;
using YBiz = Obtato.YmCommon.BizLogic;
using YUI = Obtato.YmCommon.Controls;

namespace Obtato.YmActivate.Version
{
    /// <summary>
    /// VersionInfoUI.xaml の相互作用ロジック
    /// </summary>
    public partial class VersionInfoUI : Window
    {
        /// <summary>
        /// Filled by the parsing constructor before SetVersionInfoAndCopylight reads it; with the
        /// parameterless constructor it stays null.
        /// </summary>
        private ProductVersionInfo[] versions;

        // 通常
        public VersionInfoUI()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 画面の作成。
        /// </summary>
        /// <param name="productInfo">対象 ProductInfo</param>
        /// <param name="args">情報リスト文字列</param>
        public VersionInfoUI(YBiz.ProductApp.ProductInfo productInfo, string args) : this()
        {
            this.Background = SystemColors.ControlBrush;

            // 情報リストからバージョンを取得する
            versions = ProductVersionInfo.GetProductVersionInfoList(args, new char[] { ';' });

            // Must run after versions is assigned, because the version grid loop iterates over it.
            SetVersionInfoAndCopylight(productInfo);
            SetLicenseInfo(productInfo);
            SetAccountInfo(productInfo);
        }

        private void SetVersionInfoAndCopylight(YBiz.ProductApp.ProductInfo productInfo)
        {
            // バージョン情報
            string name = productInfo.Caption;

            FileVersionInfo productFvi = FileVersionInfo.GetVersionInfo(productInfo.ModulePath);
            string prodVersion = string.Format("Ver. {0}", productFvi.ProductVersion);
            string rights = productFvi.LegalCopyright;

            versionGrid.AddVersionInfo(name, prodVersion);
            copylightText.Text = rights;

            foreach (var version in versions)
            {
                versionGrid.AddVersionInfo(version.Name, version.Version);
            }
        }

        private void SetLicenseInfo(YBiz.ProductApp.ProductInfo productInfo)
        {
            // ライセンス情報
            YBiz.ModuleDef.ModuleDefInfo moduleDefInfo = productInfo.ModuleDefInfo;
            // Owner and organization are registry values under the product's application key.
            // Path.Combine joins the key and the value name with a backslash.
            string userName = RegKey.ReadString(System.IO.Path.Combine(moduleDefInfo.ApplicationRegkey, "RegisteredOwner"));
            string companyName = RegKey.ReadString(System.IO.Path.Combine(moduleDefInfo.ApplicationRegkey, "RegisteredOrganization"));

            YBiz.Registration.ObtatoRegNo cardNumber = productInfo.GetRegisteredObtatoRegNo();
            string cardNumberText;

            // Three cases: no registered number shows 未登録, a skipped registration shows 登録済み, and
            // otherwise the number is shown in groups.
            if (cardNumber != null)
            {
                if (cardNumber.IsSkip)
                {
                    cardNumberText = "登録済み";
                } else
                {
                    string raw = cardNumber.ToString();
                    // Splits the first 16 characters into four groups of four; for example,
                    // 1234567890123456 becomes 1234-5678-9012-3456.
                    cardNumberText = string.Format("{0}-{1}-{2}-{3}", raw.Substring(0, 4), raw.Substring(4, 4), raw.Substring(8, 4), raw.Substring(12, 4));
                }
            }
            else
            {
                cardNumberText = "未登録";
            }

            var status = productInfo.GetActivateStatus().ToStatusString();

            licenseGrid.AddVersionInfo("会社名", companyName);
            licenseGrid.AddVersionInfo("ユーザー名", userName);
            licenseGrid.AddVersionInfo("弥生製品登録番号", cardNumberText);
            
            // The status row is added only when the status string is non-empty.
            if (!string.IsNullOrEmpty(status))
            {
                licenseGrid.AddVersionInfo("ライセンス認証状態", status);
            }

            var termInfo = productInfo.GetAgreementTermInfo();
            // The end-date row is added only when both the start and the end have values.
            if (termInfo.Start.HasValue)
            {
                if (termInfo.End.HasValue)
                {
                    // Invariant culture keeps the slash separators and digit forms the same
                    // whatever the user's locale.
                    string end = termInfo.End.Value.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);

                    licenseGrid.AddVersionInfo("契約期間終了日", end);
                }
            }
        }

        private void SetAccountInfo(YBiz.ProductApp.ProductInfo productInfo)
        {
            string customerNoText;
            
            // Without account information the row shows 未設定 in place of a customer number.
            if (productInfo.AccountInfo != null)
            {
                customerNoText = productInfo.AccountInfo.CustomerNo;
            }
            else
            {
                customerNoText = "未設定";
            }

            accountGrid.AddVersionInfo("サービス契約ID（お客様番号）", customerNoText);
        }
    }
}
