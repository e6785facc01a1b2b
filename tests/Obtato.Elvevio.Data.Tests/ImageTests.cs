/*
 * Walks one image through add, save, list, lookup and delete in the image repository, with the
 * image file placed in the image folder as the dialog does. Between those steps it checks that
 * SDKDoesUsingImage reports the image as used only while a saved layout refers to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;
using Unity;
using Xunit;

namespace Obtato.Elvevio.Data.Tests
{
    public class ImageTests
    {
        [Fact]
        public void Image_AddCommitListDelete_WithStillUsedCheck()
        {
            using (var host = new Host())
            {
                var sdk = host.Container.Resolve<IHanbaiSDKManager>();
                sdk.Initialize(Host.User, Host.Password);
                // As the image dialog does: the file is copied into the image folder under its id.
                var id = Guid.NewGuid();
                Directory.CreateDirectory(ElvevioEnvironment.Image);
                File.WriteAllBytes(Path.Combine(ElvevioEnvironment.Image, id.ToString()), new byte[] { 1, 2, 3 });
                var repo = host.Container.Resolve<IHanbaiImageRepository>();
                var context = host.Container.Resolve<IElvevioContext>();
                // The repository must be registered with the context before SaveChanges can store
                // what is added to it.
                repo.RegisterToContext(context);

                repo.Add(new ImageInfo { ID = id, FileName = id.ToString(), Name = "logo.png" });
                context.SaveChanges();
                // Clearing the cache makes the listing below come from what SaveChanges stored,
                // not from the object just added.
                repo.ClearCache();
                // TryList returns a result whose IsOk tells whether listing succeeded and whose
                // Object holds the items.
                var listed = ContextHelper.TryList(repo.GetQuery());
                Assert.True(listed.IsOk);
                var image = listed.Object.Single();
                Assert.Equal(id, image.ID);
                Assert.Equal("logo.png", image.Name);
                Assert.True(repo.GetQuery().Where(i => i.ID == id).TryFirst().IsOk);

                // Used by a saved layout until that layout is deleted.
                var layouts = host.Container.Resolve<IHanbaiLayoutTemplateRepository>();
                layouts.Insert(new TileLayout { LayoutName = "With logo" }, "", new List<Guid> { id });
                Assert.True(sdk.SDKDoesUsingImage(id));
                // The inserted layout is the only user layout, so Single gives its serial id.
                layouts.Delete(host.Container.Resolve<IHanbaiLayoutTemplateInfoRepository>().GetNewLayouterUserLayoutList().Single().SerialID);
                Assert.False(sdk.SDKDoesUsingImage(id));

                repo.Delete(image);
                context.SaveChanges();
                repo.ClearCache();
                // After the delete and save, the reloaded list is empty, not just missing the
                // deleted item from the cache.
                Assert.Empty(ContextHelper.TryList(repo.GetQuery()).Object);
            }
        }
    }
}
