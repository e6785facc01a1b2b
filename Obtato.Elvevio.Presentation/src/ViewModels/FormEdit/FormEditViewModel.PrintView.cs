/*
 * Prepares the print view of the form editor and manages how it closes. It can fill the view in
 * two ways. CreateDummyForm builds one sample form with one detail line from per-control dummy
 * values, to preview the current Layout. InitializePrintForms loads real forms into one resolved
 * MultiFormViewModel. Both paths replace Forms and then reload the layout format. Closing goes
 * through Save, which asks the main content area to close an open layout or data editor, and ends
 * with ViewModelsTidy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using FormTypeHelper = Obtato.Elvevio.Domain.Helpers.FormTypeHelper;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using ILayout = Obtato.Elvevio.Domain.Model.ILayout;
using IForm = Obtato.Elvevio.Domain.Model.IForm;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit
{
    /// <summary>
    /// 帳票印刷のビューモデル
    /// </summary>
    public partial class FormEditViewModel : WorkspaceViewModelBase
    {
        //Formsは汚くなるので、Dummy Dataはただの１つ分しか持たないようにする。
        private void CreateDummyForm()
        {
            // A form view model already exists, either from an earlier call or from
            // InitializePrintForms, so no sample is built and the current display is kept.
            if(FormViewModels.Count > 0)
            {
                return;
            }
            // The as-cast means Layout.FormType must create a FormHanbaiClassic. For any other
            // type, form is null and the next assignment throws.
            var form = FormTypeHelper.CreateIForm(Layout.FormType, Guid.NewGuid()) as FormHanbaiClassic;
            form.Layout = Layout;
            form.Title = LayoutControlTypeHelper.ToDummyData(LayoutControlType.Title);
            // Each dummy value comes back as a string and is parsed into the property's type. A
            // date, integer or decimal field whose dummy text does not parse with the current
            // culture throws a FormatException here and stops the method.
            form.FormDate = DateTime.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.FormDate));
            form.CutoffDate = DateTime.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.CutoffDate));
            form.IssueDate = DateTime.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.IssueDate));
            form.DeliveryDueDate = DateTime.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.DeliveryDueDate));
            form.FormNo = int.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.FormNo));
            form.FormNoStart = int.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.FormNoStart));
            form.FormNoEnd = int.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.FormNoEnd));
            form.Abstract = LayoutControlTypeHelper.ToDummyData(LayoutControlType.Abstract);
            form.QuoteSubject = LayoutControlTypeHelper.ToDummyData(LayoutControlType.QuoteSubject);
            form.QuoteDeliveryDueDate = LayoutControlTypeHelper.ToDummyData(LayoutControlType.QuoteDeliveryDueDate);
            form.QuoteDeliveryPlace = LayoutControlTypeHelper.ToDummyData(LayoutControlType.QuoteDeliveryPlace);
            form.QuoteDealProcess = LayoutControlTypeHelper.ToDummyData(LayoutControlType.QuoteDealProcess);
            form.QuoteExpirationDate = LayoutControlTypeHelper.ToDummyData(LayoutControlType.QuoteExpirationDate);
            form.DeliveryDestination = LayoutControlTypeHelper.ToDummyData(LayoutControlType.DeliveryDestination);
            form.CategoryCode = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CategoryCode);
            form.FormDivision = LayoutControlTypeHelper.ToDummyData(LayoutControlType.FormDivision);
            form.OwnCompayCode = LayoutControlTypeHelper.ToDummyData(LayoutControlType.OwnCompayCode);
            form.BusinessName = LayoutControlTypeHelper.ToDummyData(LayoutControlType.BusinessName);
            form.OwnZip = LayoutControlTypeHelper.ToDummyData(LayoutControlType.OwnZip);
            form.OwnAddress1 = LayoutControlTypeHelper.ToDummyData(LayoutControlType.OwnAddress1);
            form.OwnAddress2 = LayoutControlTypeHelper.ToDummyData(LayoutControlType.OwnAddress2);
            form.OwnTel = LayoutControlTypeHelper.ToDummyData(LayoutControlType.OwnTel);
            form.OwnFax = LayoutControlTypeHelper.ToDummyData(LayoutControlType.OwnFax);
            form.SalesPerson = LayoutControlTypeHelper.ToDummyData(LayoutControlType.SalesPerson);
            form.OwnMailAddress = LayoutControlTypeHelper.ToDummyData(LayoutControlType.OwnMailAddress);
            form.OwnHomepage = LayoutControlTypeHelper.ToDummyData(LayoutControlType.OwnHomepage);
            form.CustomerCorporateCode = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerCorporateCode);
            form.CustomerCode = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerCode);
            form.CustomerName = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerName);
            form.CustomerZip = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerZip);
            form.CustomerAddress1 = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerAddress1);
            form.CustomerAddress2 = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerAddress2);
            form.CustomerTel = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerTel);
            form.CustomerTelForYamato = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerTelForYamato);
            form.CustomerFax = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerFax);
            form.CustomerDepartment = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerDepartment);
            form.CustomerPosition = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerPosition);
            form.CustomerContactPerson = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerContactPerson);
            form.CustomerTitle = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerTitle);
            form.BillingCustomerCode = LayoutControlTypeHelper.ToDummyData(LayoutControlType.BillingCustomerCode);
            form.BillingCustomerName = LayoutControlTypeHelper.ToDummyData(LayoutControlType.BillingCustomerName);
            form.CustomerZip1 = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerZip1);
            form.CustomerZip2 = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerZip2);
            form.CustomerZip3 = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerZip3);
            form.CustomerZip4 = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerZip4);
            form.CustomerZip5 = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerZip5);
            form.CustomerZip6 = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerZip6);
            form.CustomerZip7 = LayoutControlTypeHelper.ToDummyData(LayoutControlType.CustomerZip7);
            form.DeliveryCustomerCode = LayoutControlTypeHelper.ToDummyData(LayoutControlType.DeliveryCustomerCode);
            form.DeliveryCustomerZip = LayoutControlTypeHelper.ToDummyData(LayoutControlType.DeliveryCustomerZip);
            form.DeliveryCustomerAddress1 = LayoutControlTypeHelper.ToDummyData(LayoutControlType.DeliveryCustomerAddress1);
            form.DeliveryCustomerAddress2 = LayoutControlTypeHelper.ToDummyData(LayoutControlType.DeliveryCustomerAddress2);
            form.DeliveryCustomerName = LayoutControlTypeHelper.ToDummyData(LayoutControlType.DeliveryCustomerName);
            form.DeliveryCustomerContactPerson = LayoutControlTypeHelper.ToDummyData(LayoutControlType.DeliveryCustomerContactPerson);
            form.DeliveryCustomerTel = LayoutControlTypeHelper.ToDummyData(LayoutControlType.DeliveryCustomerTel);
            form.DeliveryCustomerFax = LayoutControlTypeHelper.ToDummyData(LayoutControlType.DeliveryCustomerFax);
            form.Total = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.Total));
            form.ConsumptionTax = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.ConsumptionTax));
            form.TotalWithoutTax = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.TotalWithoutTax));
            form.PrevTotal = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.PrevTotal));
            form.PaidMoney = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.PaidMoney));
            form.CarryOver = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.CarryOver));
            form.ThisBuy = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.ThisBuy));
            form.ThisTotal = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.ThisTotal));

            //必要な明細を加える
            var item = new FormItemBaseHanbaiClassic();
            // The sample line is a Normal item, so any detail column the layout places appears
            // with a value in the preview.
            item.ItemType = ItemType.Normal;
            item.DetailFormDate = DateTime.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.DetailFormDate));
            item.DetailFormNo = int.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.DetailFormNo));
            item.ProductCode = LayoutControlTypeHelper.ToDummyData(LayoutControlType.ProductCode);
            item.ProductName = LayoutControlTypeHelper.ToDummyData(LayoutControlType.ProductName);
            item.Unit = LayoutControlTypeHelper.ToDummyData(LayoutControlType.Unit);
            item.Quantity = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.Quantity));
            item.Each = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.Each));
            item.Price = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.Price));
            item.DetailSaleMoney = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.DetailSaleMoney));
            item.DetailPaidMoney = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.DetailPaidMoney));
            item.DetailTaxClass = LayoutControlTypeHelper.ToDummyData(LayoutControlType.DetailTaxClass);
            item.DetailTaxClassSimbol = LayoutControlTypeHelper.ToDummyData(LayoutControlType.DetailTaxClassSimbol);
            item.DetailNumberOfCase = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.DetailNumberOfCase));
            item.DetailCase = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.DetailCase));
            item.DetailModelNumber = LayoutControlTypeHelper.ToDummyData(LayoutControlType.DetailModelNumber);
            item.DetailColor = LayoutControlTypeHelper.ToDummyData(LayoutControlType.DetailColor);
            item.DetailSize = LayoutControlTypeHelper.ToDummyData(LayoutControlType.DetailSize);
            item.Note = LayoutControlTypeHelper.ToDummyData(LayoutControlType.Note);
            item.DetailSubject = LayoutControlTypeHelper.ToDummyData(LayoutControlType.DetailSubject);
            item.DetailTotalWithoutTax = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.DetailTotalWithoutTax));
            item.DetailConsumptionTax = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.DetailConsumptionTax));
            item.DetailQuotePrice = decimal.Parse(LayoutControlTypeHelper.ToDummyData(LayoutControlType.DetailQuotePrice));
            item.DetailCategoryOnlyReturnedOrDiscount = LayoutControlTypeHelper.ToDummyData(LayoutControlType.DetailCategoryOnlyReturnedOrDiscount);
            // The sample form has exactly one detail line.
            form.Items.Add(item);
            // Forms is emptied rather than appended to, so after this it holds only the sample
            // form.
            Forms.Clear();
            Forms.Add(form);

            //表示の初期化
            LoadLayoutFormat(Layout);
            // The layout format is loaded from Layout first, and the form view models are rebuilt
            // after it.
            LoadFormViewModels();
        }

        /// <summary>
        /// 印刷表示を初期化する
        /// </summary>
        public void InitializePrintForms(IEnumerable<IForm> forms)
        {
            // The sequence itself and each form in it are recorded in _untidyList, which
            // ViewModelsTidy is called with on close.
            _untidyList.Add(forms);
            _untidyList.AddRange(forms.Cast<object>());
            // Forms is replaced, not merged, so forms from an earlier call are dropped.
            Forms.Clear();
            foreach(var form in forms)
            {
                Forms.Add(form);
            }
            // Layout and FormType are taken from the first form only. With an empty sequence they
            // keep their previous values, and the layout format below is reloaded from that old
            // Layout.
            if (forms.Any())
            {
                var form = forms.First();
                Layout = form.Layout;
                FormType = form.FormType;
            }
            //表示の初期化
            LoadLayoutFormat(Layout);
            // The multi-form view model comes from the Unity container. It gets its parent links
            // before Model is set, so it already knows its owner when it receives the forms.
            var vm = UnitySingleton.Container.Resolve<MultiFormViewModel>();
            InitializeChild(vm);
            vm.Model = forms;
            // FormViewModels is appended to and not cleared. Once this runs, CreateDummyForm
            // returns at its first check.
            FormViewModels.Add(vm);
        }

        /// <summary>
        /// 保存動作を行う
        /// </summary>
        public bool Save()
        {
            // HasFlag matches any ViewScreen value that includes the LayoutEditor flag. If the
            // main area refuses to close, the save is reported as failed. MainAreaViewModel must
            // be a MainContentViewModel, or the cast throws.
            if (ViewScreen.HasFlag(ViewScreen.LayoutEditor) && !((MainContentViewModel)MainAreaViewModel).Close())
            {
                return false;
            }

            // Unlike the check above, this one is an exact equality. For example, DataEditor
            // combined with another flag does not reach this Close call.
            if (ViewScreen == ViewScreen.DataEditor && !((MainContentViewModel)MainAreaViewModel).Close())
            {
                return false;
            }

            // The method also returns true when neither editor screen is shown, since then there
            // is nothing to close.
            return true;
        }

        /// <summary>
        /// Passes the layout to ShowLayoutEditCommand as its parameter.
        /// </summary>
        public void EditLayout(ILayout layout)
        {
            ShowLayoutEditCommand.Execute(layout);
        }

        /// <summary>
        /// 印刷表示を閉じる
        /// </summary>
        public void Close()
        {
            // With IsCheckChanged false, a later OnCloseWorkspace on this instance skips its Save
            // check and closes at once.
            IsCheckChanged = false;
            // Every colleague registered for "RemoveWorkspaceMessage" receives this view model.
            Mediator.Instance.NotifyColleagues<FormEditViewModel>("RemoveWorkspaceMessage", this);
            // Tidying comes after the removal notice, so colleagues receive the view model before
            // its child view models are tidied.
            ViewModelsTidy();
        }

        /// <summary>
        /// 印刷ビュー内の罫線の表示処理を更新する
        /// </summary>
        public void RefreshTableDisplay()
        {
            // Only children of type TableViewModel have their layout updated. Other child controls
            // of each form view model are left as they are.
            foreach (var vm in FormViewModels)
            {
                foreach (var child in vm.GetChildControls().OfType<TableViewModel>())
                {
                    child.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Links a child to this view model as both Parent and Founder. It is virtual, so a
        /// subclass can set more on each child that InitializePrintForms creates.
        /// </summary>
        protected virtual void InitializeChild(FormEditChildViewModel child)
        {
            child.Parent = this;
            child.Founder = this;
        }

        protected override void OnCloseWorkspace(object sender, EventArgs e)
        {
            // When changes are flagged and Save returns false, the method returns before the base
            // close, so the workspace stays open. When nothing is flagged, Save is not called.
            if (IsCheckChanged && !Save())
            {
                return;
            }
            // The base close runs first, and the child view models are tidied only after it
            // succeeds.
            base.OnCloseWorkspace(sender, e);
            ViewModelsTidy();
        }
    }
}
