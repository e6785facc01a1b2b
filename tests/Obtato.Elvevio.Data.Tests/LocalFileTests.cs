/*
 * Tests the local data files: the settings parser's stored form and text round trips, the statics
 * record that is made when missing, product saves failing while the file cannot be read, layout
 * writing through a TextWriter, a first form template save and the full repository list.
 */
using System;
using System.IO;
using System.Linq;
using Obtato.Elvevio.Data.DataAccess.Parser;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;
using Unity;
using Xunit;

namespace Obtato.Elvevio.Data.Tests
{
    public class LocalFileTests
    {
        [Fact]
        public void SettingParser_WritesEncrypted_AndReadsBack()
        {
            using (var host = new Host())
            {
                var parser = host.Container.Resolve<IXmlParser<Setting>>();
                var setting = new Setting();
                setting.UserInfo.BusinessName = "山田商店";
                var file = Path.Combine(host.Store, "Setting.dat");

                parser.Write(new[] { setting }, file);

                // Neither the text nor any "<" shows in the file, so settings are not stored as
                // readable XML.
                Assert.DoesNotContain("山田商店", File.ReadAllText(file));
                Assert.DoesNotContain("<", File.ReadAllText(file));
                Assert.Equal("山田商店", parser.Read(file).Single().UserInfo.BusinessName);
            }
        }

        [Fact]
        public void SettingParser_KeepsLineBreaksInText()
        {
            using (var host = new Host())
            {
                var parser = host.Container.Resolve<IXmlParser<Setting>>();
                var setting = new Setting();
                // CRLF inside a value must survive the round trip unchanged.
                setting.UserInfo.BusinessName = "山田商店\r\n本店";
                var file = Path.Combine(host.Store, "Setting.dat");

                parser.Write(new[] { setting }, file);

                Assert.Equal("山田商店\r\n本店", parser.Read(file).Single().UserInfo.BusinessName);
            }
        }

        [Fact]
        public void StaticsRepository_SavesAndReloadsThroughTheContext()
        {
            var layoutId = Guid.NewGuid();
            using (var host = new Host())
            {
                // As the standard-layout lookup does: the single record is made when none is stored.
                var repo = host.Container.Resolve<IStaticsRepository>();
                var context = host.Container.Resolve<IElvevioContext>();
                repo.RegisterToContext(context);
                // IsOk is false when no record was stored and EnsureItem made one; the new record
                // is still returned in Object and is saved by SaveChanges.
                var created = ContextHelper.EnsureItem<Statics>(repo, repo.GetQuery());
                Assert.False(created.IsOk);
                created.Object.LastQuoteLayout = layoutId;
                context.SaveChanges();

                context.ClearCache();
                var reloaded = ContextHelper.EnsureItem<Statics>(repo, repo.GetQuery());

                Assert.True(reloaded.IsOk);
                // NotSame shows the reload built a new object, so LastQuoteLayout came from the
                // stored file.
                Assert.NotSame(created.Object, reloaded.Object);
                Assert.Equal(layoutId, reloaded.Object.LastQuoteLayout);
            }
        }

        [Fact]
        public void ProductRepository_SaveWhileTheFileCannotBeRead_KeepsItsEntries()
        {
            using (var host = new Host())
            {
                var repo = host.Container.Resolve<IProductRepository>();
                var context = host.Container.Resolve<IElvevioContext>();
                repo.RegisterToContext(context);
                var kept = new Product(Guid.NewGuid()) { ProductName = "ペン" };
                repo.Add(kept);
                context.SaveChanges();
                context.ClearCache();

                // Another program holds the file so that it cannot be read, though it can be written.
                repo.Add(new Product(Guid.NewGuid()) { ProductName = "紙" });
                // Opening for reading with only FileShare.Write lets a save open the file for
                // writing but makes any read of it fail.
                using (new FileStream(Path.Combine(ElvevioEnvironment.CurrentRootPath, "List", "Products.dat"), FileMode.Open, FileAccess.Read, FileShare.Write))
                {
                    Assert.ThrowsAny<Exception>(() => context.SaveChanges());
                }
                context.ClearCache();

                // After the failed save, only the first product is stored: the new one was not
                // written and the old one was not lost.
                Assert.Equal(kept.ID, repo.GetQuery().ToList().Single().ID);
            }
        }

        [Fact]
        public void LayoutParser_TextWriterOutput_ReadsBack()
        {
            using (var host = new Host())
            {
                var parser = host.Container.Resolve<IXmlParser<ILayout>>();
                var file = Path.Combine(host.Store, "LayoutTemplate_0001.dat");
                // Disposing the writer flushes the file before Read opens it.
                using (var writer = new StreamWriter(file))
                {
                    parser.Write(new ILayout[] { new TileLayout { LayoutName = "A" } }, writer);
                }

                Assert.Equal("A", parser.Read(file).Single().LayoutName);
            }
        }

        [Fact]
        public void FormTemplateRepository_FirstAddIntoANewFolder_IsSaved()
        {
            using (var host = new Host())
            {
                var repo = host.Container.Resolve<IFormTemplateRepository>();
                var context = host.Container.Resolve<IElvevioContext>();
                repo.RegisterToContext(context);
                // The template folder does not exist yet, so this first save must create it.
                var form = new FormRecipt();

                repo.Add(form);
                context.SaveChanges();
                context.ClearCache();

                Assert.Equal(form.ID, repo.GetQuery().ToList().Single().ID);
            }
        }

        [Fact]
        public void GetAllRepositories_RegistersAndClearsEveryRepository()
        {
            using (var host = new Host())
            {
                // As the workspace reset does.
                var repositories = DataLayerDIInitalizer.GetAllRepositories(host.Container).ToList();
                var context = host.Container.Resolve<IElvevioContext>();
                foreach (var repository in repositories)
                {
                    repository.RegisterToContext(context);
                }
                context.ClearCache();

                // Assert.Contains uses default equality, so this expects Resolve to return the
                // same repository objects that GetAllRepositories gave.
                Assert.Contains(host.Container.Resolve<IHanbaiImageRepository>(), repositories);
                Assert.Contains(host.Container.Resolve<IStaticsRepository>(), repositories);
            }
        }
    }
}
