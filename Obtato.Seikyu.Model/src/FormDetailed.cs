/*
 * A billing form with an observable list of line items. Its constructors give a new form an ID (a
 * fresh Guid unless one is passed), creation and update times, empty collections, a SectionLayout,
 * Paid = false and a default Format. As a result, the collections, Layout and Format inherited
 * from FormBase are all non-null.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// 詳細つきの請求書を格納するクラスです。
	/// </summary>
	[System.SerializableAttribute()]
	public class FormDetailed : FormBillingBase, INotifyPropertyChanged
	{
		#region フィールド
		private ObservableCollection<FormDetailedItem> _Items;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// 詳細つきの請求書の初期化を行います。
		/// </summary>
		public FormDetailed()
			: this(System.Guid.NewGuid())
		{
		}
		/// <summary>
		/// idを指定して、詳細つきの請求書の初期化を行います。
		/// </summary>
		/// <param name="id">帳票ID</param>
		public FormDetailed(System.Guid id)
		{
			// Each assignment goes through a setter and raises PropertyChanged, but no handler can
			// be attached yet inside this constructor, so nothing observes these.
			this.ID = id;
			this.Items = new ObservableCollection<FormDetailedItem>();
			this.SealList = new ObservableCollection<ObservableCollection<SalesPersonSeal>>();
			// DateTime.Now is read twice, so DateCreated and DateUpdated can differ by a few
			// ticks.
			this.DateCreated = System.DateTime.Now;
			this.DateUpdated = System.DateTime.Now;
			this.Layout = new SectionLayout();
			this.OptionalDates = new ObservableCollection<System.DateTime?>();
			this.OptionalNumbers = new ObservableCollection<decimal?>();
			this.OptionalStrings = new ObservableCollection<string>();
			this.Paid = false;
			this.Format = new Format();
		}
		#endregion
		#region プロパティ(公開)
		/// <summary>
		/// 明細を取得または設定します。
		/// </summary>
		public ObservableCollection<FormDetailedItem> Items
		{
			get { return this._Items; }
			set
			{
				if (this._Items != value)
				{
					this._Items = value;
					this.OnPropertyChanged("Items");
				}
			}
		}
		#endregion
	}
}
