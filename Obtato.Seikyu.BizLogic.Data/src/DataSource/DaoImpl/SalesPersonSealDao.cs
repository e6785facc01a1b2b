/*
 * Keeps every sales person seal in one list blob under StorageID.SalesPersonSeal. Each create,
 * update and delete reads the current list through GetQuery, edits it in memory, and writes the
 * whole list back. Items are matched with IsEqualItem, not by reference.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using Obtato.Seikyu.Model;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
	public class SalesPersonSealDao : CommonStorageDaoBase<SalesPersonSealWithFrecency>, ISalesPersonSealDao
	{
		public SalesPersonSealDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
			: base(con, tran, supressError, StorageID.SalesPersonSeal)
		{ }
		/// <summary>
		/// Equal only when both are images or both are text. Images match when both ImageIDs are
		/// null or hold the same value; for example, ImageID 5 against null gives false. Text seals
		/// compare SealString.
		/// </summary>
		static bool IsEqualItem(SalesPersonSealWithFrecency m1, SalesPersonSealWithFrecency m2)
		{
			if (m1.IsImage == m2.IsImage)
			{
				if (m1.IsImage)
				{
					var c1 = m1.ImageID;
					var c2 = m2.ImageID;
					if (c1 == null ^ c2 == null)
						return false;
					if (c1 == null)
						return true;
					return c1.GetValueOrDefault() ==
						c2.GetValueOrDefault();
				}
				return m1.SealString == m2.SealString;
			}
			else
				return false;
		}
		protected override Storage GetCreatingStorage(SalesPersonSealWithFrecency model)
		{
			var items = GetQuery().ToList();
			items.Add(model);
			return Storage.CreateStorage(StorageID.SalesPersonSeal, items);
		}
		protected override Storage GetUpdatingStorage(SalesPersonSealWithFrecency model)
		{
			var items = GetQuery().ToList();
			var index = items.FindIndex(item => IsEqualItem(item, model));
			// With no match, the list is written back unchanged and the model is not added.
			if (index != -1)
			{
				items.RemoveAt(index);
				items.Insert(index, model);
			}
			return Storage.CreateStorage(StorageID.SalesPersonSeal, items);
		}
		/// <summary>
		/// Delete writes the list minus the item as an update, so the storage entry remains even
		/// when the list becomes empty.
		/// </summary>
		public override void Delete(SalesPersonSealWithFrecency model)
		{
			CudCommands.ExecuteUpdate(GetDeletingStorage(model), Connection, Transaction);
		}
		Storage GetDeletingStorage(SalesPersonSealWithFrecency model)
		{
			var items = GetQuery().ToList();
			// Only the first matching item is removed.
			var index = items.FindIndex(item => IsEqualItem(item, model));
			if (index != -1)
			{
				items.RemoveAt(index);
			}
			return Storage.CreateStorage(StorageID.SalesPersonSeal, items);
		}
		protected override bool IsMultiEntity
		{
			// True because the blob holds a list of seals.
			get { return true; }
		}
	}
}
