/*
 * Exercises the layout export and import path over the Host store. The first test saves an image
 * and a user layout through the SDK, then builds the export folder: layout file, copied image and
 * HanbaiExportForms.xml. It zips the folder, extracts it elsewhere and checks that every piece
 * reads back. The second test checks that Extract refuses an archive holding an entry that would
 * land outside the target, and writes nothing at all.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Obtato.Elvevio.Data.DataAccess.Parser;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Data.ServiceAgent;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;
using Unity;
using Xunit;

namespace Obtato.Elvevio.Data.Tests
{
    public class ExportImportTests
    {
        [Fact]
        public void UserLayoutWithImage_ExportsToZip_AndImportsBack()
        {
            using (var host = new Host())
            {
                var sdk = host.Container.Resolve<IHanbaiSDKManager>();
                // SDK calls fail with SdkException until the user has signed in.
                sdk.Initialize(Host.User, Host.Password);
                var imageId = Guid.NewGuid();
                Directory.CreateDirectory(ElvevioEnvironment.Image);
                File.WriteAllBytes(Path.Combine(ElvevioEnvironment.Image, imageId.ToString()), new byte[] { 7 });
                // The image file is named by its id with no extension; the SDK keeps the display
                // name given here apart from that file name.
                sdk.SDKSaveUserLayoutImage(Path.Combine(ElvevioEnvironment.Image, imageId.ToString()), imageId, "印影.png");
                var layouts = host.Container.Resolve<IHanbaiLayoutTemplateRepository>();
                layouts.Insert(new TileLayout { LayoutName = "見積書", FormType = FormType.Quote }, "コメント", new List<Guid> { imageId });
                // Single shows this list holds only the inserted layout, not the template or the
                // old form that Host seeds.
                var saved = sdk.SDKGetNewLayouterUserLayoutList(FormType.All).Single();

                // Export, as the layout list does: layout file, image files and the info file
                // in one folder, then archived.
                var folder = Path.Combine(host.Store, "HanbaiExportFile");
                Directory.CreateDirectory(folder);
                var fileName = Guid.NewGuid().ToString();
                Assert.True(sdk.SDKGetUserLayoutData(saved.SerialID, Path.Combine(folder, fileName)));
                // FileName is the file in the image folder and is used for the copy; Name is the
                // display name that goes into the info file.
                var image = sdk.SDKGetUserLayoutImageData(ElvevioEnvironment.Image).Single(i => i.ID == imageId);
                File.Copy(Path.Combine(ElvevioEnvironment.Image, image.FileName), Path.Combine(folder, image.FileName));
                var info = new HanbaiExportLayoutInfo
                {
                    FormType = saved.FormType, Comment = saved.Comment, LayoutTemplateName = saved.LayoutName, FileName = fileName,
                    Images = new ObservableCollection<HanbaiExportImage> { new HanbaiExportImage { Id = imageId, ImageFileName = image.Name } },
                };
                host.Container.Resolve<IHanbaiExportLayoutInfoParser>().Write(new[] { info }, Path.Combine(folder, "HanbaiExportForms.xml"));
                var zip = Path.Combine(host.Store, "export.zip");
                var zipService = host.Container.Resolve<IDotNetZipService>();
                // The archive keeps the folder as its root, so extracting it puts the files under
                // importDir\HanbaiExportFile, as the next lines and GetExtractedRoot show.
                zipService.Archive(zip, folder);

                // Import: extract and read the info file back.
                var importDir = Path.Combine(host.Store, "HanbaiImportFolder");
                zipService.Extract(zip, importDir);
                var imported = Path.Combine(importDir, "HanbaiExportFile");
                var back = host.Container.Resolve<IHanbaiExportLayoutInfoService>().Read(Path.Combine(imported, "HanbaiExportForms.xml")).Single();

                Assert.Equal("HanbaiExportFile", zipService.GetExtractedRoot(zip));
                Assert.Equal("見積書", back.LayoutTemplateName);
                Assert.Equal("コメント", back.Comment);
                Assert.Equal(FormType.Quote, back.FormType);
                Assert.Equal("印影.png", back.Images.Single().ImageFileName);
                Assert.Equal(new byte[] { 7 }, File.ReadAllBytes(Path.Combine(imported, imageId.ToString())));
                // The layout file exported under a Guid name reads back with the file name stored
                // in the info.
                Assert.Equal("見積書", layouts.Read(Path.Combine(imported, back.FileName)).LayoutName);
            }
        }

        [Fact]
        public void Extract_RefusesAnEntryOutsideTheFolder_AndWritesNothing()
        {
            using (var host = new Host())
            {
                var zip = Path.Combine(host.Store, "evil.zip");
                using (var file = new ZipFile())
                {
                    file.AddEntry("HanbaiExportFile/ok.txt", "ok");
                    // "../" climbs out of the extraction folder, so this entry would be written
                    // beside target rather than inside it.
                    file.AddEntry("../evil.txt", "evil");
                    file.Save(zip);
                }
                var target = Path.Combine(host.Store, "import");

                Assert.Throws<IOException>(() => host.Container.Resolve<IDotNetZipService>().Extract(zip, target));
                Assert.False(File.Exists(Path.Combine(host.Store, "evil.txt")));
                // The valid entry's folder is absent too, so the refusal happens before any entry
                // is written.
                Assert.False(Directory.Exists(Path.Combine(target, "HanbaiExportFile")));
            }
        }
    }
}
