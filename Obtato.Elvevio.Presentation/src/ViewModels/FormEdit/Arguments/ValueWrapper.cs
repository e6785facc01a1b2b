/*
 * Wraps one value so its changes can be observed and vetoed. Setting Value first raises
 * ValueChanging with the old and new values; if a handler leaves Cancel set, the field stays
 * unchanged and nothing else fires. Otherwise the value is stored, then ValueChanged and
 * PropertyChanged for "Value" are raised in that order. The two event-args classes carry the old
 * and new values to handlers.
 */
using System;
using System.ComponentModel;
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments
{
  /// <summary>
  /// undoの要素の値を保持するためのクラスです
  /// </summary>
  /// <typeparam name="T">保持する値の型</typeparam>
  public sealed class ValueWrapper<T> : INotifyPropertyChanged
  {
    // 要素の値
    private T _value;

    /// <summary>
    /// 要素の値
    /// </summary>
    [Hierarchy(StatusType = TargetType.Stop)]
    public T Value
    {
      get { return _value; }
      set
      {
        // Captured before the store so both events can report it.
        var oldValue = this._value;

        // There is no equality check, so assigning the current value still raises all three events
        // unless cancelled.
        if (this.OnValueChanging(oldValue, value))
          return;

        // Stored before ValueChanged, so its handlers already read the new value through Value.
        this._value = value;
        this.OnValueChanged(oldValue, value);
        this.OnPropertyChanged(@"Value");
      }
    }

    #region ValueChanging
    /// <summary>
    /// 値の変更前に発生します
    /// </summary>
    public event EventHandler<ValueChangingEventArgs<T>> ValueChanging;

    // 値の変更前の通知
    private bool OnValueChanging(T oldValue, T newValue)
    {
      // With no subscriber a change is never cancelled.
      if (this.ValueChanging == null)
        return false;

      ValueChangingEventArgs<T> e = new ValueChangingEventArgs<T>(oldValue, newValue);

      // All subscribers share one args object, so the final Cancel is whatever the last handler
      // left; a later handler can reset it to false.
      this.ValueChanging(this, e);

      return e.Cancel;
    }
    #endregion

    #region ValueChanged
    /// <summary>
    /// 値の変更後に発生します
    /// </summary>
    public event EventHandler<ValueChangedEventArgs<T>> ValueChanged;

    // 値の変更後の通知
    private void OnValueChanged(T oldValue, T newValue)
    {
      // Skipped when nobody subscribes; no args object is created.
      if (this.ValueChanged == null)
        return;

      ValueChangedEventArgs<T> e = new ValueChangedEventArgs<T>(oldValue, newValue);

      this.ValueChanged(this, e);
    }
    #endregion

    #region PropertyChanged
    /// <summary>
    /// プロパティの値の変更後に発生します
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    // プロパティの値の変更後の通知
    private void OnPropertyChanged(string propertyName)
    {
      // Same pattern as ValueChanged: args are built only when a subscriber exists.
      if (this.PropertyChanged == null)
        return;

      PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);

      this.PropertyChanged(this, e);
    }
    #endregion
  }

  /// <summary>
  /// ValueWrapperのValueプロパティの値が変更前に対する引数クラスです
  /// </summary>
  /// <typeparam name="T">保持する値の型</typeparam>
  public class ValueChangingEventArgs<T> : CancelEventArgs
  {
    /// <summary>
    /// Valueの値を使用して初期化します
    /// </summary>
    /// <param name="oldValue">変更前のValueの値</param>
    /// <param name="newValue">変更後のValueの値</param>
    public ValueChangingEventArgs(T oldValue, T newValue)
    {
      // Both values are only stored, for handlers to read.
      this.OldValue = oldValue;
      this.NewValue = newValue;
    }

    /// <summary>
    /// 変更前のValueの値を取得します
    /// </summary>
    public T OldValue { get; private set; }

    /// <summary>
    /// 変更後のValueの値を取得します
    /// </summary>
    public T NewValue { get; private set; }
  }

  /// <summary>
  /// ValueWrapperのValueプロパティの値が変更後に対する引数クラスです
  /// </summary>
  /// <typeparam name="T">保持する値の型</typeparam>
  public class ValueChangedEventArgs<T> : EventArgs
  {
    /// <summary>
    /// Valueの値を使用して初期化します
    /// </summary>
    /// <param name="oldValue">変更前のValueの値</param>
    /// <param name="newValue">変更後のValueの値</param>
    public ValueChangedEventArgs(T oldValue, T newValue)
    {
      // Both values are only stored, for handlers to read.
      this.OldValue = oldValue;
      this.NewValue = newValue;
    }

    /// <summary>
    /// 変更前のValueの値を取得します
    /// </summary>
    public T OldValue { get; private set; }

    /// <summary>
    /// 変更後のValueの値を取得します
    /// </summary>
    public T NewValue { get; private set; }
  }
}
