/*
 * Contract for deleting one file, a target or many files, listing files and directories by search
 * pattern, creating a link and resolving a link path to its target.
 */
using System.Collections.Generic;

namespace Obtato.Elvevio.Data.DataAccess
{
    public interface IFileService
    {
        void Delete(string file);
        void DeleteWithoutThrown(string target);
        void DeleteAll(IEnumerable<string> files);
        string[] GetFilesWithoutThrown(string path, string searchPattern);
        string[] GetDirectoriesWithoutThrown(string path, string searchPattern);
        void CreateLink(string link, string target);
        string GetTargetPathFromLinkPath(string linkPath);
    }
}
