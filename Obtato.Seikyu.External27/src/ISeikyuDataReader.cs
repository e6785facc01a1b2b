/*
 * Reader contract: open a data file with a password, count and read records by numeric type,
 * close, and fetch the last error code.
 */
using System;
using System.Runtime.InteropServices;

namespace Obtato.Seikyu.External27
{
    [Guid("68E78387-1B02-46FC-8072-E19C831C66D6")]
    public interface ISeikyuDataReader
    {
        int Open(string filePath, string password);
        int GetRecordCount(int type);
        string GetRecord(int type, int index);
        int Close();
        int GetLastError();
    }
}
