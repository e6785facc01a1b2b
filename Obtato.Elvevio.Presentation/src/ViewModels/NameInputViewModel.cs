/*
 * Backs a dialog that asks for a name and a note, then closes with one of three outcomes. The
 * constructor builds the commands first and then seeds the bound properties, so the view starts
 * with empty fields, the input box focused and overwrite allowed. Overwrite and save-as-new are
 * enabled only while the name is non-empty, and overwrite also needs CanUpdate. Each accept path
 * stores its outcome in ElvevioMessageBoxResult before asking to close with true, while cancel
 * clears both fields, stores Cancel and asks to close with false.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;

namespace Obtato.Elvevio.Presentation.ViewModels
{
    /// <summary>
    /// Dialog that takes a layout name and note and records whether to overwrite, save as new or
    /// cancel in ElvevioMessageBoxResult.
    /// </summary>
    public class NameInputViewModel : ViewModelBaseEX
    {
        #region フィールド

        private string _item;       /// アイテム名
        private string _inputText;  /// 入力テキスト
        private string _comment;    /// 注釈
        private bool _canUpdate;    /// 上書き可能か
        private bool _isTextBoxFocus; /// 入力欄にフォーカスが当たっているかどうか

        /// <summary>
        /// Each change-args object is built once per type from a property expression and reused on
        /// every notification of that property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _itemChangeArgs = ObservableHelper.CreateArgs<NameInputViewModel>(x => x.Item);
        private static readonly PropertyChangedEventArgs _inputTextChangeArgs = ObservableHelper.CreateArgs<NameInputViewModel>(x => x.InputText);
        private static readonly PropertyChangedEventArgs _commentChangedArgs = ObservableHelper.CreateArgs<NameInputViewModel>(x => x.Comment);
        private static readonly PropertyChangedEventArgs _canUpdateChangeArgs = ObservableHelper.CreateArgs<NameInputViewModel>(x => x.CanUpdate);
        private static readonly PropertyChangedEventArgs _isTextBoxFocusChangeArgs = ObservableHelper.CreateArgs<NameInputViewModel>(x => x.IsTextBoxFocus);

        #endregion フィールド

        #region プロパティ

        /// <summary>
        /// ウィンドウタイトル
        /// </summary>
        public string WindowTitle { get; private set; }

        /// <summary>
        /// アイテム名
        /// </summary>
        public string Item
        {
            get => _item;
            set
            {
                // The inequality guard keeps a repeated assignment of the same text from raising a
                // notification.
                if (_item != value)
                {
                    _item = value;
                    NotifyPropertyChanged( _itemChangeArgs );
                }
            }
        }

        /// <summary>
        /// 入力テキスト
        /// </summary>
        public string InputText
        {
            get => _inputText;
            set
            {
                if (_inputText != value)
                {
                    _inputText = value;
                    NotifyPropertyChanged( _inputTextChangeArgs );
                }
            }
        }

        /// <summary>
        /// 注釈
        /// </summary>
        public string Comment
        {
            get => _comment;
            set
            {
                if (_comment != value)
                {
                    _comment = value;
                    NotifyPropertyChanged( _commentChangedArgs );
                }
            }
        }

        /// <summary>
        /// 上書き可能
        /// </summary>
        public bool CanUpdate
        {
            get => _canUpdate;
            set
            {
                if (_canUpdate != value)
                {
                    _canUpdate = value;
                    NotifyPropertyChanged( _canUpdateChangeArgs );
                }
            }
        }

        /// <summary>
        /// 入力欄にフォーカスが当たっているかどうか
        /// </summary>
        public bool IsTextBoxFocus
        {
            get => _isTextBoxFocus;
            set
            {
                if (_isTextBoxFocus != value)
                {
                    _isTextBoxFocus = value;
                    NotifyPropertyChanged( _isTextBoxFocusChangeArgs );
                }
            }
        }

        /// <summary>
        /// 独自メッセージボックスの結果
        /// </summary>
        public ElvevioMessageBoxResult ElvevioMessageBoxResult { get; private set; }

        #endregion プロパティ

        #region コマンド

        /// <summary>
        /// The view binds these to window events and buttons; they are created in
        /// InitializeCommandFunction, so they stay null until the constructor has called it.
        /// </summary>
        public System.Windows.Input.ICommand LoadedWindowCommand { get; private set; }
        public System.Windows.Input.ICommand CloseWindowCommand { get; private set; }
        public System.Windows.Input.ICommand UpdateButtonCommand { get; private set; }
        public System.Windows.Input.ICommand InsertButtonCommand { get; private set; }
        public System.Windows.Input.ICommand CancelCommand { get; private set; }

        #endregion コマンド

        /// <summary>
        /// コンストラクタ
        /// プロパティの初期化
        /// </summary>
        public NameInputViewModel()
        {
            InitializeCommandFunction();        // コマンド用ラムダ式構築
            WindowTitle = Presentation.Properties.Resources.ApplicationName;
            // Because _inputText starts null, setting it to an empty string counts as a change and
            // raises a notification; the same holds for Comment.
            InputText = string.Empty;
            Comment = string.Empty;
            IsTextBoxFocus = true;
            // CanUpdate starts false by default, so this assignment notifies; a caller may set it
            // back to false to leave only save-as-new available.
            CanUpdate = true;
        }


        #region コマンド定義

        /// <summary>
        /// コマンド用ラムダ式構築
        /// </summary>
        private void InitializeCommandFunction()
        {
            // ウィンドウ読込コマンド
            LoadedWindowCommand = new SimpleCommand<object, object>(x => {
                // Delegates to OnWindowLoaded and ignores the command parameter.
                OnWindowLoaded();
            });

            // ウィンドウクローズコマンド
            CloseWindowCommand = new SimpleCommand<object, object>(x => {
                OnWindowClose();
            });


            // 上書きボタンが押された時のコマンド
            UpdateButtonCommand = new SimpleCommand<object, object>(
                x => !string.IsNullOrEmpty(this.InputText) && this.CanUpdate
                , x => {
                    // Reached only when the name is non-empty and CanUpdate is true; for example,
                    // InputText "A" with CanUpdate false leaves this button disabled while
                    // save-as-new stays enabled.
                    this.ElvevioMessageBoxResult = ElvevioMessageBoxResult.Update;

                    // The result is stored before the close request, so whatever handles the
                    // closing can already read Update.
                    RaiseCloseRequest(true);
                });

            // 新規保存ボタンが押された時のコマンド
            InsertButtonCommand = new SimpleCommand<object, object>(
                x => !string.IsNullOrEmpty(this.InputText)
                , x => {
                    // Needs only a non-empty name, so it stays available even when overwriting is
                    // not allowed.
                    this.ElvevioMessageBoxResult = ElvevioMessageBoxResult.Insert;

                    RaiseCloseRequest(true);
                });

            // キャンセルボタンが押された時のコマンド
            CancelCommand = new SimpleCommand<object, object>(
                x => ExecuteCancelCommand(null));
        }

        /// <summary>
        /// キャンセルボタンが押された時の処理
        /// </summary>
        /// <param name="sender"></param>
        private void ExecuteCancelCommand(object sender)
        {
            // Clearing the name and note means a caller reading them after cancel gets empty
            // strings rather than what was typed.
            InputText = string.Empty;
            Comment = string.Empty;
            ElvevioMessageBoxResult = ElvevioMessageBoxResult.Cancel;
            // False is passed here while the accept paths pass true, so the closing side can tell
            // cancel apart from both save outcomes.
            RaiseCloseRequest(false);
        }

        #endregion コマンド定義
    }
}
