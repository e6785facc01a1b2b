// Stand-in for the host's public URL table. Every page lies under one base address, taken from
// the appSettings key "PublicURLBase" (default: this machine), so nothing reaches an outside host.
using System.Configuration;

namespace Obtato.CommonApp.CCProxy.Communication.Util
{
    public interface IPublicURLManager
    {
        string MyPageURL { get; }
        string ObtatoPapPageURL { get; }
        string RegInfoChangePageURL { get; }
        string CommonDataPageURL { get; }
        string OpEfficiencyPageURL { get; }
        string AcquisitionSupportPageURL { get; }
        string AddedValueURL { get; }
        string ProductSeminarURL { get; }
        string SuppliesPurchaseURL { get; }
        string ProductIntroURL { get; }
        string RedirectMyPortalWebURL { get; }
        string RedirectObtatoIdURL { get; }
        string RedirectBnsGrpURL { get; }
        string RedirectProductURL { get; }
        string RedirectBillingURL { get; }
        string RedirectSupportTelephoneURL { get; }
        string RedirectSupportServiceURL { get; }
        string RedirectServiceAvailabilityURL { get; }
        string RedirectObtatoCorporationURL { get; }
        string VouchersMNGURL { get; }
        string VouchersMNGWebPageURL { get; }
        string ShikinNavURL { get; }
        string KaikeiOLURL { get; }
        string AoiroOLURL { get; }
        string ShiroiroOLURL { get; }
        string PayrollOLURL { get; }
        string MisocaURL { get; }
        string EmployeeOLURL { get; }
        string NxKaikeiOLURL { get; }
        string NxCommerceOLURL { get; }
        string NxExpenseOLURL { get; }
        string NxExpMidOLURL { get; }
        string NxVouchersOLURL { get; }
        string NxPayrollOLURL { get; }
        string NxAttendexOLURL { get; }
        string NxHrisOLURL { get; }
        string ZEXTOLURL { get; }
        string HrasstOLURL { get; }
        string YCasOLURL { get; }
        string YBankOLURL { get; }
        string AiKichoOLURL { get; }
    }

    public class PublicURLManager : IPublicURLManager
    {
        private static readonly PublicURLManager singleton = new PublicURLManager();

        public static IPublicURLManager Singleton { get { return singleton; } }

        private readonly string baseUrl;

        private PublicURLManager()
        {
            baseUrl = (ConfigurationManager.AppSettings["PublicURLBase"] ?? "http://127.0.0.1:8080/").TrimEnd('/') + "/";
        }

        private string Url(string page) { return baseUrl + page; }

        public string MyPageURL { get { return Url("mypage"); } }
        public string ObtatoPapPageURL { get { return Url("ae/pap"); } }
        public string RegInfoChangePageURL { get { return Url("ae/reginfo"); } }
        public string CommonDataPageURL { get { return Url("ae/commondata"); } }
        public string OpEfficiencyPageURL { get { return Url("ae/efficiency"); } }
        public string AcquisitionSupportPageURL { get { return Url("ae/acquisition"); } }
        public string AddedValueURL { get { return Url("ae/addedvalue"); } }
        public string ProductSeminarURL { get { return Url("ae/seminar"); } }
        public string SuppliesPurchaseURL { get { return Url("ae/supplies"); } }
        public string ProductIntroURL { get { return Url("ae/intro"); } }
        public string RedirectMyPortalWebURL { get { return Url("redirect/myportal"); } }
        public string RedirectObtatoIdURL { get { return Url("redirect/id"); } }
        public string RedirectBnsGrpURL { get { return Url("redirect/bnsgrp"); } }
        public string RedirectProductURL { get { return Url("redirect/product"); } }
        public string RedirectBillingURL { get { return Url("redirect/billing"); } }
        public string RedirectSupportTelephoneURL { get { return Url("redirect/telephone"); } }
        public string RedirectSupportServiceURL { get { return Url("redirect/supportservice"); } }
        public string RedirectServiceAvailabilityURL { get { return Url("redirect/availability"); } }
        public string RedirectObtatoCorporationURL { get { return Url("redirect/corporation"); } }
        public string VouchersMNGURL { get { return Url("vouchers/management"); } }
        public string VouchersMNGWebPageURL { get { return Url("vouchers/lp"); } }
        public string ShikinNavURL { get { return Url("shikinnavi"); } }
        public string KaikeiOLURL { get { return Url("online/kaikei"); } }
        public string AoiroOLURL { get { return Url("online/aoiro"); } }
        public string ShiroiroOLURL { get { return Url("online/shiroiro"); } }
        public string PayrollOLURL { get { return Url("online/payroll"); } }
        public string MisocaURL { get { return Url("online/misoca"); } }
        public string EmployeeOLURL { get { return Url("online/employee"); } }
        public string NxKaikeiOLURL { get { return Url("next/kaikei"); } }
        public string NxCommerceOLURL { get { return Url("next/commerce"); } }
        public string NxExpenseOLURL { get { return Url("next/expense"); } }
        public string NxExpMidOLURL { get { return Url("next/expmid"); } }
        public string NxVouchersOLURL { get { return Url("next/vouchers"); } }
        public string NxPayrollOLURL { get { return Url("next/payroll"); } }
        public string NxAttendexOLURL { get { return Url("next/attendex"); } }
        public string NxHrisOLURL { get { return Url("next/hris"); } }
        public string ZEXTOLURL { get { return Url("online/zext"); } }
        public string HrasstOLURL { get { return Url("online/hrasst"); } }
        public string YCasOLURL { get { return Url("online/ycas"); } }
        public string YBankOLURL { get { return Url("online/ybank"); } }
        public string AiKichoOLURL { get { return Url("online/aikicho"); } }
    }
}
