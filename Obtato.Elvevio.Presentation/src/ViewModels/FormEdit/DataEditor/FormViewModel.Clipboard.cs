/*
 * Keeps a row clipboard for the form's item list and applies it to FormItems, along with page
 * navigation and the form's header and total fields. Copy and cut selections live in CopyFormItems
 * and CutFormItems, and UpdateCopyCutStatus turns their counts into IsRowCopying and IsRowCutting,
 * which decide what GetItemsForPaste returns. Most row edits follow the same order: change
 * FormItems, call NotifiedItemRowTypeChanged, clear the clipboard where needed, recalculate totals
 * with IsLoading raised, then call UpdateFormPages(true). Each row's DataIndex is used directly as
 * its position in FormItems.
 */
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;
using ICommand = System.Windows.Input.ICommand;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Domain.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor
{
    /// <summary>
    /// FormViewModel
    /// </summary>
    public partial class FormViewModel : MainContentViewModel
    {
        /// <summary>
        /// 切り取りに追加するボタンコマンド
        /// </summary>        
        public ICommand AddCutClipboardCommand { get; private set; }
        /// <summary>
        /// 切り取りから削除するボタンコマンド
        /// </summary>        
        public ICommand RemoveCutClipboardCommand { get; private set; }
        /// <summary>
        /// コピーをリセットするボタンコマンド
        /// </summary>        
        public ICommand ResetClipboardCommand { get; private set; }
        /// <summary>
        /// 押された行を削除するボタンコマンド
        /// </summary>        
        public ICommand RemoveFormItemRowsCommand { get; private set; }
        /// <summary>
        /// Ctrl-Vで押された行に切取した行を移動するボタンコマンド
        /// </summary>        
        public ICommand PasteFormItemRowsCommand { get; private set; }
        /// <summary>
        /// 押された行に新しい行を挿入するボタンコマンド
        /// </summary>        
        public ICommand InsertFormItemRowsCommand { get; private set; }
        /// <summary>
        /// 挿入で押された行にコピーした行を移動するボタンコマンド
        /// </summary>        
        public ICommand InsertCopyItemRowsCommand { get; private set; }
        /// <summary>
        /// 挿入で押された行に切取した行を移動するボタンコマンド
        /// </summary>        
        public ICommand InsertCutItemRowsCommand { get; private set; }
        /// <summary>
        /// ページを再更新するボタンコマンド
        /// </summary>        
        public ICommand RefreshItemRowsCommand { get; private set; }
        /// <summary>
        /// お客様（郵便番号）候補のリストを表示コマンド
        /// </summary>        
        public ICommand ShowCustomerCandidateCommand { get; private set; }
        /// <summary>
        /// 摘要候補のリストを表示コマンド
        /// </summary>        
        public ICommand ShowAbstractCandidateCommand { get; private set; }
        /// <summary>
        /// 担当者候補のリストを表示コマンド
        /// </summary>        
        public ICommand ShowSalesPersonCandidateCommand { get; private set; }
        /// <summary>
        /// 候補のリストを表示コマンド
        /// </summary>        
        public ICommand ShowQuoteSubjectCandidateCommand { get; private set; }
        /// <summary>
        /// 候補のリストを表示コマンド
        /// </summary>        
        public ICommand ShowQuoteDeliveryDueDateCandidateCommand { get; private set; }
        /// <summary>
        /// 候補のリストを表示コマンド
        /// </summary>        
        public ICommand ShowQuoteDealProcessCandidateCommand { get; private set; }
        /// <summary>
        /// 候補のリストを表示コマンド
        /// </summary>        
        public ICommand ShowQuoteDeliveryPlaceCandidateCommand { get; private set; }
        /// <summary>
        /// 見積期限候補のリストを表示コマンド
        /// </summary>        
        public ICommand ShowQuoteExpirationDateCandidateCommand { get; private set; }

        /// <summary>
        /// The obj argument is ignored; saving is handed on to the Founder's
        /// AfterTheFormIsSavedCommand with a null parameter.
        /// </summary>
        private void SaveFormData(object obj)
        {
            // 帳票データを保存しました
            this.Founder.AfterTheFormIsSavedCommand.Execute(null);
        }

        private bool CanMoveNextPage(object obj)
        {
            // Enabled only when a page follows the current one: with 3 pages and the current page
            // at index 2, 2 + 1 < 3 is false.
            return Pages.IndexOf(CurrentPage) + 1 < Pages.Count();
        }

        private void MoveNextPage(object obj)
        {
            // Repeats the CanMoveNextPage test, so running the command directly on the last page
            // does nothing.
            var index = Pages.IndexOf(CurrentPage) + 1;
            if (index >= Pages.Count())
                return;

            // Every page reached here must be a FormSectionsViewModel, because the cast throws
            // otherwise; its tables are refreshed after the switch.
            CurrentPage = Pages[index];
            ((FormSectionsViewModel)CurrentPage).UpdateTables();
        }

        private bool CanMovePreviousPage(object obj)
        {
            // On the first page IndexOf gives 0, so index is -1 and the command is disabled.
            var index = Pages.IndexOf(CurrentPage) - 1;
            return index < Pages.Count() && !(index < 0);
        }

        private void MovePreviousPage(object obj)
        {
            var index = Pages.IndexOf(CurrentPage) - 1;
            if (index >= Pages.Count() || index < 0)
                return;

            CurrentPage = Pages[index];
            ((FormSectionsViewModel)CurrentPage).UpdateTables();
        }

        /// <summary>
        /// ページを再更新
        /// </summary>
        /// <param name="obj"></param>
        private void RefreshItemRows(object obj)
        {
            // Rebuilds the pages with the same UpdateFormPages(true) call that ends each row edit
            // below.
            UpdateFormPages(true);
        }

        /// <summary>
        /// The row list that every clipboard, insert and delete operation edits, using each row's
        /// DataIndex as the position.
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ObservableCollection<FormItemRowDataViewModel> FormItems { get { return this._formItems; } }

        public TableRowCountArgs TableRowCount { get; set; }

        /// <summary>
        /// Turns every Return row above rowData back into Normal, leaving rowData and the rows
        /// after it unchanged. For example, [Return, Normal, Return, rowData, Return] becomes
        /// [Normal, Normal, Normal, rowData, Return]. If rowData is not in FormItems, every Return
        /// row is changed.
        /// </summary>
        private void NotifiedItemRowTypeChanged(FormItemRowDataViewModel rowData)
        {
            // The flag works as a guard: while it is false, for example during the loop below, any
            // call returns at once, and setting ItemType inside the loop cannot start a second
            // pass.
            if (!this.IsNotifiedItemRowTypeChanged)
                return;

            IsNotifiedItemRowTypeChanged = false;
            // Setting the flag back to true afterwards is needed, or every later call would skip
            // the normalisation.
            foreach (FormItemRowDataViewModel itemRowValue in FormItems)
            {
                if (itemRowValue == rowData)
                    break;

                if (itemRowValue.ItemType == ItemType.Return)
                    itemRowValue.ItemType = ItemType.Normal;
            }
            IsNotifiedItemRowTypeChanged = true;
        }

        #region コピー・切り取り・貼り付け

        private void UpdateCopyCutStatus()
        {
            // The flags come only from the list counts, and their setters raise change
            // notifications only when the value actually changes.
            IsRowCopying = this.CopyFormItems.Count != 0;
            IsRowCutting = this.CutFormItems.Count != 0;
        }

        /// <summary>
        /// ResetClipboard first clears both lists, so copying a row replaces any earlier copy and
        /// cancels any cut. Through this method the copy list holds one row.
        /// </summary>
        private void AddCopyClipboard(FormItemRowDataViewModel rowData)
        {
            ResetClipboard(null);
            rowData.IsCopying = true;
            CopyFormItems.Add(rowData);
            UpdateCopyCutStatus();
        }

        /// <summary>
        /// A null rowData clears the whole copy list. Otherwise one row is removed, and its
        /// IsCopying flag is cleared even if it was not in the list.
        /// </summary>
        private void RemoveCopyClipboard(FormItemRowDataViewModel rowData)
        {
            if (rowData == null)
            {
                foreach (var item in CopyFormItems)
                    item.IsCopying = false;

                CopyFormItems.Clear();
            }
            else
            {
                CopyFormItems.Remove(rowData);
                rowData.IsCopying = false;
            }
            UpdateCopyCutStatus();
        }

        /// <summary>
        /// Same as AddCopyClipboard for cuts: both lists are cleared first, so only the single cut
        /// row remains selected.
        /// </summary>
        private void AddCutClipboard(FormItemRowDataViewModel rowData)
        {
            ResetClipboard(null);
            rowData.IsCutting = true;
            CutFormItems.Add(rowData);
            UpdateCopyCutStatus();
        }

        /// <summary>
        /// A null rowData clears every cut row. Otherwise only the given row is taken out and
        /// unmarked.
        /// </summary>
        private void RemoveCutClipboard(FormItemRowDataViewModel rowData)
        {
            if (rowData == null)
            {
                foreach (var item in CutFormItems)
                    item.IsCutting = false;

                CutFormItems.Clear();
            }
            else
            {
                CutFormItems.Remove(rowData);
                rowData.IsCutting = false;
            }
            UpdateCopyCutStatus();
        }

        private void ResetClipboard(object obj)
        {
            // Loops over ToArray snapshots, so the enumeration stays valid even if a list changes
            // while the row flags are being cleared.
            foreach (var item in CopyFormItems.ToArray())
                item.IsCopying = false;

            foreach (var item in CutFormItems.ToArray())
                item.IsCutting = false;

            // IsRowCopying and IsRowCutting are recomputed after both lists are cleared.
            CopyFormItems.Clear();
            CutFormItems.Clear();
            UpdateCopyCutStatus();
        }

        /// <summary>
        /// Returns the live list itself. Code that adds to it directly does not update IsRowCopying
        /// until UpdateCopyCutStatus runs.
        /// </summary>
        public List<FormItemRowDataViewModel> CopyFormItems { get { return this._copyFormItems; } }

        public List<FormItemRowDataViewModel> CutFormItems { get { return this._cutFormItems; } }

        #endregion

        #region 行を操作

        /// <summary>
        /// Deletes the row and also drops it from both clipboard lists, so a deleted row cannot be
        /// pasted or inserted later. Totals and pages are then rebuilt.
        /// </summary>
        private void RemoveFormItemRows(FormItemRowDataViewModel target)
        {
            FormItems.Remove(target);
            if (this.CopyFormItems.Contains(target))
                this.CopyFormItems.Remove(target);
            if (this.CutFormItems.Contains(target))
                this.CutFormItems.Remove(target);
            UpdateCopyCutStatus();
            // 行削除したので合計計算する
            IsLoading = true;
            CalculateTotalPrice();
            IsLoading = false;

            UpdateFormPages(true);
        }

        /// <summary>
        /// Cut takes priority over copy. For a cut, the result is a deferred query over
        /// CutFormItems in list order, so it returns the original row objects and reads the list
        /// again each time it is enumerated. For a copy, clones are made at once, so pasting never
        /// reuses the original rows. The method returns null when neither flag is set.
        /// </summary>
        IEnumerable<FormItemRowDataViewModel> GetItemsForPaste()
        {
            if (IsRowCutting)
            {
                return CutFormItems.OrderBy(i => CutFormItems.IndexOf(i));
            }
            else if (IsRowCopying)
            {
                // Each clone is a separate object, so the copied rows stay unchanged and can be
                // pasted again.
                var items = CopyFormItems.OrderBy(i => CopyFormItems.IndexOf(i));

                var res = new List<FormItemRowDataViewModel>();
                foreach (var item in items)
                {
                    // 貼り付け先ポインターである場合、既存のオブジェクトを破損しないよう、コピーを作成
                    res.Add(item.Clone() as FormItemRowDataViewModel);
                }
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Which paste runs depends on the flags rather than on the lists. A cut paste clears the
        /// clipboard, while a copy paste leaves it set. Totals are recalculated again here after
        /// whichever paste ran.
        /// </summary>
        private void PasteFormItemRows(FormItemRowDataViewModel target)
        {
            if (IsRowCopying)
            {
                PasteCopiedItemRows(target);
            }

            if (IsRowCutting)
            {
                PasteCuttedItemRows(target);
            }

            // 行移動したので合計計算する
            IsLoading = true;
            CalculateTotalPrice();
            IsLoading = false;
        }

        /// <summary>
        /// Writes over the rows at the target with the cut rows and removes them from their old
        /// places. Example with [A,B,C,D,E], cut [B] at index 1, and target D at index 3:
        /// RemoveAt(3) gives [A,B,C,E], B is removed to give [A,C,E], 1 &lt; 3 makes diff 1, and B
        /// is inserted at index 2 to give [A,C,B,E].
        /// </summary>
        private void PasteCuttedItemRows(FormItemRowDataViewModel target)
        {
            int dataStartIndex = target.DataIndex;
            int diff = 0;

            // 挿入先から切取行数分を削除
            var items = GetItemsForPaste();
            // Removes one row at the target position for each cut row and stops at the end of the
            // list. If a removed row is itself a cut row, the later Remove finds nothing and the
            // row is simply inserted again.
            foreach (var item in items)
            {
                if (dataStartIndex >= this.FormItems.Count)
                    break;
                this.FormItems.RemoveAt(dataStartIndex);
            }

            // 挿入する
            foreach (var item in items.Reverse())
            {
                // diff keeps growing because every cut row that came before the target closes a
                // gap above it once removed. Inserting in reverse at a falling index keeps the cut
                // order: cutting [A,B] onto D in [A,B,C,D,E] gives [C,A,B].
                FormItems.Remove(item);
                if (item.DataIndex < dataStartIndex)
                    diff++;
                FormItems.Insert(dataStartIndex - diff, item);
            }
            // First() throws on an empty sequence, so this needs at least one cut row, which the
            // IsRowCutting check in PasteFormItemRows ensures.
            NotifiedItemRowTypeChanged(items.First());

            // Must come after the last use of items, because the cut query is deferred and would
            // be empty once CutFormItems is cleared.
            ResetClipboard(null);
            IsLoading = true;
            CalculateTotalPrice();
            IsLoading = false;
            UpdateFormPages(true);
        }

        /// <summary>
        /// Writes clones over the rows at the target. Example with [A,B,C,D], copy [B], and target
        /// C at index 2: RemoveAt(2) gives [A,B,D], and inserting the clone at 2 gives [A,B,B',D].
        /// The clipboard is kept, so the same copy can be pasted again.
        /// </summary>
        private void PasteCopiedItemRows(FormItemRowDataViewModel target)
        {
            int dataStartIndex = target.DataIndex;

            // 挿入先からコピー行数分を削除
            var items = GetItemsForPaste();
            for (int i = 0; i < items.Count(); i++)
            {
                if (dataStartIndex >= this.FormItems.Count)
                    break;
                this.FormItems.RemoveAt(dataStartIndex);
            }

            // 挿入する
            foreach (var item in items.Reverse())
            {
                // Inserting the reversed items at a fixed index leaves them in their original
                // order.
                FormItems.Insert(dataStartIndex, item);
            }

            NotifiedItemRowTypeChanged(items.First());

            IsLoading = true;
            CalculateTotalPrice();
            IsLoading = false;
            UpdateFormPages(true);
        }

        /// <summary>
        /// Adds a blank row of the layout's kind at the target's position, which moves the target
        /// and the rows below it down by one. The row is initialised and given this form as
        /// ParentContent before it goes into the list.
        /// </summary>
        private void InsertFormItemRows(FormItemRowDataViewModel target)
        {
            int dataStartIndex = target.DataIndex;
            FormItemRowDataViewModel newItem;
            if (this.Layout.FormType == FormType.Detailed)
                newItem = new FormDetailedItemRowDataViewModel();
            else
                newItem = new FormItemRowDataViewModel();
            newItem.ItemType = ItemType.Normal;
            InitializeChild(newItem);
            newItem.ParentContent = this;
            FormItems.Insert(dataStartIndex, newItem);
            NotifiedItemRowTypeChanged(newItem);
            IsLoading = true;
            CalculateTotalPrice();
            IsLoading = false;

            UpdateFormPages(true);
        }

        /// <summary>
        /// Unlike PasteCopiedItemRows, nothing is removed, because the clones go in above the
        /// target. The clipboard is then cleared, so this insert happens only once.
        /// </summary>
        private void InsertCopyItemRows(FormItemRowDataViewModel target)
        {
            int dataStartIndex = target.DataIndex;

            // 挿入する
            var items = GetItemsForPaste();
            foreach (var item in items.Reverse())
            {
                FormItems.Insert(dataStartIndex, item);
            }
            NotifiedItemRowTypeChanged(items.First());

            ResetClipboard(null);

            IsLoading = true;
            CalculateTotalPrice();
            IsLoading = false;
            UpdateFormPages(true);
        }

        /// <summary>
        /// Moves each cut row to just above the target. A row that sat above the target moves it up
        /// by one when removed, so the index is lowered. For example, with [A,B,C,D], cut [A], and
        /// target C at index 2, the result is [B,A,C,D]. AddCutClipboard keeps the cut list to one
        /// row.
        /// </summary>
        private void InsertCutItemRows(FormItemRowDataViewModel target)
        {
            int dataStartIndex = target.DataIndex;

            // 挿入する
            var items = GetItemsForPaste();
            // Reverse() buffers the whole sequence before the loop, and the clipboard is cleared
            // only after First(), so the deferred cut query is read while CutFormItems is still
            // filled.
            foreach (var item in items.Reverse())
            {
                int dataPasteStartIndex = dataStartIndex;
                if (item.DataIndex < dataPasteStartIndex)
                    dataPasteStartIndex--;

                FormItems.Remove(item);
                FormItems.Insert(dataPasteStartIndex, item);
            }
            NotifiedItemRowTypeChanged(items.First());

            ResetClipboard(null);

            IsLoading = true;
            CalculateTotalPrice();
            IsLoading = false;
            UpdateFormPages(true);
        }
        #endregion

        #region CanCommand

        private bool CanInsertCopyItemRows(object obj)
        {
            // GetItemsForPaste returns cut rows whenever IsRowCutting is set, so inserting copies
            // depends on the cut list being empty, which the Add methods ensure by resetting
            // first.
            return this.CopyFormItems.Count > 0;
        }

        private bool CanInsertCutItemRows(object obj)
        {
            return this.CutFormItems.Count > 0;
        }

        private bool CanInsertItemRows(object obj)
        {
            // Inserting a blank row is offered only when nothing is copied or cut, so it cannot be
            // enabled at the same time as the paste commands.
            return this.CopyFormItems.Count + this.CutFormItems.Count == 0;
        }

        private bool CanPasteRows(object obj)
        {
            // Enabled when either list has rows. Which paste runs is then chosen from the flags in
            // PasteFormItemRows.
            return this.CopyFormItems.Count + this.CutFormItems.Count > 0;
        }

        private bool CanRemoveCopyClipboard(object obj)
        {
            return this.CopyFormItems.Count > 0;
        }

        private bool CanRemoveCutClipboard(object obj)
        {
            return this.CutFormItems.Count > 0;
        }

        #endregion

        /// <summary>
        /// Returns the backing dictionary itself, keyed by Guid, so callers change the same
        /// instance this view model holds.
        /// </summary>
        public Dictionary<Guid, ObservableCollection<PageViewModel>> PagesDictionary
        {
            get { return _pagesDictionary; }
        }

        /// <summary>
        /// These header and total fields are getter-only and return their backing ValueWrapper
        /// fields, so the wrapper instances cannot be replaced through these properties.
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> FormNo { get { return this._formNo; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<DateTime?> FormDate { get { return this._formDate; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> Abstract { get { return this._abstract; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> BusinessName { get { return this._businessName; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> OwnZip { get { return this._ownZip; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> OwnAddress1 { get { return this._ownAddress1; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> OwnAddress2 { get { return this._ownAddress2; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> OwnTel { get { return this._ownTel; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> OwnFax { get { return this._ownFax; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> SalesPerson { get { return this._salesPerson; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> CustomerCode { get { return this._customerCode; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> CustomerName { get { return this._customerName; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> CustomerZip { get { return this._customerZip; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> CustomerAddress1 { get { return this._customerAddress1; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> CustomerAddress2 { get { return this._customerAddress2; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> CustomerTel { get { return this._customerTel; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> CustomerFax { get { return this._customerFax; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> CustomerPosition { get { return this._customerPosition; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> CustomerDepartment { get { return this._customerDepartment; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> CustomerContactPerson { get { return this._customerContactPerson; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<string> CustomerTitle { get { return this._customerTitle; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<decimal?> Total { get { return this._total; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<decimal?> ConsumptionTax { get { return this._consumptionTax; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<decimal?> GensenZeigaku {get{return this._gensenZeigaku;}}
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<decimal?> TotalWithoutTax { get { return this._totalWithoutTax; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<decimal?> RecieptPrice { get { return this._recieptPrice; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<decimal?> RecieptIncludedTax { get { return this._recieptIncludedTax; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<decimal?> PrevTotal { get { return this._prevTotal; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<decimal?> PaidMoney { get { return this._paidMoney; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<decimal?> CarryOver { get { return this._carryOver; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<decimal?> ThisBuy { get { return this._thisBuy; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        public ValueWrapper<decimal?> ThisTotal { get { return this._thisTotal; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        // 件名
        public ValueWrapper<string> QuoteSubject { get { return this._quoteSubject; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        // 納入期日
        public ValueWrapper<string> QuoteDeliveryDueDate { get { return this._quoteDeliveryDueDate; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        // 取引過程
        public ValueWrapper<string> QuoteDealProcess { get { return this._quoteDealProcess; } }
        [Hierarchy(StatusType = TargetType.Advance)]
        // 納入場所
        public ValueWrapper<string> QuoteDeliveryPlace { get { return this._quoteDeliveryPlace; } }

        /// <summary>
        /// Public, so outside code that sets it to false also turns off the Return-to-Normal pass
        /// in NotifiedItemRowTypeChanged until it is set back to true.
        /// </summary>
        public bool IsNotifiedItemRowTypeChanged
        {
            get { return _isNotifiedItemRowTypeChanged; }
            set
            {
                if (_isNotifiedItemRowTypeChanged != value)
                {
                    _isNotifiedItemRowTypeChanged = value;
                    NotifyPropertyChanged(_isNotifiedItemRowTypeChangedChangeArgs);
                }
            }
        }
        /// <summary>
        /// Can be set from outside, but UpdateCopyCutStatus overwrites it from the copy list's
        /// count after each clipboard change.
        /// </summary>
        public bool IsRowCopying
        {
            get { return _isRowCopying; }
            set
            {
                if (_isRowCopying != value)
                {
                    _isRowCopying = value;
                    NotifyPropertyChanged(_isRowCopyingChangeArgs);
                }
            }
        }
        /// <summary>
        /// Overwritten by UpdateCopyCutStatus in the same way, and GetItemsForPaste prefers cut
        /// rows whenever this is true.
        /// </summary>
        public bool IsRowCutting
        {
            get { return _isRowCutting; }
            set
            {
                if (_isRowCutting != value)
                {
                    _isRowCutting = value;
                    NotifyPropertyChanged(_isRowCuttingChangeArgs);
                }
            }
        }
    }
}
