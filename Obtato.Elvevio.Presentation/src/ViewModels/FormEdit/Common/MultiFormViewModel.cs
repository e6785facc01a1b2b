/*
 * Shows several forms side by side and presents their pages as one paginated sequence. When the
 * model changes, Forms is rebuilt from an IForm sequence and the founder's layout is assigned. On
 * a layout change, each child gets that layout, each child's current tile page is gathered into
 * DuplicatePages with sequential indices, and Pages is rebuilt. Tile layouts paginate
 * DuplicatePages in groups of columns times rows, while section layouts join all the children's
 * own pages; a serial-print change rebuilds Pages the same way. The visibility handlers copy each
 * field flag down to every child, except while IsLoading is set.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common
{
    /// <summary>
    /// Members it reads or writes without declaring them, such as Layout, Pages, CurrentPage,
    /// PageCount, IsLoading, Founder, Model and every visibility flag, come from
    /// MainContentViewModel or above; this class overrides change hooks and rewrites the page
    /// members from its children.
    /// </summary>
    public class MultiFormViewModel : MainContentViewModel
    {
        /// <summary>
        /// Holds one child per IForm of the current model, in the model's enumeration order. The
        /// backing field is readonly and OnModelChanged refills it in place, so the same collection
        /// instance is kept and only its contents change.
        /// </summary>
        public ObservableCollection<FormViewModel> Forms
        {
            get { return _forms; }
        }

        /// <summary>
        /// Holds the tile pages taken from the children's CurrentPage values, indexed from 0 in
        /// Forms order; UpdateTilePages paginates over this list. Like Forms, the instance is fixed
        /// and only refilled by CreateDuplicatePages.
        /// </summary>
        public ObservableCollection<TilesViewModel> DuplicatePages
        {
            get { return _duplicatePages; }
        }

        /// <summary>
        /// Rebuilds Pages from the current children and DuplicatePages without gathering the tile
        /// pages again, so under a tile layout it relies on OnLayoutChanged having filled
        /// DuplicatePages already. As with every rebuild, CurrentPage goes back to the first page.
        /// </summary>
        public override void OnIsSerialPrintChanged()
        {
            base.OnIsSerialPrintChanged();

            UpdatePages();
        }

        /// <summary>
        /// Replaces all children whenever the model changes. A model that is not a sequence of
        /// IForm, including null, leaves Forms empty and returns before Layout is assigned, so
        /// DuplicatePages, Pages and PageCount keep whatever they held before.
        /// </summary>
        protected override void OnModelChanged()
        {
            base.OnModelChanged();

            IEnumerable<IForm> forms = Model as IEnumerable<IForm>;

            // Cleared before the null check, so an unusable model never leaves children of the
            // previous model behind.
            Forms.Clear();

            if (forms == null)
            {
                return;
            }

            //FormViewModelを生成してForms.Addする
            foreach (IForm form in forms)
            {
                FormViewModel viewmodel = new FormViewModel();
                // InitializeChild runs before the child receives its form, so whatever it sets up
                // is already in place when Model is assigned.
                InitializeChild(viewmodel);
                viewmodel.Model = form;
                // Added only after its model is set, so Forms never holds a child without its
                // form.
                Forms.Add(viewmodel);
            }

            // Assigned only after every child is in Forms, so when OnLayoutChanged runs it reaches
            // all of them; the children themselves get the layout there, not here.
            Layout = Founder.Layout;
        }

        private readonly ObservableCollection<FormViewModel> _forms = new ObservableCollection<FormViewModel>();

        /// <summary>
        /// Order matters: the children first receive the new layout, then CreateDuplicatePages
        /// reads each child's CurrentPage, and UpdatePages reads DuplicatePages or, for a section
        /// layout, the children's Pages. Both later steps therefore read the children only after
        /// they have been given the new layout.
        /// </summary>
        protected override void OnLayoutChanged()
        {
            base.OnLayoutChanged();

            foreach (FormViewModel viewmodel in Forms)
            {
                viewmodel.Layout = Layout;
            }

            // Refilled before UpdatePages because UpdateTilePages indexes directly into
            // DuplicatePages.
            CreateDuplicatePages();
            UpdatePages();
        }

        private readonly ObservableCollection<TilesViewModel> _duplicatePages =
            new ObservableCollection<TilesViewModel>();

        /// <summary>
        /// Collects each child's CurrentPage that is a TilesViewModel; null pages and pages of
        /// other types are dropped by OfType and take no index. For example, with three children
        /// whose current pages are a tile page, null and a tile page, DuplicatePages ends with two
        /// entries whose PageIndex values are 0 and 1.
        /// </summary>
        private void CreateDuplicatePages()
        {
            //タイルの実体化チェックするのが面倒なので、1帳票につき1ページ追加。
            //1ページが爆発して増えても許す。

            IEnumerable<TilesViewModel> viewmodels = Forms
                .Select((c) => { return c.CurrentPage; })
                .OfType<TilesViewModel>();

            // The tile view models are not copied: the same instances appear both as a child's
            // CurrentPage and in this list, so PageIndex set here is visible through the child as
            // well.
            DuplicatePages.Clear();

            int pageIndex = 0;
            // The query above is deferred, so this loop and each CreateViewTiles call enumerate it
            // afresh over Forms and read every child's CurrentPage again.
            foreach (TilesViewModel viewmodel in viewmodels)
            {
                // PageIndex is set just before CreateViewTiles, so during the k-th call, counting
                // from zero, only the first k+1 tile pages have their index from this pass; later
                // ones still carry whatever value they held before.
                viewmodel.PageIndex = pageIndex;
                // Every tile page receives the full sequence of tile pages, not only its own
                // group.
                viewmodel.CreateViewTiles(viewmodels);
                DuplicatePages.Add(viewmodel);

                pageIndex++;
            }
        }

        /// <summary>
        /// Chooses the rebuild by the runtime type of Layout. A layout of neither type, including
        /// null, matches no branch, so Pages, CurrentPage and PageCount keep their previous values.
        /// </summary>
        private void UpdatePages()
        {
            if (Layout is TileLayout)
            {
                UpdateTilePages();
            }

            if (Layout is SectionLayout)
            {
                UpdateSectionPages();
            }
        }

        /// <summary>
        /// Builds one Pages entry per screenful of tiles, using the first tile page of each group
        /// as that page's entry. With 3 columns and 2 rows, pageSize is 6; 14 duplicate pages give
        /// dupCount = ceil(14 / 6) = 3, and the loop adds DuplicatePages[0], [6] and [12].
        /// </summary>
        private void UpdateTilePages()
        {
            TileLayout layout = Layout as TileLayout;

            // Returns without touching Pages when called under any other layout.
            if (layout == null)
            {
                return;
            }

            // A new collection is built and assigned whole rather than editing the current Pages
            // in place.
            ObservableCollection<PageViewModel> pages =
                new ObservableCollection<PageViewModel>();

            // The index arithmetic below stays in range only while pageSize is positive: the
            // largest index used is (dupCount - 1) * pageSize, which is then below
            // DuplicatePages.Count.
            int pageSize = (layout.TileColumnCount * layout.TileRowCount);

            // Dividing in double lets Ceiling round a partial last group up to a whole page, where
            // integer division would drop it; 13 tiles at 6 per page give 3 pages, not 2. An empty
            // DuplicatePages gives 0 pages.
            int dupCount = (int)System.Math.Ceiling((double)(DuplicatePages.Count) / (double)(pageSize));

            while (pages.Count < dupCount)
            {
                // pages.Count serves as the group counter: the n-th entry added is the first tile
                // page of the n-th group.
                pages.Add(DuplicatePages[pages.Count * pageSize]);
            }

            //Pages更新
            Pages = pages;
            // CurrentPage resets to the first page on every rebuild, or to null when there are
            // none, and PageCount mirrors the new count.
            CurrentPage = Pages.Count == 0 ? null : Pages[0];
            PageCount = Pages.Count;
        }


        //PaginationにSectionレイアウトのページを登録する。
        private void UpdateSectionPages()
        {
            // Repeats the layout check made by UpdatePages, so a direct call under any other
            // layout does nothing.
            if (!(Layout is SectionLayout))
            {
                return;
            }

            ObservableCollection<PageViewModel> pages =
                new ObservableCollection<PageViewModel>();


            // Pages are joined in Forms order and, within a form, in that form's own page order. A
            // form with 2 pages followed by one with 3 gives five entries: the first form's two,
            // then the second form's three.
            foreach (FormViewModel viewmodel in Forms)
            {
                // Reads PageCount rather than Pages.Count, so each child's Pages must hold at
                // least PageCount entries; each entry must be a FormSectionsViewModel, or the cast
                // throws InvalidCastException.
                for (int i = 0; i < viewmodel.PageCount; i++)
                {
                    ((FormSectionsViewModel)viewmodel.Pages[i]).UpdateTables();

                    // UpdateTables has run on each page before it is added, so every page in the
                    // new Pages has refreshed tables.
                    pages.Add(viewmodel.Pages[i]);
                }
            }

            // As in the tile case, the previous Pages collection is replaced, CurrentPage returns
            // to the first page and PageCount follows the new count.
            Pages = pages;
            CurrentPage = Pages.Count == 0 ? null : Pages[0];
            PageCount = Pages.Count;
        }

        /// <summary>
        /// Every visibility handler from here to the end of the class follows one pattern: the base
        /// handler runs first, even while loading; then, unless IsLoading is set, the parent's
        /// value is copied onto every child in Forms. While loading, children keep their own
        /// values, and nothing in this class copies the flag again once loading ends.
        /// </summary>
        protected override void OnIsTitleVisibleChanged()
        {
            base.OnIsTitleVisibleChanged();

            // The guard only skips the copy to the children; the base call above has already run.
            if (IsLoading)
            {
                return;
            }

            // Only children already in Forms are updated; a child created later by OnModelChanged
            // gets no copy from this handler.
            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsTitleVisible = IsTitleVisible;
            }
        }

        /// <summary>
        /// The date flags handled from here through OnIsDeliveryDueDateVisibleChanged are
        /// independent: each handler copies only its own flag, so hiding one date leaves the others
        /// on the children unchanged.
        /// </summary>
        protected override void OnIsFormDateVisibleChanged()
        {
            base.OnIsFormDateVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsFormDateVisible = IsFormDateVisible;
            }
        }

        protected override void OnIsCutoffDateVisibleChanged()
        {
            base.OnIsCutoffDateVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCutoffDateVisible = IsCutoffDateVisible;
            }
        }

        protected override void OnIsIssueDateVisibleChanged()
        {
            base.OnIsIssueDateVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsIssueDateVisible = IsIssueDateVisible;
            }
        }

        protected override void OnIsDeliveryDueDateVisibleChanged()
        {
            base.OnIsDeliveryDueDateVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDeliveryDueDateVisible = IsDeliveryDueDateVisible;
            }
        }

        /// <summary>
        /// The form number, start and end flags are separate properties with one handler each;
        /// changing one of them leaves the other two on the children as they were.
        /// </summary>
        protected override void OnIsFormNoVisibleChanged()
        {
            base.OnIsFormNoVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsFormNoVisible = IsFormNoVisible;
            }
        }

        protected override void OnIsFormNoStartVisibleChanged()
        {
            base.OnIsFormNoStartVisibleChanged();

            // Same guard as above: during loading the parent's value changes but the children keep
            // theirs.
            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsFormNoStartVisible = IsFormNoStartVisible;
            }
        }

        protected override void OnIsFormNoEndVisibleChanged()
        {
            base.OnIsFormNoEndVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsFormNoEndVisible = IsFormNoEndVisible;
            }
        }

        protected override void OnIsAbstractVisibleChanged()
        {
            base.OnIsAbstractVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsAbstractVisible = IsAbstractVisible;
            }
        }

        /// <summary>
        /// The quote flags from here through OnIsQuoteExpirationDateVisibleChanged are pushed to
        /// every child whatever form it holds; no check of the child's form is made before
        /// assigning.
        /// </summary>
        protected override void OnIsQuoteSubjectVisibleChanged()
        {
            base.OnIsQuoteSubjectVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsQuoteSubjectVisible = IsQuoteSubjectVisible;
            }
        }

        protected override void OnIsQuoteDeliveryDueDateVisibleChanged()
        {
            base.OnIsQuoteDeliveryDueDateVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsQuoteDeliveryDueDateVisible = IsQuoteDeliveryDueDateVisible;
            }
        }

        protected override void OnIsQuoteDeliveryPlaceVisibleChanged()
        {
            base.OnIsQuoteDeliveryPlaceVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsQuoteDeliveryPlaceVisible = IsQuoteDeliveryPlaceVisible;
            }
        }

        protected override void OnIsQuoteDealProcessVisibleChanged()
        {
            base.OnIsQuoteDealProcessVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsQuoteDealProcessVisible = IsQuoteDealProcessVisible;
            }
        }

        protected override void OnIsQuoteExpirationDateVisibleChanged()
        {
            base.OnIsQuoteExpirationDateVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsQuoteExpirationDateVisible = IsQuoteExpirationDateVisible;
            }
        }

        /// <summary>
        /// None of these handlers rebuilds Pages, unlike OnIsSerialPrintChanged, so PageCount and
        /// CurrentPage stay as they are when a field is shown or hidden.
        /// </summary>
        protected override void OnIsDeliveryDestinationVisibleChanged()
        {
            base.OnIsDeliveryDestinationVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDeliveryDestinationVisible = IsDeliveryDestinationVisible;
            }
        }

        protected override void OnIsCategoryCodeVisibleChanged()
        {
            base.OnIsCategoryCodeVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCategoryCodeVisible = IsCategoryCodeVisible;
            }
        }

        protected override void OnIsFormDivisionVisibleChanged()
        {
            base.OnIsFormDivisionVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsFormDivisionVisible = IsFormDivisionVisible;
            }
        }

        /// <summary>
        /// The own-company flags from here through OnIsOwnHomepageVisibleChanged, with the sales
        /// person flag among them, overwrite each child's value even if it was changed directly on
        /// that child before.
        /// </summary>
        protected override void OnIsOwnCompayCodeVisibleChanged()
        {
            base.OnIsOwnCompayCodeVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsOwnCompayCodeVisible = IsOwnCompayCodeVisible;
            }
        }

        protected override void OnIsBusinessNameVisibleChanged()
        {
            base.OnIsBusinessNameVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsBusinessNameVisible = IsBusinessNameVisible;
            }
        }

        protected override void OnIsOwnZipVisibleChanged()
        {
            base.OnIsOwnZipVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsOwnZipVisible = IsOwnZipVisible;
            }
        }

        protected override void OnIsOwnAddress1VisibleChanged()
        {
            base.OnIsOwnAddress1VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsOwnAddress1Visible = IsOwnAddress1Visible;
            }
        }

        protected override void OnIsOwnAddress2VisibleChanged()
        {
            base.OnIsOwnAddress2VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsOwnAddress2Visible = IsOwnAddress2Visible;
            }
        }

        protected override void OnIsOwnTelVisibleChanged()
        {
            base.OnIsOwnTelVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsOwnTelVisible = IsOwnTelVisible;
            }
        }

        protected override void OnIsOwnFaxVisibleChanged()
        {
            base.OnIsOwnFaxVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsOwnFaxVisible = IsOwnFaxVisible;
            }
        }

        protected override void OnIsSalesPersonVisibleChanged()
        {
            base.OnIsSalesPersonVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsSalesPersonVisible = IsSalesPersonVisible;
            }
        }

        protected override void OnIsOwnMailAddressVisibleChanged()
        {
            base.OnIsOwnMailAddressVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsOwnMailAddressVisible = IsOwnMailAddressVisible;
            }
        }

        protected override void OnIsOwnHomepageVisibleChanged()
        {
            base.OnIsOwnHomepageVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsOwnHomepageVisible = IsOwnHomepageVisible;
            }
        }

        /// <summary>
        /// Each assignment in the customer handlers goes to the FormViewModel itself, not to the
        /// pages in Pages or DuplicatePages; whether those pages reflect the new flag is up to the
        /// child.
        /// </summary>
        protected override void OnIsCustomerCorporateCodeVisibleChanged()
        {
            base.OnIsCustomerCorporateCodeVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerCorporateCodeVisible = IsCustomerCorporateCodeVisible;
            }
        }

        protected override void OnIsCustomerCodeVisibleChanged()
        {
            base.OnIsCustomerCodeVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerCodeVisible = IsCustomerCodeVisible;
            }
        }

        protected override void OnIsCustomerNameVisibleChanged()
        {
            base.OnIsCustomerNameVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerNameVisible = IsCustomerNameVisible;
            }
        }

        protected override void OnIsCustomerZipVisibleChanged()
        {
            base.OnIsCustomerZipVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerZipVisible = IsCustomerZipVisible;
            }
        }

        protected override void OnIsCustomerAddress1VisibleChanged()
        {
            base.OnIsCustomerAddress1VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerAddress1Visible = IsCustomerAddress1Visible;
            }
        }

        protected override void OnIsCustomerAddress2VisibleChanged()
        {
            base.OnIsCustomerAddress2VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerAddress2Visible = IsCustomerAddress2Visible;
            }
        }

        protected override void OnIsCustomerTelVisibleChanged()
        {
            base.OnIsCustomerTelVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerTelVisible = IsCustomerTelVisible;
            }
        }

        /// <summary>
        /// A flag separate from IsCustomerTelVisible above; the two are copied by their own
        /// handlers and never affect each other.
        /// </summary>
        protected override void OnIsCustomerTelForYamatoVisibleChanged()
        {
            base.OnIsCustomerTelForYamatoVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerTelForYamatoVisible = IsCustomerTelForYamatoVisible;
            }
        }

        protected override void OnIsCustomerFaxVisibleChanged()
        {
            base.OnIsCustomerFaxVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerFaxVisible = IsCustomerFaxVisible;
            }
        }

        protected override void OnIsCustomerDepartmentVisibleChanged()
        {
            base.OnIsCustomerDepartmentVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerDepartmentVisible = IsCustomerDepartmentVisible;
            }
        }

        protected override void OnIsCustomerPositionVisibleChanged()
        {
            base.OnIsCustomerPositionVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerPositionVisible = IsCustomerPositionVisible;
            }
        }

        protected override void OnIsCustomerContactPersonVisibleChanged()
        {
            base.OnIsCustomerContactPersonVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerContactPersonVisible = IsCustomerContactPersonVisible;
            }
        }

        protected override void OnIsCustomerTitleVisibleChanged()
        {
            base.OnIsCustomerTitleVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerTitleVisible = IsCustomerTitleVisible;
            }
        }

        /// <summary>
        /// The billing customer flags, like the rest, are copied with no comparison against the
        /// child's current value, so each child's setter runs on every change.
        /// </summary>
        protected override void OnIsBillingCustomerCodeVisibleChanged()
        {
            base.OnIsBillingCustomerCodeVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsBillingCustomerCodeVisible = IsBillingCustomerCodeVisible;
            }
        }

        protected override void OnIsBillingCustomerNameVisibleChanged()
        {
            base.OnIsBillingCustomerNameVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsBillingCustomerNameVisible = IsBillingCustomerNameVisible;
            }
        }

        /// <summary>
        /// The seven numbered customer zip flags, 1 through 7, each have their own handler; showing
        /// or hiding one leaves the other six on the children unchanged, and all are separate from
        /// IsCustomerZipVisible.
        /// </summary>
        protected override void OnIsCustomerZip1VisibleChanged()
        {
            base.OnIsCustomerZip1VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerZip1Visible = IsCustomerZip1Visible;
            }
        }

        protected override void OnIsCustomerZip2VisibleChanged()
        {
            base.OnIsCustomerZip2VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerZip2Visible = IsCustomerZip2Visible;
            }
        }

        protected override void OnIsCustomerZip3VisibleChanged()
        {
            base.OnIsCustomerZip3VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerZip3Visible = IsCustomerZip3Visible;
            }
        }

        protected override void OnIsCustomerZip4VisibleChanged()
        {
            base.OnIsCustomerZip4VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerZip4Visible = IsCustomerZip4Visible;
            }
        }

        protected override void OnIsCustomerZip5VisibleChanged()
        {
            base.OnIsCustomerZip5VisibleChanged();

            // As elsewhere, a change made while loading is not replayed to the children afterwards
            // by this class.
            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerZip5Visible = IsCustomerZip5Visible;
            }
        }

        protected override void OnIsCustomerZip6VisibleChanged()
        {
            base.OnIsCustomerZip6VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerZip6Visible = IsCustomerZip6Visible;
            }
        }

        protected override void OnIsCustomerZip7VisibleChanged()
        {
            base.OnIsCustomerZip7VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCustomerZip7Visible = IsCustomerZip7Visible;
            }
        }

        /// <summary>
        /// With an empty Forms, as after a model that is not an IForm sequence, the loop does
        /// nothing and only the base handler has an effect.
        /// </summary>
        protected override void OnIsDeliveryCustomerCodeVisibleChanged()
        {
            base.OnIsDeliveryCustomerCodeVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDeliveryCustomerCodeVisible = IsDeliveryCustomerCodeVisible;
            }
        }

        protected override void OnIsDeliveryCustomerZipVisibleChanged()
        {
            base.OnIsDeliveryCustomerZipVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDeliveryCustomerZipVisible = IsDeliveryCustomerZipVisible;
            }
        }

        protected override void OnIsDeliveryCustomerAddress1VisibleChanged()
        {
            base.OnIsDeliveryCustomerAddress1VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDeliveryCustomerAddress1Visible = IsDeliveryCustomerAddress1Visible;
            }
        }

        protected override void OnIsDeliveryCustomerAddress2VisibleChanged()
        {
            base.OnIsDeliveryCustomerAddress2VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDeliveryCustomerAddress2Visible = IsDeliveryCustomerAddress2Visible;
            }
        }

        protected override void OnIsDeliveryCustomerNameVisibleChanged()
        {
            base.OnIsDeliveryCustomerNameVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDeliveryCustomerNameVisible = IsDeliveryCustomerNameVisible;
            }
        }

        protected override void OnIsDeliveryCustomerContactPersonVisibleChanged()
        {
            base.OnIsDeliveryCustomerContactPersonVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDeliveryCustomerContactPersonVisible = IsDeliveryCustomerContactPersonVisible;
            }
        }

        protected override void OnIsDeliveryCustomerTelVisibleChanged()
        {
            base.OnIsDeliveryCustomerTelVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDeliveryCustomerTelVisible = IsDeliveryCustomerTelVisible;
            }
        }

        protected override void OnIsDeliveryCustomerFaxVisibleChanged()
        {
            base.OnIsDeliveryCustomerFaxVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDeliveryCustomerFaxVisible = IsDeliveryCustomerFaxVisible;
            }
        }

        /// <summary>
        /// The total and balance flags from here through OnIsThisTotalVisibleChanged are copied one
        /// child at a time in Forms order within the same call.
        /// </summary>
        protected override void OnIsTotalVisibleChanged()
        {
            base.OnIsTotalVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsTotalVisible = IsTotalVisible;
            }
        }

        protected override void OnIsConsumptionTaxVisibleChanged()
        {
            base.OnIsConsumptionTaxVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsConsumptionTaxVisible = IsConsumptionTaxVisible;
            }
        }

        protected override void OnIsTotalWithoutTaxVisibleChanged()
        {
            base.OnIsTotalWithoutTaxVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsTotalWithoutTaxVisible = IsTotalWithoutTaxVisible;
            }
        }

        protected override void OnIsPrevTotalVisibleChanged()
        {
            base.OnIsPrevTotalVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsPrevTotalVisible = IsPrevTotalVisible;
            }
        }

        protected override void OnIsPaidMoneyVisibleChanged()
        {
            base.OnIsPaidMoneyVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsPaidMoneyVisible = IsPaidMoneyVisible;
            }
        }

        protected override void OnIsCarryOverVisibleChanged()
        {
            base.OnIsCarryOverVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsCarryOverVisible = IsCarryOverVisible;
            }
        }

        protected override void OnIsThisBuyVisibleChanged()
        {
            base.OnIsThisBuyVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsThisBuyVisible = IsThisBuyVisible;
            }
        }

        protected override void OnIsThisTotalVisibleChanged()
        {
            base.OnIsThisTotalVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsThisTotalVisible = IsThisTotalVisible;
            }
        }

        /// <summary>
        /// The detail column flags from here through OnIsDetailQuotePriceVisibleChanged, including
        /// product, unit, quantity, price and note, all follow the same copy; none of them changes
        /// Pages or PageCount.
        /// </summary>
        protected override void OnIsDetailFormDateVisibleChanged()
        {
            base.OnIsDetailFormDateVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDetailFormDateVisible = IsDetailFormDateVisible;
            }
        }

        protected override void OnIsDetailFormNoVisibleChanged()
        {
            base.OnIsDetailFormNoVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDetailFormNoVisible = IsDetailFormNoVisible;
            }
        }

        protected override void OnIsProductCodeVisibleChanged()
        {
            base.OnIsProductCodeVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsProductCodeVisible = IsProductCodeVisible;
            }
        }

        protected override void OnIsProductNameVisibleChanged()
        {
            base.OnIsProductNameVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsProductNameVisible = IsProductNameVisible;
            }
        }

        protected override void OnIsUnitVisibleChanged()
        {
            base.OnIsUnitVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsUnitVisible = IsUnitVisible;
            }
        }

        protected override void OnIsQuantityVisibleChanged()
        {
            base.OnIsQuantityVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsQuantityVisible = IsQuantityVisible;
            }
        }

        protected override void OnIsEachVisibleChanged()
        {
            base.OnIsEachVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsEachVisible = IsEachVisible;
            }
        }

        protected override void OnIsPriceVisibleChanged()
        {
            base.OnIsPriceVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsPriceVisible = IsPriceVisible;
            }
        }

        protected override void OnIsDetailSaleMoneyVisibleChanged()
        {
            base.OnIsDetailSaleMoneyVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDetailSaleMoneyVisible = IsDetailSaleMoneyVisible;
            }
        }

        protected override void OnIsDetailPaidMoneyVisibleChanged()
        {
            base.OnIsDetailPaidMoneyVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDetailPaidMoneyVisible = IsDetailPaidMoneyVisible;
            }
        }

        protected override void OnIsDetailTaxClassVisibleChanged()
        {
            base.OnIsDetailTaxClassVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDetailTaxClassVisible = IsDetailTaxClassVisible;
            }
        }

        /// <summary>
        /// Separate from IsDetailTaxClassVisible just above; each of the two is copied by its own
        /// handler.
        /// </summary>
        protected override void OnIsDetailTaxClassSimbolVisibleChanged()
        {
            base.OnIsDetailTaxClassSimbolVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDetailTaxClassSimbolVisible = IsDetailTaxClassSimbolVisible;
            }
        }

        protected override void OnIsDetailNumberOfCaseVisibleChanged()
        {
            base.OnIsDetailNumberOfCaseVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDetailNumberOfCaseVisible = IsDetailNumberOfCaseVisible;
            }
        }

        protected override void OnIsDetailCaseVisibleChanged()
        {
            base.OnIsDetailCaseVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDetailCaseVisible = IsDetailCaseVisible;
            }
        }

        protected override void OnIsDetailModelNumberVisibleChanged()
        {
            base.OnIsDetailModelNumberVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDetailModelNumberVisible = IsDetailModelNumberVisible;
            }
        }

        protected override void OnIsDetailColorVisibleChanged()
        {
            base.OnIsDetailColorVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDetailColorVisible = IsDetailColorVisible;
            }
        }

        protected override void OnIsDetailSizeVisibleChanged()
        {
            base.OnIsDetailSizeVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDetailSizeVisible = IsDetailSizeVisible;
            }
        }

        protected override void OnIsNoteVisibleChanged()
        {
            base.OnIsNoteVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsNoteVisible = IsNoteVisible;
            }
        }

        protected override void OnIsDetailSubjectVisibleChanged()
        {
            base.OnIsDetailSubjectVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDetailSubjectVisible = IsDetailSubjectVisible;
            }
        }

        protected override void OnIsDetailTotalWithoutTaxVisibleChanged()
        {
            base.OnIsDetailTotalWithoutTaxVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDetailTotalWithoutTaxVisible = IsDetailTotalWithoutTaxVisible;
            }
        }

        protected override void OnIsDetailConsumptionTaxVisibleChanged()
        {
            base.OnIsDetailConsumptionTaxVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDetailConsumptionTaxVisible = IsDetailConsumptionTaxVisible;
            }
        }

        protected override void OnIsDetailQuotePriceVisibleChanged()
        {
            base.OnIsDetailQuotePriceVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDetailQuotePriceVisible = IsDetailQuotePriceVisible;
            }
        }

        /// <summary>
        /// Page label flags are likewise only forwarded to children; the PageIndex values that
        /// CreateDuplicatePages assigned to DuplicatePages are left unchanged here.
        /// </summary>
        protected override void OnIsPageIndexLabelVisibleChanged()
        {
            base.OnIsPageIndexLabelVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsPageIndexLabelVisible = IsPageIndexLabelVisible;
            }
        }

        protected override void OnIsDetailCategoryOnlyReturnedOrDiscountVisibleChanged()
        {
            base.OnIsDetailCategoryOnlyReturnedOrDiscountVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsDetailCategoryOnlyReturnedOrDiscountVisible = IsDetailCategoryOnlyReturnedOrDiscountVisible;
            }
        }

        protected override void OnIsPageNumVisibleChanged()
        {
            base.OnIsPageNumVisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsPageNumVisible = IsPageNumVisible;
            }
        }

        /// <summary>
        /// The numbered pairs from here to the end, total titles, consumption tax titles, total
        /// amounts and consumption taxes, each come as 1 and 2 with one handler per member;
        /// changing a 1 flag never touches the matching 2 flag on the children.
        /// </summary>
        protected override void OnIsTotalTitleByTax1VisibleChanged()
        {
            base.OnIsTotalTitleByTax1VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsTotalTitleByTax1Visible = IsTotalTitleByTax1Visible;
            }
        }

        protected override void OnIsTotalTitleByTax2VisibleChanged()
        {
            base.OnIsTotalTitleByTax2VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsTotalTitleByTax2Visible = IsTotalTitleByTax2Visible;
            }
        }

        protected override void OnIsConsumptionTaxTitle1VisibleChanged()
        {
            base.OnIsConsumptionTaxTitle1VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsConsumptionTaxTitle1Visible = IsConsumptionTaxTitle1Visible;
            }
        }

        protected override void OnIsConsumptionTaxTitle2VisibleChanged()
        {
            base.OnIsConsumptionTaxTitle2VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsConsumptionTaxTitle2Visible = IsConsumptionTaxTitle2Visible;
            }
        }

        protected override void OnIsTotalAmountByTax1VisibleChanged()
        {
            base.OnIsTotalAmountByTax1VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsTotalAmountByTax1Visible = IsTotalAmountByTax1Visible;
            }
        }

        protected override void OnIsTotalAmountByTax2VisibleChanged()
        {
            base.OnIsTotalAmountByTax2VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsTotalAmountByTax2Visible = IsTotalAmountByTax2Visible;
            }
        }

        protected override void OnIsConsumptionTax1VisibleChanged()
        {
            base.OnIsConsumptionTax1VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsConsumptionTax1Visible = IsConsumptionTax1Visible;
            }
        }

        /// <summary>
        /// Last of the forwarded flags; like the others, its value reaches a child only if that
        /// child is in Forms when the flag changes and IsLoading is off.
        /// </summary>
        protected override void OnIsConsumptionTax2VisibleChanged()
        {
            base.OnIsConsumptionTax2VisibleChanged();

            if (IsLoading)
            {
                return;
            }

            foreach (FormViewModel viewModel in Forms)
            {
                viewModel.IsConsumptionTax2Visible = IsConsumptionTax2Visible;
            }
        }
    }
}
