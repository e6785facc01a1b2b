/*
 * Holds the controls placed on a page in an observable list. PropertyChanged is raised only when
 * that list is replaced as a whole. Adding or removing a control is reported by the collection's
 * own CollectionChanged, not by this class.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// 署名欄などを配置するための領域です。
	/// （社印などの編集を想定しています。）
	/// </summary>
	[System.SerializableAttribute()]
	public class FirstPage : INotifyPropertyChanged
	{
		#region フィールド
		private ObservableCollection<LayoutControlBase> _Controls;
		/// <summary>
		/// Kept out of serialization, so a deserialized page starts with no subscribers.
		/// </summary>
		[NonSerialized]
		private System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
		#endregion

		#region コンストラクタ
		public FirstPage()
		{
			Controls = new ObservableCollection<LayoutControlBase>();
		}
		#endregion

		#region プロパティ(公開)
		/// <summary>
		/// 表示するコントロールを取得します。
		/// </summary>
		public ObservableCollection<LayoutControlBase> Controls
		{
			get { return this._Controls; }
			set
			{
				// Reference comparison: assigning the same collection instance again raises
				// nothing.
				if (this._Controls != value)
				{
					this._Controls = value;
					this.OnPropertyChanged("Controls");
				}
			}
		}
		#endregion

		#region イベント(公開)
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { this._propertyChanged += value; }
			remove { this._propertyChanged -= value; }
		}
		#endregion

		#region メソッド(保護)
		protected void OnPropertyChanged(string propertyName)
		{
			if (this._propertyChanged != null)
				this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
