/*
 * Builds the palette of draggable layout controls for the layout editor's layout tab as a tree of
 * DragSourceControlViewModel nodes held in Categories. Each time the Founder changes,
 * OnFounderChanged clears the tree and calls one builder per top-level category. Each builder
 * makes a directory node, filters a fixed, ordered list of LayoutControlType values through
 * LayoutControlTypeHelper.CanPlaceable with Founder.FormType, and attaches one leaf per accepted
 * type via AddChild. The input-data category also groups its entries into sub-directories made by
 * CreateDirectory. Any directory that ends up with no entries is left out, so the palette offers
 * only controls the current form type can place. Every node comes from the Unity container, not
 * from a constructor call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    /// <summary>
    /// レイアウトエディターのレイアウトタブのビューモデル
    /// </summary>
    public class LayoutEditorLayoutTabViewModel : FormEditChildViewModel
    {
        /// <summary>
        /// ドラッグソースカテゴリー一覧
        /// </summary>
        private readonly ObservableCollection<DragSourceControlViewModel> _categories =
            new ObservableCollection<DragSourceControlViewModel>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LayoutEditorLayoutTabViewModel()
        {
            // Fixed label for this tab view model; it is set once here and is not touched when the
            // Founder changes.
            DisplayName = "レイアウト";
        }

        /// <summary>
        /// ドラッグソースカテゴリー一覧を取得する
        /// </summary>
        public ObservableCollection<DragSourceControlViewModel> Categories
        {
            // Read-only wrapper over a single collection instance. OnFounderChanged changes its
            // contents rather than replacing it, so anything holding this collection keeps seeing
            // the current tree after each rebuild.
            get { return _categories; }
        }

        /// <summary>
        /// 開祖が変更されたとき
        /// </summary>
        protected override void OnFounderChanged()
        {
            // Emptied first because every Founder change rebuilds the whole tree; without this,
            // switching form types would append a second set of categories after the old ones.
            // Founder must be non-null from here on, because every builder reads Founder.FormType
            // and would throw a NullReferenceException otherwise.
            Categories.Clear();

            // 表題部/合計部
            {
                // The four blocks run in a fixed order and Add appends, so this order is the
                // top-to-bottom order of the categories in the palette.
                var category = CreateInputDataCategory();
                // A category whose Children came out empty is left out, so a form type that can
                // place none of its controls shows no empty folder. For this category the count
                // covers both direct leaves and the sub-directories that survived filtering.
                if (category.Children.Count > 0) Categories.Add(category);
            }

            // 明細部
            {
                // Same keep-if-not-empty rule. The detail category holds only direct leaves, so it
                // survives when at least one of its types passes CanPlaceable.
                var category = CreateTableDataCategory();
                if (category.Children.Count > 0) Categories.Add(category);
            }

            // 図形・装飾
            {
                // The drawing and decoration controls go through the same filter, so a form type
                // can hide this whole category as well.
                var category = CreateShapesAndDecorationCategory();
                if (category.Children.Count > 0) Categories.Add(category);
            }

            // ツール
            {
                // Appended last, so when present the tools category is always at the bottom of the
                // palette.
                var category = CreateToolCategory();
                if (category.Children.Count > 0) Categories.Add(category);
            }
        }

        /// <summary>
        /// カテゴリー「表題部/合計部」を作る
        /// </summary>
        /// <returns></returns>
        private DragSourceControlViewModel CreateInputDataCategory()
        {
            // Resolved from the container like every node in this tree. The tree holds distinct
            // items only if the container returns a new instance on each Resolve call.
            var inputData = UnitySingleton.Container.Resolve<DragSourceControlViewModel>();
            // Top-level categories point back to this tab view model, sub-directories point at
            // this node, and leaves point at their directory. That gives a Parent chain of up to
            // three levels.
            inputData.Parent = this;
            // Marks the node as a folder. Unlike the sub-directories from CreateDirectory, no
            // IconUri is assigned to top-level categories in this class.
            inputData.IsDirectory = true;
            inputData.DisplayName = "表題部/合計部";

            // Reassigned before each group below. A directory that is never added to inputData is
            // simply discarded and cannot be reached from Categories.
            DragSourceControlViewModel item;
            // One list is shared by the direct leaves and every sub-directory group, which is why
            // each group starts with Clear. Without the Clear, a group would also receive the
            // types of all the groups before it.
            var childTypeList = new List<LayoutControlType>();

            // Each check tests one type against the current form type. Because AddChild keeps list
            // order, the order of these checks is the order in which the leaves appear under this
            // category.
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.Title, Founder.FormType))
                childTypeList.Add(LayoutControlType.Title);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.FormDate, Founder.FormType))
                childTypeList.Add(LayoutControlType.FormDate);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CutoffDate, Founder.FormType))
                childTypeList.Add(LayoutControlType.CutoffDate);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.IssueDate, Founder.FormType))
                childTypeList.Add(LayoutControlType.IssueDate);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DeliveryDueDate, Founder.FormType))
                childTypeList.Add(LayoutControlType.DeliveryDueDate);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.FormNo, Founder.FormType))
                childTypeList.Add(LayoutControlType.FormNo);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.FormNoStart, Founder.FormType))
                childTypeList.Add(LayoutControlType.FormNoStart);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.FormNoEnd, Founder.FormType))
                childTypeList.Add(LayoutControlType.FormNoEnd);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.Abstract, Founder.FormType))
                childTypeList.Add(LayoutControlType.Abstract);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.QuoteSubject, Founder.FormType))
                childTypeList.Add(LayoutControlType.QuoteSubject);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.QuoteDeliveryDueDate, Founder.FormType))
                childTypeList.Add(LayoutControlType.QuoteDeliveryDueDate);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.QuoteDeliveryPlace, Founder.FormType))
                childTypeList.Add(LayoutControlType.QuoteDeliveryPlace);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.QuoteDealProcess, Founder.FormType))
                childTypeList.Add(LayoutControlType.QuoteDealProcess);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.QuoteExpirationDate, Founder.FormType))
                childTypeList.Add(LayoutControlType.QuoteExpirationDate);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DeliveryDestination, Founder.FormType))
                childTypeList.Add(LayoutControlType.DeliveryDestination);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CategoryCode, Founder.FormType))
                childTypeList.Add(LayoutControlType.CategoryCode);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.FormDivision, Founder.FormType))
                childTypeList.Add(LayoutControlType.FormDivision);

            // Direct leaves are attached before any sub-directory, so they sit above the groups.
            // For example, if only Title and Total were placeable, inputData would hold a Title
            // leaf followed by the amount directory containing a Total leaf, and every other
            // directory would be dropped.
            if (childTypeList.Count > 0) AddChild(inputData, childTypeList);

            // The directory is built before its contents are known. Its Parent is set even if it
            // is later dropped, which has no visible effect because an unattached node is not part
            // of the tree.
            item = CreateDirectory("自社項目");
            item.Parent = inputData;
            // Removes the previous group's types so this group is judged only on its own checks
            // below.
            childTypeList.Clear();
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.OwnCompayCode, Founder.FormType))
                childTypeList.Add(LayoutControlType.OwnCompayCode);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.BusinessName, Founder.FormType))
                childTypeList.Add(LayoutControlType.BusinessName);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.OwnZip, Founder.FormType))
                childTypeList.Add(LayoutControlType.OwnZip);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.OwnAddress1, Founder.FormType))
                childTypeList.Add(LayoutControlType.OwnAddress1);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.OwnAddress2, Founder.FormType))
                childTypeList.Add(LayoutControlType.OwnAddress2);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.OwnTel, Founder.FormType))
                childTypeList.Add(LayoutControlType.OwnTel);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.OwnFax, Founder.FormType))
                childTypeList.Add(LayoutControlType.OwnFax);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.SalesPerson, Founder.FormType))
                childTypeList.Add(LayoutControlType.SalesPerson);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.OwnMailAddress, Founder.FormType))
                childTypeList.Add(LayoutControlType.OwnMailAddress);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.OwnHomepage, Founder.FormType))
                childTypeList.Add(LayoutControlType.OwnHomepage);
            // The directory is added to inputData only if at least one of its types passed, and
            // the same count guards filling it, so an empty group never appears. Both statements
            // see the same count because the list does not change between them. Adding the
            // directory before its leaves fixes its position among inputData's children regardless
            // of how many leaves follow.
            if (childTypeList.Count > 0) inputData.Children.Add(item);
            if (childTypeList.Count > 0) AddChild(item, childTypeList);

            item = CreateDirectory("取引先項目");
            item.Parent = inputData;
            childTypeList.Clear();
            // The customer group also takes the billing-customer code and name. Each type is
            // filtered individually, so any subset can appear; if none pass, the group is omitted.
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerCorporateCode, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerCorporateCode);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerCode, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerCode);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerName, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerName);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerZip, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerZip);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerAddress1, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerAddress1);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerAddress2, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerAddress2);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerTel, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerTel);
            // Checked like its neighbours, so a form type can offer this entry next to, or instead
            // of, CustomerTel, depending only on CanPlaceable.
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerTelForYamato, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerTelForYamato);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerFax, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerFax);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerDepartment, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerDepartment);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerPosition, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerPosition);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerContactPerson, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerContactPerson);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerTitle, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerTitle);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.BillingCustomerCode, Founder.FormType))
                childTypeList.Add(LayoutControlType.BillingCustomerCode);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.BillingCustomerName, Founder.FormType))
                childTypeList.Add(LayoutControlType.BillingCustomerName);
            // Same pairing of guards as the own-company group. Reusing item and the list depends
            // on both being reset at the start of each group.
            if (childTypeList.Count > 0) inputData.Children.Add(item);
            if (childTypeList.Count > 0) AddChild(item, childTypeList);

            // A separate group, not part of the customer group, so these entries appear under
            // their own folder even when the customer group is dropped.
            item = CreateDirectory("取引先 - 郵便番号桁ごと");
            item.Parent = inputData;
            childTypeList.Clear();
            // CustomerZip1 through CustomerZip7 are tested one by one, so the group can hold any
            // subset of them, always in ascending numeric order.
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerZip1, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerZip1);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerZip2, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerZip2);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerZip3, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerZip3);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerZip4, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerZip4);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerZip5, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerZip5);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerZip6, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerZip6);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CustomerZip7, Founder.FormType))
                childTypeList.Add(LayoutControlType.CustomerZip7);
            // Attached after the customer group, so when both survive this folder follows it in
            // inputData's children.
            if (childTypeList.Count > 0) inputData.Children.Add(item);
            if (childTypeList.Count > 0) AddChild(item, childTypeList);


            // Delivery-destination group, built and guarded exactly like the groups above it.
            item = CreateDirectory("発送先項目");
            item.Parent = inputData;
            childTypeList.Clear();
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DeliveryCustomerCode, Founder.FormType))
                childTypeList.Add(LayoutControlType.DeliveryCustomerCode);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DeliveryCustomerZip, Founder.FormType))
                childTypeList.Add(LayoutControlType.DeliveryCustomerZip);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DeliveryCustomerAddress1, Founder.FormType))
                childTypeList.Add(LayoutControlType.DeliveryCustomerAddress1);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DeliveryCustomerAddress2, Founder.FormType))
                childTypeList.Add(LayoutControlType.DeliveryCustomerAddress2);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DeliveryCustomerName, Founder.FormType))
                childTypeList.Add(LayoutControlType.DeliveryCustomerName);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DeliveryCustomerContactPerson, Founder.FormType))
                childTypeList.Add(LayoutControlType.DeliveryCustomerContactPerson);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DeliveryCustomerTel, Founder.FormType))
                childTypeList.Add(LayoutControlType.DeliveryCustomerTel);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DeliveryCustomerFax, Founder.FormType))
                childTypeList.Add(LayoutControlType.DeliveryCustomerFax);
            if (childTypeList.Count > 0) inputData.Children.Add(item);
            if (childTypeList.Count > 0) AddChild(item, childTypeList);

            // Amount group. Its position after the address groups sets its place in the tree; the
            // entries inside follow the order of the checks.
            item = CreateDirectory("金額項目");
            item.Parent = inputData;
            childTypeList.Clear();
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.Total, Founder.FormType))
                childTypeList.Add(LayoutControlType.Total);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.ConsumptionTax, Founder.FormType))
                childTypeList.Add(LayoutControlType.ConsumptionTax);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.TotalWithoutTax, Founder.FormType))
                childTypeList.Add(LayoutControlType.TotalWithoutTax);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.PrevTotal, Founder.FormType))
                childTypeList.Add(LayoutControlType.PrevTotal);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.PaidMoney, Founder.FormType))
                childTypeList.Add(LayoutControlType.PaidMoney);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.CarryOver, Founder.FormType))
                childTypeList.Add(LayoutControlType.CarryOver);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.ThisBuy, Founder.FormType))
                childTypeList.Add(LayoutControlType.ThisBuy);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.ThisTotal, Founder.FormType))
                childTypeList.Add(LayoutControlType.ThisTotal);
            if (childTypeList.Count > 0) inputData.Children.Add(item);
            if (childTypeList.Count > 0) AddChild(item, childTypeList);

            item = CreateDirectory("適格請求書等保存方式");
            item.Parent = inputData;
            childTypeList.Clear();
            // Each type in this group is checked on its own, so nothing here keeps a title entry
            // and its paired amount entry together. Which of them appear depends entirely on what
            // CanPlaceable returns for the form type.
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.TekikakuSeikyushoTorokuNoTitle,
                    Founder.FormType))
                childTypeList.Add(LayoutControlType.TekikakuSeikyushoTorokuNoTitle);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.TekikakuSeikyushoTorokuNo, Founder.FormType))
                childTypeList.Add(LayoutControlType.TekikakuSeikyushoTorokuNo);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.PageNum, Founder.FormType))
                childTypeList.Add(LayoutControlType.PageNum);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.TotalTitleByTax1, Founder.FormType))
                childTypeList.Add(LayoutControlType.TotalTitleByTax1);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.TotalTitleByTax2, Founder.FormType))
                childTypeList.Add(LayoutControlType.TotalTitleByTax2);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.ConsumptionTaxTitle1, Founder.FormType))
                childTypeList.Add(LayoutControlType.ConsumptionTaxTitle1);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.ConsumptionTaxTitle2, Founder.FormType))
                childTypeList.Add(LayoutControlType.ConsumptionTaxTitle2);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.TotalAmountByTax1, Founder.FormType))
                childTypeList.Add(LayoutControlType.TotalAmountByTax1);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.TotalAmountByTax2, Founder.FormType))
                childTypeList.Add(LayoutControlType.TotalAmountByTax2);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.ConsumptionTax1, Founder.FormType))
                childTypeList.Add(LayoutControlType.ConsumptionTax1);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.ConsumptionTax2, Founder.FormType))
                childTypeList.Add(LayoutControlType.ConsumptionTax2);

            // Same not-empty guard as the other groups. With no placeable types this folder is
            // skipped, and the following group still builds normally because it clears the list
            // first.
            if (childTypeList.Count > 0) inputData.Children.Add(item);
            if (childTypeList.Count > 0) AddChild(item, childTypeList);

            // Last sub-directory, so when present it is the final child of inputData.
            item = CreateDirectory("領収証項目");
            item.Parent = inputData;
            childTypeList.Clear();
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.RecieptPrice, Founder.FormType))
                childTypeList.Add(LayoutControlType.RecieptPrice);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.RecieptIncludedTax, Founder.FormType))
                childTypeList.Add(LayoutControlType.RecieptIncludedTax);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.RecieptCopyLabel, Founder.FormType))
                childTypeList.Add(LayoutControlType.RecieptCopyLabel);

            // Guards as above. After this group the shared list holds only this group's types, and
            // the list is not used again.
            if (childTypeList.Count > 0) inputData.Children.Add(item);
            if (childTypeList.Count > 0) AddChild(item, childTypeList);

            // Returned even when it has no children; OnFounderChanged decides whether to show it.
            return inputData;
        }

        /// <summary>
        /// カテゴリー「都度入力欄」を作る
        /// </summary>
        /// <returns></returns>
        private DragSourceControlViewModel CreateInputTextCategory()
        {
            // Same root-directory setup as the other categories: Parent is this view model and the
            // node is a folder.
            var inputText = UnitySingleton.Container.Resolve<DragSourceControlViewModel>();
            inputText.Parent = this;
            inputText.IsDirectory = true;
            inputText.DisplayName = "都度入力欄";

            var childTypeList = new List<LayoutControlType>();

            // With an empty list the guard skips AddChild, so the returned directory has no
            // children.
            if (childTypeList.Count > 0) AddChild(inputText, childTypeList);

            return inputText;
        }

        /// <summary>
        /// カテゴリー「明細部」を作る
        /// </summary>
        /// <returns></returns>
        private DragSourceControlViewModel CreateTableDataCategory()
        {
            // Root node of the detail category; its Parent is this view model and it is marked as
            // a folder below.
            var table = UnitySingleton.Container.Resolve<DragSourceControlViewModel>();
            table.Parent = this;
            table.IsDirectory = true;
            table.DisplayName = "明細部";

            var childTypeList = new List<LayoutControlType>();

            // Table is checked first, so when it is placeable it leads the detail category; the
            // per-column types follow in this fixed order.
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.Table, Founder.FormType))
                childTypeList.Add(LayoutControlType.Table);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DetailFormDate, Founder.FormType))
                childTypeList.Add(LayoutControlType.DetailFormDate);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DetailFormNo, Founder.FormType))
                childTypeList.Add(LayoutControlType.DetailFormNo);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.ProductCode, Founder.FormType))
                childTypeList.Add(LayoutControlType.ProductCode);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.ProductName, Founder.FormType))
                childTypeList.Add(LayoutControlType.ProductName);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.Unit, Founder.FormType))
                childTypeList.Add(LayoutControlType.Unit);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.Quantity, Founder.FormType))
                childTypeList.Add(LayoutControlType.Quantity);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.Each, Founder.FormType))
                childTypeList.Add(LayoutControlType.Each);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.Price, Founder.FormType))
                childTypeList.Add(LayoutControlType.Price);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DetailSaleMoney, Founder.FormType))
                childTypeList.Add(LayoutControlType.DetailSaleMoney);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DetailPaidMoney, Founder.FormType))
                childTypeList.Add(LayoutControlType.DetailPaidMoney);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DetailTaxClass, Founder.FormType))
                childTypeList.Add(LayoutControlType.DetailTaxClass);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DetailTaxClassSimbol, Founder.FormType))
                childTypeList.Add(LayoutControlType.DetailTaxClassSimbol);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DetailNumberOfCase, Founder.FormType))
                childTypeList.Add(LayoutControlType.DetailNumberOfCase);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DetailCase, Founder.FormType))
                childTypeList.Add(LayoutControlType.DetailCase);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DetailModelNumber, Founder.FormType))
                childTypeList.Add(LayoutControlType.DetailModelNumber);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DetailColor, Founder.FormType))
                childTypeList.Add(LayoutControlType.DetailColor);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DetailSize, Founder.FormType))
                childTypeList.Add(LayoutControlType.DetailSize);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.Note, Founder.FormType))
                childTypeList.Add(LayoutControlType.Note);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DetailSubject, Founder.FormType))
                childTypeList.Add(LayoutControlType.DetailSubject);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DetailTotalWithoutTax, Founder.FormType))
                childTypeList.Add(LayoutControlType.DetailTotalWithoutTax);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DetailConsumptionTax, Founder.FormType))
                childTypeList.Add(LayoutControlType.DetailConsumptionTax);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DetailQuotePrice, Founder.FormType))
                childTypeList.Add(LayoutControlType.DetailQuotePrice);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.DetailCategoryOnlyReturnedOrDiscount,
                    Founder.FormType))
                childTypeList.Add(LayoutControlType.DetailCategoryOnlyReturnedOrDiscount);

            // There are no sub-directories here, so this category's children are exactly the
            // placeable types from this list, in order.
            if (childTypeList.Count > 0) AddChild(table, childTypeList);

            return table;
        }

        /// <summary>
        /// カテゴリー「図形・装飾」を作る
        /// </summary>
        /// <returns></returns>
        private DragSourceControlViewModel CreateShapesAndDecorationCategory()
        {
            // Root node of the shapes category, set up the same way as the other top-level
            // categories.
            var decorations = UnitySingleton.Container.Resolve<DragSourceControlViewModel>();
            decorations.Parent = this;
            decorations.IsDirectory = true;
            decorations.DisplayName = "図形・装飾";

            var childTypeList = new List<LayoutControlType>();

            // Even these non-data controls pass through CanPlaceable, so a form type can exclude a
            // drawing tool as well as a data field.
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.Line, Founder.FormType))
                childTypeList.Add(LayoutControlType.Line);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.Rectangle, Founder.FormType))
                childTypeList.Add(LayoutControlType.Rectangle);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.Image, Founder.FormType))
                childTypeList.Add(LayoutControlType.Image);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.Label, Founder.FormType))
                childTypeList.Add(LayoutControlType.Label);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.PageIndexLabel, Founder.FormType))
                childTypeList.Add(LayoutControlType.PageIndexLabel);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.NextPageLabel, Founder.FormType))
                childTypeList.Add(LayoutControlType.NextPageLabel);


            // If none of the candidates pass, the node is returned empty and OnFounderChanged does
            // not add it.
            if (childTypeList.Count > 0) AddChild(decorations, childTypeList);

            return decorations;
        }

        /// <summary>
        /// カテゴリー「ツール」を作る
        /// </summary>
        /// <returns></returns>
        private DragSourceControlViewModel CreateToolCategory()
        {
            // Root node of the tools category, set up the same way as the other top-level
            // categories.
            var tools = UnitySingleton.Container.Resolve<DragSourceControlViewModel>();
            tools.Parent = this;
            tools.IsDirectory = true;
            tools.DisplayName = "ツール";

            var childTypeList = new List<LayoutControlType>();

            // Only two candidates; if neither passes, the tools category is dropped by
            // OnFounderChanged.
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.SalesPersonSeals, Founder.FormType))
                childTypeList.Add(LayoutControlType.SalesPersonSeals);
            if (LayoutControlTypeHelper.CanPlaceable(LayoutControlType.LeftAlignedPanel, Founder.FormType))
                childTypeList.Add(LayoutControlType.LeftAlignedPanel);


            // Same guard as the other builders, so AddChild receives a non-empty list.
            if (childTypeList.Count > 0) AddChild(tools, childTypeList);

            return tools;
        }

        /// <summary>
        /// 子要素を追加する
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="childTypeList"></param>
        private static void AddChild(DragSourceControlViewModel parent, List<LayoutControlType> childTypeList)
        {
            // Walks the list by index, so leaves are appended in list order. An empty list adds
            // nothing. Being static, it uses only its arguments and does not read Founder.
            for (var i = 0; i < childTypeList.Count; i++)
            {
                // A separate Resolve per entry gives each leaf its own node, as long as the
                // container hands out a new instance per call.
                var child = UnitySingleton.Container.Resolve<DragSourceControlViewModel>();
                child.Parent = parent;
                // Leaves get only Parent and LayoutControlType. IsDirectory, DisplayName and
                // IconUri are not set here, unlike the directories built in this class.
                child.LayoutControlType = childTypeList[i];
                // Appended directly to parent.Children. parent may already be attached to the
                // tree, as sub-directories are attached just before this runs, or may still be
                // detached, as top-level categories are until OnFounderChanged adds them.
                parent.Children.Add(child);
            }
        }

        /// <summary>
        /// ディレクトリを作る
        /// </summary>
        /// <param name="displayName"></param>
        /// <returns></returns>
        private static DragSourceControlViewModel CreateDirectory(string displayName)
        {
            // Does not set Parent. Every caller assigns it right afterwards, because the right
            // parent depends on where the directory is used.
            var directory = UnitySingleton.Container.Resolve<DragSourceControlViewModel>();
            directory.IsDirectory = true;
            directory.DisplayName = displayName;
            // Only sub-directories get this group icon. RelativeOrAbsolute lets the leading-slash
            // path be accepted as a relative URI instead of failing as an absolute one.
            directory.IconUri = new Uri("/Views/FormEdit/Resources/Images/ToolGroup.ico", UriKind.RelativeOrAbsolute);
            // Returned with no children. The caller fills it through AddChild only after deciding
            // to attach it.
            return directory;
        }

        /// <summary>
        /// レイアウトコントロールが配置できるか調べる
        /// </summary>
        /// <param name="layoutControlType"></param>
        /// <returns></returns>
        private bool CanPlaceable(LayoutControlType layoutControlType)
        {
            // Same test the builders perform inline. The type is checked against the current
            // Founder's FormType, so the answer can change whenever the Founder changes.
            return LayoutControlTypeHelper.CanPlaceable(layoutControlType, Founder.FormType);
        }
    }
}
