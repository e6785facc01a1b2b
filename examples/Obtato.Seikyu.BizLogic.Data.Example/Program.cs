/*
 * Drives the data layer in a fixed order. The DI initializer runs before UnitySingleton.Container
 * is read. A missing file is built and given a default Setting. Every file must then pass
 * EnterpriseDataFile.GetErrorType and is made the current data source, and only after that are
 * DAOs resolved to insert the customer and list the rows. Exit 2 means too few arguments and 1 a
 * failed check; the current data source is released before returning 0.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Obtato.Seikyu.BizLogic.Data;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Seikyu.Model;
using Unity;

// The product UI's part: start the data layer, open a company data file, add a customer and list
// the customers from their list rows. A missing file is made from the shipped schema.
// Usage: Obtato.Seikyu.BizLogic.Data.Example <data file> <customer name> [customer code]
class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: Obtato.Seikyu.BizLogic.Data.Example <data file> <customer name> [customer code]");
            return 2;
        }
        var path = Path.GetFullPath(args[0]);

        new BizLogicDataDIInitializer().Initialize();
        var container = UnitySingleton.Container;

        if (!File.Exists(path))
        {
            using (var con = new SQLiteConnection(DataBaseEngine.CreateConnectionStringBuilder(path).ConnectionString, true))
            {
                con.Open();
                var cmd = con.CreateCommand();
                cmd.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "Seikyu.sql"));
                cmd.ExecuteNonQuery();
            }
            // The new file is made current before its Setting row is written through the DAO
            // manager; after the check it is made current again, like any existing file.
            DataBaseEngine.ChangeCurrentDataSource(path);
            container.Resolve<IDaoManager>().GetDao<ISettingDao>().Create(new Setting());
            Console.WriteLine("created " + path);
        }

        var error = EnterpriseDataFile.GetErrorType(path);
        if (error != EnterpriseDataFile.ErrorType.NoError)
        {
            Console.Error.WriteLine("cannot open {0}: {1}", path, error);
            return 1;
        }
        DataBaseEngine.ChangeCurrentDataSource(path);
        var dao = container.Resolve<IDaoManager>();

        // The lambda receives the DAO manager inside the transaction; with no third argument the
        // customer code is stored as an empty string.
        dao.Transaction(f => f.GetDao<ICustomerDao>().Create(new Customer
        {
            CustomerName = args[1],
            CustomerCode = args.Length > 2 ? args[2] : string.Empty,
        }));

        foreach (var c in dao.GetDao<ICustomerInfoDao>().GetQuery().OrderBy(x => x.CustomerCode).ToList())
        {
            Console.WriteLine("{0}\t{1}\t{2}", c.CustomerCode, c.CustomerName, c.ID);
        }
        DataBaseEngine.ReleaseCurrentDataSource();
        return 0;
    }
}
