/*
 * Drives the information area of one tab. Refresh first raises UpdateLoginUserInfo so the owner
 * can read the user again. It then chooses the product codes to query, has the ObtatoMessageModel
 * fetch their notices, and picks which state model, if any, takes the place of the notice list.
 * Sign-in and My Page clicks are not handled here; they only raise LoginRequest and
 * MyPageMessageRequest for subscribers. ProductId and LicensedProductId are read afresh on each
 * Refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obtato.MessageCenter.Client.Model;
using Obtato.MessageCenter.Client.ViewModel.Home;

namespace Obtato.MessageCenter.Client.ViewModel
{
    /// <summary>
    /// Information area: the notices for the selected product (or for every product tab), or the
    /// state shown in their place.
    /// </summary>
    internal class ObtatoInformationAreaViewModel : ViewModelBase
    {
        private readonly ProductTabData productTabData;

        private readonly ObtatoMessageModel messageModel;

        public ObtatoInformationAreaViewModel(
            ProductLauncherViewModel productLauncherViewModel,
            ProductToolMenuViewModel productToolMenuViewModel,
            ProductTabData productTabData,
            ObtatoMessageModel messageModel,
            MyPageMessageModel myPageMessageModel,
            InformationWindowViewModel mainViewModel,
            int? productId = null)
        {
            this.productTabData = productTabData;
            this.messageModel = messageModel;
            this.ProductId = productId;
            // Goes through Raise, so a click with no subscriber does nothing.
            this.LoginCommand = new DelegateCommand(() => Raise(this.LoginRequest, EventArgs.Empty));
            this.MyPageMessageCommand = new DelegateCommand<string>(url =>
            {
                if (this.MyPageMessageRequest != null)
                {
                    this.MyPageMessageRequest(this, new UrlEventArgs(url));
                }
            });
        }

        public event EventHandler LoginRequest;

        public event EventHandler<UrlEventArgs> MyPageMessageRequest;

        public event EventHandler UpdateLoginUserInfo;

        public DelegateCommand LoginCommand { get; private set; }

        public DelegateCommand<string> MyPageMessageCommand { get; private set; }

        /// <summary>
        /// Selected product, null on the home tab.
        /// </summary>
        public int? ProductId { get; set; }

        /// <summary>
        /// Code of the product whose licence the selected one runs under.
        /// </summary>
        public int? LicensedProductId { get; set; }

        public IEnumerable<DeliveryMessage> Messages { get; private set; }

        /// <summary>
        /// State shown instead of notices, null when notices are shown.
        /// </summary>
        public ObtatoInformationModel Information { get; private set; }

        /// <summary>
        /// Reads the user again, then fetches the notices of the product(s).
        /// </summary>
        public void Refresh()
        {
            Raise(this.UpdateLoginUserInfo, EventArgs.Empty);

            // For example, with ProductId 5 and LicensedProductId 3 only {3} is queried, and with
            // no licensed code {5} is queried. On the home tab every tab item's code is queried;
            // ToArray enumerates the items once.
            IEnumerable<int> ids = this.ProductId.HasValue
                ? new[] { this.LicensedProductId ?? this.ProductId.Value }
                : this.productTabData.Items.Select(i => i.Code).ToArray();

            // Only the home tab with no product items can get here, because a selected product
            // always yields one code.
            if (!ids.Any())
            {
                this.Messages = Enumerable.Empty<DeliveryMessage>();
                this.Information = new NoProductInstalledInformationModel();
            }
            else
            {
                this.messageModel.Refresh(ids);
                this.Messages = this.messageModel.Messages;
                // The error check comes before the emptiness check, so a failed fetch shows the
                // error state even when it returned no notices.
                if (this.messageModel.HasError)
                {
                    this.Information = new UnknownErrorInformationModel();
                }
                else if (!this.messageModel.Messages.Any())
                {
                    this.Information = new MessageNotExistInformationModel();
                }
                else
                {
                    // Null Information tells the view to show the notice list itself.
                    this.Information = null;
                }
            }

            // Both notifications follow the updates, so bindings read Messages and Information
            // after both are set.
            this.OnPropertyChanged("Messages");
            this.OnPropertyChanged("Information");
        }

        /// <summary>
        /// Calls the handler only when someone is subscribed, passing this view model as sender.
        /// </summary>
        private void Raise(EventHandler handler, EventArgs e)
        {
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
