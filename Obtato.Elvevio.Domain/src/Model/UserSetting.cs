/*
 * Per-user settings holding the selected Menu. Any ValueChanged raised by the Menu is passed on as
 * a ValueChanged for Menu, so one subscription on the settings object sees edits made inside the
 * menu.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Obtato.Elvevio.Domain.Logic;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// ユーザ設定
    /// </summary>
    /// <remarks>
    /// 変更する機会は少なくストレージに保存する必要の無い定義内容を持つ
    /// 王都で他のユーザの設定を入手して実行することは無さと思うのでユーザ毎に定義する
    /// </remarks>
    [Serializable]
    public class UserSetting : INotifyPropertyChanged, INotifyValueChanged
    {

        /// <summary>
        /// 選択メニュー
        /// </summary>
        private Menu _menu;

        /// <summary>
        /// 選択メニュー
        /// </summary>
        public Menu Menu
        {
            get
            {
                return _menu;
            }
            set
            {
                // Assigning the instance already held does nothing, so no second handler is
                // attached to it.
                if (this._menu != value)
                {
                    this._menu = value;
                    if (_menu != null)
                    {
                        // The handler captures this object, so the menu keeps a reference to these
                        // settings while subscribed; a null menu gets no handler.
                        _menu.ValueChanged += (sender, e) => OnValueChanged(nameof(Menu));
                    }
                    OnPropertyChanged(nameof(Menu));
                    // Raised after subscribing, so the replacement itself is reported once as a
                    // Menu change.
                    OnValueChanged(nameof(Menu));
                }
            }
        }

        /// <summary>
        /// プロパティ通知
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ通知
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        private void OnPropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        /// <summary>
        /// 値の変更を通知する
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// 値の変更を通知する
        /// </summary>
        /// <param name="propertyName">The name of the property which value is changed.</param>
        private void OnValueChanged(String propertyName)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, new ValueChangedEventArgs(propertyName));
            };
        }

        public UserSetting()
        {
            // Assigned through the property rather than the field, so the new menu's ValueChanged
            // is forwarded from the start; the events raised here reach no one, since nobody can
            // subscribe before the constructor returns.
            Menu = new Menu();
        }
    }
}
