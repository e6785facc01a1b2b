/*
 * Builds SQLite DataContexts that share one XML mapping, loaded once from an embedded resource.
 */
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
		/// <summary>
		/// Static initializer, so the mapping stream is read only once per process.
		/// </summary>
		static MappingSource _mapping = InitializeMappingSource();

		public static DataContext CreateDataContext(SQLiteConnection con, SQLiteTransaction tran)
		{
			// The context is set to null only after all setup succeeds, so the finally block
			// disposes it only if a setup step threw.
			DataContext result = null, context = null;
			try
			{
				context = new DataContext(con, _mapping);
				context.Transaction = tran;
				// Tracking is off, so the context serves queries only.
				context.ObjectTrackingEnabled = false;
				result = context;
				context = null;
			}
			finally
			{
				context?.Dispose();
			}
			return result;
		}
	}
}
