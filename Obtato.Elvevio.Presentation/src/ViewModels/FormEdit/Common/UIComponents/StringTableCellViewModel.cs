/*
 * A table cell that mirrors Data, StringPrefix and StringSuffix with its input control when that
 * control implements IStringFormat. Values flow both ways. A set on the cell first pushes the new
 * value to the child in a Changing hook and only then stores and announces it.
 * OnInputControlChanged pulls the child's current values into the cell. IsLoading is raised during
 * that pull so the hooks do not write the same values back.
 */
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Obtato.Elvevio.Domain.Model;
using System.ComponentModel;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 文字列テーブルセルViewModel
    /// </summary>
    public class StringTableCellViewModel : TableCellViewModel, IStaticText, IData, IStringFormat
    {
        #region フィールド

        /// <summary>
        /// データ変更通知変数
        /// </summary>
        private static PropertyChangedEventArgs _dataFormChangeArgs = ObservableHelper.CreateArgs<StringTableCellViewModel>(x => x.Data);

        /// <summary>
        /// 書式前部区切文字変更通知変数
        /// </summary>
        private static PropertyChangedEventArgs _stringPrefixChangeArgs = ObservableHelper.CreateArgs<StringTableCellViewModel>(x => x.StringPrefix);

        /// <summary>
        /// 書式後部区切文字変更通知変数
        /// </summary>
        private static PropertyChangedEventArgs _stringSuffixChangeArgs = ObservableHelper.CreateArgs<StringTableCellViewModel>(x => x.StringSuffix);

        /// <summary>
        /// データ
        /// </summary>
        private ValueWrapper<string> _data = new ValueWrapper<string>();

        /// <summary>
        /// 書式前部区切文字
        /// </summary>
        private string _stringPrefix;

        /// <summary>
        /// 書式後部区切文字
        /// </summary>
        private string _stringSuffix;

        #endregion
        #region プロパティ

        /// <summary>
        /// データ
        /// </summary>
        public ValueWrapper<string> Data
        {
            get { return _data; }
            set
            {
                // Reference comparison on the wrapper: setting the same wrapper object again
                // neither pushes to the child nor raises PropertyChanged.
                if (_data != value)
                {
                    // The child gets the new value before the cell's field changes, so if the
                    // child's setter throws, the cell keeps its old value and raises no
                    // notification.
                    OnDataChanging(_data, value);
                    _data = value;
                    NotifyPropertyChanged(_dataFormChangeArgs);
                }
            }
        }

        /// <summary>
        /// 書式前部区切文字
        /// </summary>
        public string StringPrefix
        {
            get { return _stringPrefix; }
            set
            {
                if (_stringPrefix != value)
                {
                    OnStringPrefixChanging(_stringPrefix, value);
                    _stringPrefix = value;
                    NotifyPropertyChanged(_stringPrefixChangeArgs);
                }
            }
        }

        /// <summary>
        /// 書式後部区切文字
        /// </summary>
        public string StringSuffix
        {
            get { return _stringSuffix; }
            set
            {
                if (_stringSuffix != value)
                {
                    OnStringSuffixChanging(_stringSuffix, value);
                    _stringSuffix = value;
                    NotifyPropertyChanged(_stringSuffixChangeArgs);
                }
            }
        }

        #endregion
        #region メソッド

        protected override void OnInputControlChanged()
        {
            base.OnInputControlChanged();

            // Without an IStringFormat control the cell keeps whatever values it already had.
            var child = InputControl as IStringFormat;
            if (child == null)
            {
                return;
            }

            // 値の同期(相手側は反映させない)
            IsLoading = true;
            // The cell now holds the same wrapper object the child returned, so edits made to its
            // Value through either side are seen by both.
            Data = child.Data;
            StringPrefix = child.StringPrefix;
            StringSuffix = child.StringSuffix;
            IsLoading = false;
        }


        /// <summary>
        /// データが変更予定の時
        /// </summary>
        protected virtual void OnDataChanging(ValueWrapper<string> oldValue, ValueWrapper<string> newValue)
        {
            // While OnInputControlChanged is copying values from the child, pushing them back
            // would only hand the child what it already holds.
            if (IsLoading) { return; }

            // With no input control, or one without IStringFormat, only the cell changes.
            var child = InputControl as IStringFormat;
            if (child != null)
            {
                child.Data = newValue;
            }
        }

        /// <summary>
        /// 書式前部区切文字が変更予定の時
        /// </summary>
        protected virtual void OnStringPrefixChanging(string oldValue, string newValue)
        {
            if (IsLoading) { return; }
            var child = InputControl as IStringFormat;
            if (child != null)
            {
                child.StringPrefix = newValue;
            }
        }

        /// <summary>
        /// 書式後部区切文字が変更予定の時
        /// </summary>
        protected virtual void OnStringSuffixChanging(string oldValue, string newValue)
        {
            if (IsLoading) { return; }
            var child = InputControl as IStringFormat;
            if (child != null)
            {
                child.StringSuffix = newValue;
            }
        }

        #endregion
    }
}
