/*
 * Checks that a receipt form stays findable after a change to its number, with the form store's
 * file service swapped for one that works without shell shortcuts. TextLinkFileService keeps each
 * link as a text file that holds its target path. The test registers it before resolving the
 * repository so the repository is built with it. It then saves, renumbers, saves again and queries
 * by type and by id plus type, clearing the cache before each query.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obtato.Elvevio.Data.DataAccess;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Domain.Model;
using Unity;
using Xunit;

namespace Obtato.Elvevio.Data.Tests
{
    public class FormStoreTests
    {
        /// <summary>Shell shortcuts need Windows; here a link is a text file holding its target.</summary>
        private class TextLinkFileService : IFileService
        {
            /// <summary>
            /// File.Delete ignores a missing file but throws when the folder is missing, so the
            /// folder is checked first.
            /// </summary>
            public void Delete(string file) { if (Directory.Exists(Path.GetDirectoryName(file))) File.Delete(file); }
            /// <summary>
            /// Only IOException is swallowed; other failures such as denied access still propagate.
            /// </summary>
            public void DeleteWithoutThrown(string target) { try { File.Delete(target); } catch (IOException) { } }
            public void DeleteAll(IEnumerable<string> files) { foreach (var file in files) Delete(file); }
            /// <summary>
            /// A missing folder yields an empty array instead of DirectoryNotFoundException; the
            /// same holds for directories below.
            /// </summary>
            public string[] GetFilesWithoutThrown(string path, string searchPattern) { return Directory.Exists(path) ? Directory.GetFiles(path, searchPattern) : new string[0]; }
            public string[] GetDirectoriesWithoutThrown(string path, string searchPattern) { return Directory.Exists(path) ? Directory.GetDirectories(path, searchPattern) : new string[0]; }
            /// <summary>
            /// The link's folder is created first, then the target path is written as the link's
            /// entire content, which GetTargetPathFromLinkPath reads back.
            /// </summary>
            public void CreateLink(string link, string target) { Directory.CreateDirectory(Path.GetDirectoryName(link)); File.WriteAllText(link, target); }
            public string GetTargetPathFromLinkPath(string linkPath) { return File.ReadAllText(linkPath); }
        }

        [Fact]
        public void Form_IsFoundByType_AfterItsNumberMovesTheFile_AndByIdWithType()
        {
            using (var host = new Host())
            {
                // Must come before Resolve, since the repository takes its file service when it is
                // built.
                host.Container.RegisterType<IFileService, TextLinkFileService>();
                var repo = host.Container.Resolve<IFormRepository>();
                var context = host.Container.Resolve<IElvevioContext>();
                repo.RegisterToContext(context);
                var form = new FormRecipt { FormType = FormType.Reciept, FormNo = 1 };
                repo.Add(form);
                context.SaveChanges();
                // The number changes after the first save, so the second save changes a form that
                // is already stored.
                form.FormNo = 2;
                context.SaveChanges();
                context.ClearCache();

                // Single also proves the change left one receipt, not a copy under the old number;
                // items wrap the form, hence Actual.ID.
                Assert.Equal(form.ID, repo.GetQuery().Where(f => f.FormType == FormType.Reciept).ToList().Single().Actual.ID);
                context.ClearCache();
                Assert.Equal(form.ID, repo.GetQuery().Where(f => f.ID == form.ID && f.FormType == FormType.Reciept).ToList().Single().Actual.ID);
            }
        }
    }
}
