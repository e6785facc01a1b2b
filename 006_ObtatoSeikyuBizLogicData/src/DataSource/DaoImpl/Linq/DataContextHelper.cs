using System.Data.SQLite;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq
{
	static class DataContextHelper
	{
		static XmlMappingSource InitializeMappingSource()
		{
			using (var stream = System.Reflection.Assembly.GetCallingAssembly().
				GetManifestResourceStream(
					"Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq.Mapping.xml"
				))
				return XmlMappingSource.FromStream(stream);
		}
		static MappingSource _mapping = InitializeMappingSource();

		public static DataContext CreateDataContext(SQLiteConnection con, SQLiteTransaction tran)
		{
			DataContext result = null, con2 = null;
			try
			{
				con2 = new DataContext(con, _mapping);
				con2.Transaction = tran;
				con2.ObjectTrackingEnabled = false;
				result = con2;
				con2 = null;
			}
			finally
			{
				con2?.Dispose();
			}
			return result;
		}
	}
}
