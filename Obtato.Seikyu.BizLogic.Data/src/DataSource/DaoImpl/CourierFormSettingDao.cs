/*
 * Stores a single courier form setting as one serialized blob under the fixed
 * StorageID.CourierFormSetting key, so create and update build the same Storage from the model.
 */
using System.Data.SQLite;
using Obtato.Seikyu.Model;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
	public class CourierFormSettingDao : CommonStorageDaoBase<CourierFormSetting>, ICourierFormSettingDao
	{
		public CourierFormSettingDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
			: base(con, tran, supressError, StorageID.CourierFormSetting)
		{
		}
		protected override Storage GetCreatingStorage(CourierFormSetting model)
		{
			return Storage.CreateStorage(StorageID.CourierFormSetting, model);
		}
		protected override Storage GetUpdatingStorage(CourierFormSetting model)
		{
			return Storage.CreateStorage(StorageID.CourierFormSetting, model);
		}
		/// <summary>
		/// Removes the whole storage entry for that key, which holds only this one setting.
		/// </summary>
		public override void Delete(CourierFormSetting model)
		{
			CudCommands.ExecuteDelete(Storage.CreateStorage(StorageID.CourierFormSetting, model), Connection, Transaction);
		}
		/// <summary>
		/// False because the blob holds one model rather than a list.
		/// </summary>
		protected override bool IsMultiEntity
		{
			get { return false; }
		}
	}
}
