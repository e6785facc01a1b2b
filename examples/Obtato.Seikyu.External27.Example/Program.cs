/*
 * Dumps one file through SeikyuDataReader. Open returns 0 on success, and any other result is
 * printed with GetLastError before exiting with 1. Record type 2 at index 0 is printed as the
 * business line, then types 0 and 1 are walked by index up to GetRecordCount, with names[type]
 * labelling each. Exit 2 means no file argument.
 */
using System;
using System.IO;
using Obtato.Seikyu.External27;

// The host's part: open a data file (.SD27) or backup (.SB27), print the counts and every record.
// Usage: Obtato.Seikyu.External27.Example <file> [password]
class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: Obtato.Seikyu.External27.Example <file.SD27|file.SB27> [password]");
            return 2;
        }
        using (var reader = new SeikyuDataReader())
        {
            // With no second argument the password is an empty string.
            var result = reader.Open(Path.GetFullPath(args[0]), args.Length > 1 ? args[1] : string.Empty);
            if (result != 0)
            {
                Console.Error.WriteLine("Open failed: result {0}, error {1}", result, reader.GetLastError());
                return 1;
            }
            Console.WriteLine("business: " + reader.GetRecord(2, 0));
            string[] names = { "customers", "products" };
            for (var type = 0; type < 2; type++)
            {
                var count = reader.GetRecordCount(type);
                Console.WriteLine("{0}: {1}", names[type], count);
                for (var i = 0; i < count; i++)
                {
                    Console.WriteLine("  " + reader.GetRecord(type, i));
                }
            }
            reader.Close();
        }
        return 0;
    }
}
