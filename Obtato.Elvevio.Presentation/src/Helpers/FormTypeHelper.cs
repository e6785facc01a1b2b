/*
 * Extension methods on FormType that resolve a form type's standard layout and its small icon URI.
 * GetStandardLayout reads the last-chosen layout id from the Statics settings record and looks it
 * up among layout templates. If that fails, it falls back to the layout-template-info record for
 * the form type, which is created if absent, and finally to the system standard layout for that
 * record's id. Each repository is resolved from the shared Unity container and attached to a
 * context resolved from the same container before it is queried.
 */
using System;
using System.Linq;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Domain.Model;
using Obtato.Seikyu.BizLogic.DI;
using Unity;

namespace Obtato.Elvevio.Presentation.Helpers
{
    /// <summary>
    /// 帳票タイプの列挙型に関する処理の集合です。
    /// </summary>
    public static class FormTypeHelper
    {
        /// <summary>
        /// 標準レイアウトを取得します。
        /// </summary>
        /// <param name="formType">標準レイアウトを取得する帳票タイプです。</param>
        /// <returns>指定した帳票タイプの標準レイアウトです。</returns>
        /// <exception cref="NotSupportedException">FormTypeが不正です。</exception>
        /// <remarks>
        /// 標準レイアウトとは、各帳票タイプに応じて最も最近選択されたレイアウト （最近のレイアウト、最近の宛先ラベル は除く）を指します。<br />
        /// 存在場所は設定データ にて行われます。<br />
        /// nullが返却されることはありません。
        /// </remarks>
        public static ILayout? GetStandardLayout(this FormType formType)
        {
            // Unsupported form types throw here, before any layout repository is touched.
            var id = GetLayoutId(formType);

            var layoutTemplateRepository = UnitySingleton.Container.Resolve<ILayoutTemplateRepository>();
            layoutTemplateRepository.RegisterToContext(UnitySingleton.Container.Resolve<IElvevioContext>());

            // TryFirst().Object is null when no template has this id, so the search moves on to
            // the per-form-type info record.
            var layout = layoutTemplateRepository.GetQuery().Where(x => x.ID == id).TryFirst().Object;
            if (layout != null)
            {
                return layout;
            }

            var layoutTemplateInfoRepository = UnitySingleton.Container.Resolve<ILayoutTemplateInfoRepository>();
            layoutTemplateInfoRepository.RegisterToContext(UnitySingleton.Container.Resolve<IElvevioContext>());

            // Returns a result wrapper: IsOk, Object and Exception are read from it below.
            var layoutInfo = layoutTemplateInfoRepository.GetFirstByFormTypeOrInitializeIfNotExist(formType);
            // On failure the error dialog shows the exception message, and execution then
            // continues into the lookups below.
            if (layoutInfo.IsOk == false)
            {
                /* レイアウトのインストールなどが途中でエラーにならない限り、ここにはこないはず。 */
                UnitySingleton.Container.Resolve<Elvevio.Presentation.Dialog.IDialogService>().ShowG905("レイアウトテンプレート", layoutInfo.Exception!.Message);
            }

            // Second attempt: looks for a template with the id stored in the info record instead
            // of the one in Statics.
            layout = layoutTemplateRepository.GetQuery().Where(x => x.ID == layoutInfo.Object!.ID).TryFirst().Object;
            if (layout != null)
            {
                return layout;
            }

            // Last resort when no saved template matches: the repository builds or returns the
            // system standard layout for that id.
            return layoutTemplateRepository.GetSystemStandardLayout(layoutInfo.Object!.ID);
        }

