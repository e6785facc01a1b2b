/*
 * Domain-layer tests in separate classes. Layouts are round-tripped through XmlSerializer,
 * rounding and tax rates are checked, a deep copy is shown to be detached, and frecency scores and
 * ratings are computed for small product lists. Change notices from items nested in layouts and
 * forms are counted, forms are created by type, and environment paths are read after the static
 * environment is initialized from a Unity container.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Logic;
using Obtato.Elvevio.Domain.Model;
using Unity;
using Xunit;

namespace Obtato.Elvevio.Domain.Tests
{
    /// <summary>Same shape as the data layer's layout file root.</summary>
    [XmlRoot("Layouts")]
    public class LayoutSet
    {
        /// <summary>
        /// Each layout is written as its own Layout element directly under the root, with no
        /// wrapping list element.
        /// </summary>
        [XmlElement("Layout")]
        public List<ILayout> Layouts { get; set; }
    }

    public class LayoutXmlTests
    {
        /// <summary>
        /// Serializes the set into memory and reads it back with the same serializer, so the result
        /// is a new object graph built only from what the XML carried.
        /// </summary>
        static LayoutSet RoundTrip(LayoutSet set)
        {
            var serializer = new XmlSerializer(typeof(LayoutSet));
            using (var ms = new MemoryStream())
            {
                // The writer is disposed before rewinding so its buffered output reaches the
                // stream; reading sooner could see truncated XML.
                using (var w = XmlWriter.Create(ms, new XmlWriterSettings { Indent = false }))
                    serializer.Serialize(w, set);
                // Rewinds to the start so Deserialize reads the document just written.
                ms.Position = 0;
                return (LayoutSet)serializer.Deserialize(ms);
            }
        }

        [Fact]
        public void SectionAndTileLayouts_SurviveXml()
        {
            var section = new SectionLayout { LayoutName = "s", FormType = FormType.Invoice, PageSize = PageSize.A4 };
            section.FirstPage.Controls.Add(new TextBox { X = 10, HorizontalAlignment = HorizontalAlignment.Right });
            section.FirstPage.Controls.Add(new Label { Y = 5 });
            var tile = new TileLayout { FormType = FormType.Total, TileColumnCount = 2 };
            tile.Controls.Add(new CountingLabel { Z = 3 });

            // The list holds a section layout and then a tile layout, so both the order and the
            // concrete types must come back, which the type checks on back[0] and back[1] confirm.
            var back = RoundTrip(new LayoutSet { Layouts = new List<ILayout> { section, tile } }).Layouts;

            var s = Assert.IsType<SectionLayout>(back[0]);
            // The ID assigned at construction must survive the trip, so a reloaded layout still
            // matches the original.
            Assert.Equal(section.ID, s.ID);
            Assert.Equal(FormType.Invoice, s.FormType);
            Assert.Equal(PageSize.A4, s.PageSize);
            var box = Assert.IsType<TextBox>(s.FirstPage.Controls[0]);
            Assert.Equal(10, box.X);
            Assert.Equal(HorizontalAlignment.Right, box.HorizontalAlignment);
            Assert.Equal(5, Assert.IsType<Label>(s.FirstPage.Controls[1]).Y);
            var t = Assert.IsType<TileLayout>(back[1]);
            Assert.Equal(FormType.Total, t.FormType);
            Assert.Equal(2, t.TileColumnCount);
            Assert.Equal(3, Assert.IsType<CountingLabel>(t.Controls.Single()).Z);
        }
    }

    public class AmountTests
    {
        /// <summary>
        /// Rounding 12.5 down gives 12, rounding 12.1 up gives 13, and rounding off sends 12.5 up
        /// to 13 but 12.4 down to 12.
        /// </summary>
        [Theory]
        [InlineData(FractionHandling.RoundDown, 12.5, 12)]
        [InlineData(FractionHandling.RoundUp, 12.1, 13)]
        [InlineData(FractionHandling.RoundOff, 12.5, 13)]
        [InlineData(FractionHandling.RoundOff, 12.4, 12)]
        public void Round_FollowsFractionHandling(FractionHandling fraction, double value, int expected)
        {
            // Attribute data cannot hold decimal constants, so values arrive as double and are
            // converted before rounding.
            Assert.Equal(expected, fraction.Round((decimal)value));
        }

        [Fact]
        public void TaxRates_FiveAndOff()
        {
            // A rate of 0.05 turns 1000 into 50, the off class gives zero, and an undefined value
            // such as 9 must throw NotSupportedException.
            Assert.Equal(50m, 1000m * TaxClass.Five.GetTaxRate());
            Assert.Equal(0m, TaxClass.Off.GetTaxRate());
            Assert.Throws<NotSupportedException>(() => ((TaxClass)9).GetTaxRate());
        }
    }

    public class DeepCopyTests
    {
        [Fact]
        public void DeepCopy_GivesIndependentLayout()
        {
            var layout = new SectionLayout { LayoutName = "a" };
            layout.FirstPage.Controls.Add(new TextBox { X = 1 });
            // Counts ValueChanged notices on the original, and edits on the copy must raise none,
            // so the copy's controls are not hooked to the original's handlers.
            int changes = 0;
            layout.ValueChanged += (s, e) => changes++;

            var copy = DeepCopyHelper.DeepCopy(layout);
            copy.LayoutName = "b";
            ((TextBox)copy.FirstPage.Controls[0]).X = 2;

            Assert.Equal("a", layout.LayoutName);
            Assert.Equal(1, ((TextBox)layout.FirstPage.Controls[0]).X);
            Assert.Equal(0, changes);
        }
    }

    public class FrecencyTests
    {
        /// <summary>
        /// Builds a product used count times, with a single use recorded daysAgo days before today.
        /// </summary>
        static Product Used(int count, int daysAgo)
        {
            var p = new Product(Guid.NewGuid()) { UsedCount = count };
            p.UsedDates.Add(DateTime.Today.AddDays(-daysAgo));
            return p;
        }

        [Fact]
        public void Ratings_FollowScoreOrder()
        {
            // Ratings 1 to 5 follow ascending score. Five uses today rate 5, and three uses twenty
            // days ago rate 4, beating two uses today at 3. One use today rates 2, and one use 200
            // days ago rates 1, so older uses weigh less.
            var list = new List<Product> { Used(1, 200), Used(5, 0), Used(2, 0), Used(3, 20), Used(1, 0) };
            FrecencyManager.SetFrecencyWithRating(list);
            Assert.Equal(new[] { 1, 5, 3, 4, 2 }, list.Select(p => p.Rating));
        }

        [Fact]
        public void UserRatingsKept_UnusedGetOne()
        {
            // The user-set rating of 2 must stay even though this item has the most uses. The
            // unused item gets rating 1 and score 0, and the remaining used item takes the top
            // rating of 5.
            var rated = Used(9, 0);
            rated.Rating = 2;
            rated.UserDefined = true;
            var unused = new Product(Guid.NewGuid());
            var list = new List<Product> { rated, unused, Used(1, 0) };
            FrecencyManager.SetFrecencyWithRating(list);
            Assert.Equal(2, rated.Rating);
            Assert.Equal(1, unused.Rating);
            Assert.Equal(0, unused.FrecencyScore);
            Assert.Equal(5, list[2].Rating);
        }

        [Fact]
        public void UnusedItem_ScoresZero()
        {
            // Scores only, without ratings: a product with no recorded uses scores zero.
            var unused = new Product(Guid.NewGuid());
            FrecencyManager.SetFrecency(new List<Product> { unused, Used(2, 0) });
            Assert.Equal(0, unused.FrecencyScore);
        }
    }

    public class ChangeHookTests
    {
        /// <summary>
        /// Subscribes a counter to the owner's ValueChanged, runs the edit and returns how many
        /// notices it raised.
        /// </summary>
        static int Reported(INotifyValueChanged owner, Action edit)
        {
            int count = 0;
            owner.ValueChanged += (s, e) => count++;
            edit();
            return count;
        }

        [Fact]
        public void ItemsPresentAtAssignment_ReportTheirEdits()
        {
            var box = new TextBox();
            // Each collection is given through an object initializer, so its items are already
            // present when it is assigned. The edits then show that assignment hooks existing
            // items, not only items added later.
            var section = new SectionLayout { Controls = new ObservableCollection<ILayoutControl> { box } };
            Assert.NotEqual(0, Reported(section, () => box.X = 5));

            var copied = new TextBox();
            var restPage = new RestPage { Controls = new ObservableCollection<ILayoutControl> { copied } };
            Assert.NotEqual(0, Reported(restPage, () => copied.X = 5));

            var column = new TableColumnInfo();
            var footer = new TableFooterColumnInfo();
            var footerRow = new TableItemFooterRowInfo();
            // One table must relay edits from its column, footer-column and footer-row collections
            // alike.
            var table = new TablePanel
            {
                Columns = new ObservableCollection<TableColumnInfo> { column },
                FooterColumns = new ObservableCollection<TableFooterColumnInfo> { footer },
                ItemFooterRows = new ObservableCollection<TableItemFooterRowInfo> { footerRow },
            };
            Assert.NotEqual(0, Reported(table, () => column.ColumnWidth = 10));
            Assert.NotEqual(0, Reported(table, () => footer.ColumnWidth = 10));
            Assert.NotEqual(0, Reported(table, () => footerRow.Text = "小計"));

            var image = new HanbaiExportImage();
            var info = new HanbaiExportLayoutInfo { Images = new ObservableCollection<HanbaiExportImage> { image } };
            Assert.NotEqual(0, Reported(info, () => image.ImageFileName = "a.png"));

            var item = new FormItemBaseHanbaiClassic();
            var seal = new SalesPersonSeal();
            // Seals sit in a collection of collections, so an edit two levels below the form must
            // still reach the form's notice.
            var form = new FormHanbaiClassic(FormType.Invoice)
            {
                Items = new ObservableCollection<FormItemBaseHanbaiClassic> { item },
                SealList = new ObservableCollection<ObservableCollection<SalesPersonSeal>> { new ObservableCollection<SalesPersonSeal> { seal } },
            };
            Assert.NotEqual(0, Reported(form, () => item.DetailFormNo = 1));
            Assert.NotEqual(0, Reported(form, () => seal.SealString = "印"));
        }
    }

    public class FormTypeTests
    {
        [Fact]
        public void CreateIForm_PicksLayoutByType()
        {
            var id = Guid.NewGuid();
            // The new form takes the given ID and type. Invoices get a section layout, totals get
            // a tile layout, and address labels throw NotSupportedException.
            var form = FormType.Invoice.CreateIForm(id);
            Assert.Equal(id, form.ID);
            Assert.Equal(FormType.Invoice, form.FormType);
            Assert.IsType<SectionLayout>(form.Layout);
            Assert.IsType<TileLayout>(FormType.Total.CreateIForm(id).Layout);
            Assert.Throws<NotSupportedException>(() => FormType.AddressLabel.CreateIForm(id));
        }
    }

    public class EnvironmentTests
    {
        /// <summary>
        /// Fixed directory names, so expected paths can be built with Path.Combine.
        /// </summary>
        class Loader : IEnvironmentLoader
        {
            public string CurrentRootDirectory => "Root";
            public string SettingWorkDirectory => "Work";
        }

        [Fact]
        public void Paths_AfterInitialize()
        {
            var container = new UnityContainer();
            container.RegisterType<IEnvironmentImpl, EnvironmentImpl>();
            container.RegisterInstance<IEnvironmentLoader>(new Loader());
            // Initialize fills the static environment from this container, so every value read
            // below follows this loader.
            ElvevioEnvironment.Initialize(container);

            // The root path joins the work directory and the root name. Image lies under the
            // system temp path instead, and reading History throws NotSupportedException.
            Assert.Equal(Path.Combine("Work", "Root"), ElvevioEnvironment.CurrentRootPath);
            Assert.Equal(Path.Combine("Work", "Root", "LayoutTemplate"), ElvevioEnvironment.LayoutTemplate);
            Assert.Equal(Path.Combine(Path.GetTempPath(), "TempLayoutTemplate", "Image"), ElvevioEnvironment.Image);
            Assert.Equal("Elvevio", ElvevioEnvironment.Product);
            Assert.Equal("Ver1", ElvevioEnvironment.VersionForReg);
            Assert.Equal("ElvevioDBS", ElvevioEnvironment.ProductPathForDBS);
            Assert.Equal(Path.Combine("Work", "Root", "Data"), ElvevioEnvironment.Data);
            Assert.Throws<NotSupportedException>(() => ElvevioEnvironment.History);
        }
    }
}
