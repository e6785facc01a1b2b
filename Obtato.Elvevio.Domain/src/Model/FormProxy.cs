using System;
using System.Linq;
using Obtato.Elvevio.Domain.Helpers;

namespace Obtato.Elvevio.Domain.Model
{
	/// <summary>
	/// Stands in for a stored form and loads the real form only on first access to Actual.
	/// </summary>
	public class FormProxy
	{
		private IFormLoader _loader;
		private IForm _actual;

		public FormProxy(IFormLoader loader)
		{
			_loader = loader;
		}

		/// <summary>
		/// 実体のフォームを取得する
		/// </summary>
		public IForm Actual
		{
			get
			{
				// A null result from the loader is not cached, so the next access calls the loader
				// again.
				if (_actual == null)
				{
					_actual = _loader.Load(this);
				}
				return _actual;
			}
		}

		/// <summary>
		/// 入金状態を取得または設定する
		/// </summary>
		public bool? ActualPaid
		{
			// Yields null when the form is not an IFormBilling; setting on such a form is ignored.
			get => (Actual as IFormBilling)?.Paid;
			set
			{
				var formBilling = Actual as IFormBilling;
				if (formBilling != null)
					formBilling.Paid = value;
			}
		}
		/// <summary>
		/// プロキシが保持する実体からの上書きメソッド
		/// </summary>
		public void RefreshDateProxyValue()
		{
			DateCreated = Actual.DateCreated;
			DateUpdated = Actual.DateUpdated;
			// A missing issue date becomes DateTime.MinValue.
			FormDate = Actual.FormDate.GetValueOrDefault();
		}

		/// <summary>
		/// 作成日時
		/// </summary>
		public DateTime DateCreated { get; set; }

		/// <summary>
		/// 更新日時
		/// </summary>
		public DateTime DateUpdated { get; set; }

		/// <summary>
		/// 発行日
		/// </summary>
		public DateTime FormDate { get; set; }

		// Read-through values of the actual form; the query provider maps their names to the
		// index folders, so they give what the index was built from.
		public Guid ID => Actual.ID;

		public string LayoutName => Actual.Layout?.LayoutName;

		public FormType FormType => Actual.FormType;

		public string FormNo => Actual.FormNo?.ToString("00000000");

		public string CustomerName => Actual.CustomerName;

		public string ProductName => (Actual as IFormBilling)?.GetBaseItems()
			.Where(item => item.ItemType == ItemType.Normal && !string.IsNullOrEmpty(item.ProductName))
			.Select(item => item.ProductName).FirstOrDefault();

		public bool? Paid => ActualPaid;

		public bool Printed => Actual.Printed;

		public string Memo => Actual.Memo;

		public string CustomerContactPerson => Actual.CustomerContactPerson;
	}
}
