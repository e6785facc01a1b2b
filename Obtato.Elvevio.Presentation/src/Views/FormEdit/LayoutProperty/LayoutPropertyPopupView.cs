/*
 * Puts keyboard focus back where it was when this popup window is reactivated. When focus leaves
 * the window entirely, OnLostKeyboardFocus remembers the element that had it and makes the window
 * its own logical focused element. OnActivated then finds the window focused and gives focus back
 * to that element if it is still visible, or otherwise to the window itself.
 */
namespace Obtato.Elvevio.Presentation.Views.FormEdit.LayoutProperty
{
	using System;
    using System.Windows;
	using System.Windows.Input;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// LayoutPropertyPopupView.xaml の相互作用ロジック
	/// </summary>
	public partial class LayoutPropertyPopupView : Window
    {
		/// <summary>
		/// Set only when keyboard focus leaves the window; while it is null, activation focuses the
		/// window itself.
		/// </summary>
		private UIElement _lastFocused;

        public LayoutPropertyPopupView()
        {
            InitializeComponent();
        }

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if (!e.Cancel)
			{
				// Reached only when no handler cancelled the close.
				Keyboard.Focus(this.MainScroll);
			}
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);

			var focused = FocusManager.GetFocusedElement(this) as UIElement;
			if (focused == this)
			{
				// Windowにフォーカスが戻って来た時はさっきまでフォーカスを持っていたコントロールを再度フォーカスします。
				// ただし、それがIsVisibleでなくなってたらWindowにフォーカスを当てます。

				if (_lastFocused != null && _lastFocused.IsVisible)
				{
					_lastFocused.Focus();
				}
				else
				{
					this.Focus();
				}
			}
			else if (focused != null)
			{
				if (!focused.IsVisible)
				{
					// Windowにフォーカスが戻って来た時はさっきまでフォーカスを持っていたコントロールを再度フォーカスします。
					// ただし、それがIsVisibleでなくなってたらWindowにフォーカスを当てます。
					this.Focus();
				}
				else
				{
					// FocusManager.GetFocusedElement(this)が直前までいたコントロールなのでなにもしません
				}
			}
		}

		protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnLostKeyboardFocus(e);

			// フォーカスが外れた時、一度だけWindowのタイトルバーなどにフォーカスが移ります。 
			// いったん移った後は再度フォーカスが外れる事はありません。
			// OnActivatedを呼ぶ都合上、flgを用意しOnActivatedで判定するのではなく、ここで判定してしまいます
			if (this.IsKeyboardFocusWithin)// 自身か孫以下すべてにKeyboardのFocusがある場合
			{
				// OldFocusがこのフォームの場合、アプリの外部から最初にActivatedされたケースです。
				// その時はそのままfocusを与えます。
				return;
			}

			//OldFocusがこのフォームならnullを入れないようにする
			if (e.OldFocus != this)
			{
				// A non-UIElement old focus becomes null here, which OnActivated treats like a
				// hidden element.
				_lastFocused = e.OldFocus as UIElement;
			}

			// Setting the window as its own logical focus makes the next OnActivated take the
			// focused == this branch.
			FocusManager.SetFocusedElement(this, this);
		}
	}
}
