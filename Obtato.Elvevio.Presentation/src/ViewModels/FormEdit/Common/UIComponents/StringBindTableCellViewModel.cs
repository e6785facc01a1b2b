/*
 * Table cell that mirrors the string-format settings of its InputControl: data, prefix and suffix.
 * When the input control changes, its values are copied into this cell while IsLoading is set.
 * After that, each edit here is pushed to the control through the Changing hooks, which run before
 * the field is updated.
 */
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using System.ComponentModel;
using System.Windows;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
   public class StringBindTableCellViewModel : TableCellViewModel, IBindingData, IData, IStringFormat
   {
      #region observe property

      /// <summary>
      /// Starts with a newly constructed wrapper, so Data has a value before any input control is
      /// attached.
      /// </summary>
      private ValueWrapper<string> _data = new ValueWrapper<string>();
      public ValueWrapper<string> Data
      {
         get { return _data; }
         set
         {
            if (_data != value)
            {
               OnDataChanging(_data, value);
               _data = value;
               NotifyPropertyChanged(_dataFormChangeArgs);
            }
         }
      }

      private string _stringPrefix;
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


      private string _stringSuffix;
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
      #region protected method

      /// <summary>
      /// Does nothing beyond the base when the new control does not implement IStringFormat, so the
      /// cell keeps its previous values.
      /// </summary>
      protected override void OnInputControlChanged()
      {
         base.OnInputControlChanged();

         if (!(InputControl is IStringFormat item))
            return;

         // IsLoading makes the three Changing hooks return early, so values read from the control
         // are not written straight back into it.
         IsLoading = true;
         Data = item.Data;
         StringPrefix = item.StringPrefix;
         StringSuffix = item.StringSuffix;
         IsLoading = false;
      }

      /// <summary>
      /// Forwards the new value to the input control only outside loading and only when the control
      /// implements IStringFormat; otherwise the change stays in this cell.
      /// </summary>
      protected virtual void OnDataChanging(ValueWrapper<string> oldValue, ValueWrapper<string> newValue)
      {
         if (IsLoading)
            return;

         if (InputControl is IStringFormat item)
         {
            item.Data = newValue;
         }
      }

      /// <summary>
      /// Same rule as OnDataChanging, applied to the prefix.
      /// </summary>
      protected virtual void OnStringPrefixChanging(string oldValue, string newValue)
      {
         if (IsLoading)
            return;

         if (InputControl is IStringFormat item)
         {
            item.StringPrefix = newValue;
         }
      }

      /// <summary>
      /// Same rule as OnDataChanging, applied to the suffix.
      /// </summary>
      protected virtual void OnStringSuffixChanging(string oldValue, string newValue)
      {
         if (IsLoading)
            return;

         if (InputControl is IStringFormat item)
         {
            item.StringSuffix = newValue;
         }
      }

      #endregion

      #region change args

      private static PropertyChangedEventArgs _dataFormChangeArgs = ObservableHelper.CreateArgs<StringBindTableCellViewModel>(x => x.Data);
      private static PropertyChangedEventArgs _stringPrefixChangeArgs = ObservableHelper.CreateArgs<StringBindTableCellViewModel>(x => x.StringPrefix);
      private static PropertyChangedEventArgs _stringSuffixChangeArgs = ObservableHelper.CreateArgs<StringBindTableCellViewModel>(x => x.StringSuffix);

      #endregion
   }
}
