/*
 * Tests the layout repositories over the Host store, signing in through SignIn first except where
 * the failure before sign-in is the point. They cover the joined layout list, the old-layout
 * flags, insert, update, read and delete of a user layout, and SdkException before sign-in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Domain.Model;
using Unity;
using Xunit;

namespace Obtato.Elvevio.Data.Tests
{
    public class LayoutTests
    {
        private static IHanbaiSDKManager SignIn(Host host)
        {
            var sdk = host.Container.Resolve<IHanbaiSDKManager>();
            sdk.Initialize(Host.User, Host.Password);
            return sdk;
        }

        [Fact]
        public void GetList_JoinsTemplatesUserAndOldLayouts()
        {
            using (var host = new Host())
            {
                SignIn(host);
                var layouts = host.Container.Resolve<IHanbaiLayoutTemplateRepository>();
                layouts.Insert(new TileLayout { LayoutName = "Mine", FormType = FormType.Quote }, "c", new List<Guid>());

                var list = host.Container.Resolve<IHanbaiLayoutTemplateInfoRepository>().GetList(true);

                // Order is templates, then user layouts, then old layouts, from Host's forms.txt
                // and the inserted layout.
                Assert.Equal(new[] { "Invoice template", "Mine", "Old quote" }, list.Select(i => i.LayoutName));
                Assert.Equal(new[] { true, true, false }, list.Select(i => i.IsNewLayouter));
                // IsUserForm is true only for the layout the user inserted; the template is
                // new-layouter but not a user form.
                Assert.Equal(new[] { false, true, false }, list.Select(i => i.IsUserForm));
                Assert.Equal("old one", list[2].Comment);
            }
        }

        [Fact]
        public void OldLayoutList_KeepsTheSdkNewLayouterFlagApartFromUserForm()
        {
            using (var host = new Host())
            {
                // The added row matches Host's old row except that its last column is 1.
                System.IO.File.AppendAllText(System.IO.Path.Combine(host.Store, "forms.txt"), "3\tO\t12\tOld invoice\t\t\t1\n");
                SignIn(host);

                var old = host.Container.Resolve<IHanbaiLayoutTemplateInfoRepository>().GetOldLayoutList(true);

                // The last column decides IsNewLayouter: 0 for Host's row, 1 for the added one;
                // neither becomes a user form.
                Assert.Equal(new[] { false, true }, old.Select(i => i.IsNewLayouter));
                Assert.All(old, i => Assert.False(i.IsUserForm));
            }
        }

        [Fact]
        public void UserLayout_InsertUpdateReadDelete()
        {
            using (var host = new Host())
            {
                SignIn(host);
                var repository = host.Container.Resolve<IHanbaiLayoutTemplateRepository>();
                var infos = host.Container.Resolve<IHanbaiLayoutTemplateInfoRepository>();
                var layout = new TileLayout { LayoutName = "Estimate", FormType = FormType.Quote };

                repository.Insert(layout, "first", new List<Guid>());
                var saved = infos.GetNewLayouterUserLayoutList().Single();
                layout.LayoutName = "Estimate 2";
                repository.Update(saved.SerialID, layout, "second", new List<Guid>());
                // A new Guid is passed, yet read.ID equals layout.ID, so the returned id comes
                // from the stored layout.
                var read = repository.Read(Guid.NewGuid(), saved.SerialID);
                var updated = infos.GetNewLayouterUserLayoutList().Single();

                Assert.Equal(layout.ID, read.ID);
                Assert.Equal("Estimate 2", read.LayoutName);
                Assert.Equal(FormType.Quote, read.FormType);
                Assert.Equal("second", updated.Comment);

                repository.Delete(saved.SerialID);
                Assert.Empty(infos.GetNewLayouterUserLayoutList());
                // Reading a deleted serial id throws DataException instead of returning null.
                Assert.Throws<DataException>(() => repository.Read(Guid.NewGuid(), saved.SerialID));
            }
        }

        [Fact]
        public void SdkCalls_BeforeSignIn_FailAsSdkException()
        {
            using (var host = new Host())
            {
                var repository = host.Container.Resolve<IHanbaiLayoutTemplateRepository>();
                var infos = host.Container.Resolve<IHanbaiLayoutTemplateInfoRepository>();

                // Both the info list and the insert reach the SDK, which refuses them before
                // Initialize.
                Assert.Throws<SdkException>(() => infos.GetNewLayoutTemplateList());
                Assert.Throws<SdkException>(() => repository.Insert(new TileLayout(), "", new List<Guid>()));
            }
        }
    }
}