        /// <summary>
        /// 標準レイアウトのGuidを取得します。
        /// </summary>
        /// <param name="formType">標準レイアウトのGuidを取得する帳票タイプです。</param>
        /// <returns>指定した帳票タイプの標準レイアウトのGuidです。</returns>
        /// <exception cref="NotSupportedException">FormTypeが不正です。</exception>
        /// <remarks>
        /// 標準レイアウトとは、各帳票タイプに応じて最も最近選択されたレイアウト （最近のレイアウト、最近の宛先ラベル は除く）を指します。<br />
        /// 存在場所は設定データ にて行われます。
        /// </remarks>
        private static Guid? GetLayoutId(FormType formType)
        {
            var repos = UnitySingleton.Container.Resolve<IStaticsRepository>();
            repos.RegisterToContext(UnitySingleton.Container.Resolve<IElvevioContext>());
            // EnsureItem supplies the Statics record, whose Object is taken as non-null.
            var statics = ContextHelper.EnsureItem<Statics>(repos, repos.GetQuery()).Object!;

            // Waybill and Delivery share the delivery slot, and SalesTicket reads the receipt
            // slot. Each slot is a nullable Guid, so null means no layout has been recorded.
            switch (formType)
            {
                case FormType.Quote:
                    return statics.LastQuoteLayout;
                case FormType.Waybill:
                case FormType.Delivery:
                    return statics.LastDeliveryLayout;
                case FormType.Invoice:
                    return statics.LastInvoiceLayout;
                case FormType.Detailed:
                    return statics.LastDetailedLayout;
                case FormType.Total:
                    return statics.LastTotalLayout;
                case FormType.SalesTicket:
                    return statics.LastReciptLayout;
                case FormType.AddressLabel:
                    return statics.LastAddressLabelLayout;
                // Types such as IntegratedSlip and Order have an icon but no slot, so GetStandardLayout throws
                // for them.
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// 印刷選択ビューの帳票タイプ部分に使用される最小アイコンのUriを取得します。
        /// </summary>
        /// <param name="formType">最小アイコンのUriを取得する帳票タイプです。</param>
        /// <returns>指定した帳票タイプの最小アイコンのUriです。</returns>
        /// <remarks>
        /// 宛先ラベルのFormTypeの場合、Uri の代わりに null を返却します。<br />
        /// その他なにかNullでない場合は、Uriを返却します。
        /// </remarks>
        /// <exception cref="NotSupportedException">アイコンが存在しないFormTypeまたは不正なFormType</exception>
        public static Uri? GetMinimumIconUri(this FormType formType)
        {
            // Several form types share icons: Detailed, Total, IntegratedSlip and
            // DeliveryB6Landscape use the detailed icon, and Waybill uses the delivery icon, while
            // DeliveryB5WebShortage uses the waybill icon.
            Uri? resultUri = null;
            switch (formType)
            {
                case FormType.Waybill:
                case FormType.Delivery:
                    // The paths are relative URIs, so they resolve against the application's
                    // resources wherever they are consumed.
                    resultUri = new Uri("/Resources/Images/DetailViewDelivery.ico", UriKind.RelativeOrAbsolute);
                    break;
                case FormType.Detailed:
                case FormType.Total:
                case FormType.IntegratedSlip:
                case FormType.DeliveryB6Landscape:
                    resultUri = new Uri("/Resources/Images/DetailViewDetailed.ico", UriKind.RelativeOrAbsolute);
                    break;
                case FormType.Invoice:
                    resultUri = new Uri("/Resources/Images/DetailViewInvoice.ico", UriKind.RelativeOrAbsolute);
                    break;
                case FormType.Quote:
                    resultUri = new Uri("/Resources/Images/DetailViewQuote.ico", UriKind.RelativeOrAbsolute);
                    break;
                case FormType.SalesTicket:
                    resultUri = new Uri("/Resources/Images/DetailViewReceipt.ico", UriKind.RelativeOrAbsolute);
                    break;
                case FormType.DeliveryB5WebShortage:
                    resultUri = new Uri("/Resources/Images/DetailViewWaybill.ico", UriKind.RelativeOrAbsolute);
                    break;
                case FormType.Order:
                    resultUri = new Uri("/Resources/Images/DetailViewOrder.ico", UriKind.RelativeOrAbsolute);
                    break;
                case FormType.OrderAcknowledgment:
                    resultUri = new Uri("/Resources/Images/DetailViewOrderAcknowledgment.ico", UriKind.RelativeOrAbsolute);
                    break;
                case FormType.AddressLabel:
                    // AddressLabel has no icon and returns null rather than throwing, so callers
                    // must handle a null Uri.
                    return null;
                default:
                    // The message includes the enum name of the rejected form type.
                    throw new NotSupportedException(string.Format("NotSupported FormType:{0}", formType.ToString()));
            }
            return resultUri;
            
        }
    }
}
