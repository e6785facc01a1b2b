/*
 * Tests three things: the priority order ProductCodeComparer gives, the generation order
 * ProductsVersionComaparer gives across every product in GuidTable that has a generation, and the
 * generation and name lookups for an installer entry and for edition 14 products.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obtato.MessageCenter.Client;
using Obtato.MessageCenter.Client.Model.Launcher;
using Xunit;

namespace YmCommon.Tests
{
    public class ProductTableTests
    {
        [Fact]
        public void ProductsSortByPriorityWithUnknownCodesLast()
        {
            var ids = new List<int> { 9999, 2185, -8150, 1330, -8140, 1336 };
            // Known codes sort by priority rather than numeric value, and the unknown 9999 goes
            // last.
            ids.Sort(new ProductCodeComparer());
            Assert.Equal(new[] { -8140, 1336, 1330, 2185, -8150, 9999 }, ids);
        }

        [Fact]
        public void VersionOrderFollowsTheGenerationOfEveryProductInTheGuidTable()
        {
            var items = GuidTable.Instance.Table.Values.Where(i => i.Generation != ObtatoGeneration.None).ToList();
            var comparer = new ProductsVersionComaparer();
            foreach (var a in items)
            {
                foreach (var b in items)
                {
                    // Every ordered pair is checked in both directions: the sign of the code
                    // comparison must equal the sign of the generation comparison.
                    Assert.True(Math.Sign(comparer.Compare(a.Code, b.Code)) == Math.Sign(a.Generation.CompareTo(b.Generation)),
                        a.Code + " vs " + b.Code);
                }
            }
            Assert.True(comparer.Compare(-8000, 1200) < 0);
        }

        [Fact]
        public void GenerationsComeFromTheInstallerTableAndTheEdition14Category()
        {
            ProductInfoItem hanbai27 = GuidTable.Instance.Table[new Guid("{5D7EEA69-26A2-40AE-9AA1-252C7773FFF0}")];
            Assert.Equal(2305, hanbai27.Code);
            Assert.Equal(ObtatoGeneration.Obtato27, hanbai27.Generation);

            // Here the number 1200123456 yields product code 1200.
            ProductInfoItem aoiro14 = Obtato14InfoConverter.Convert("Kaikei20", 1200123456);
            Assert.Equal(1200, aoiro14.Code);
            Assert.Equal(ObtatoGeneration.Obtato14, aoiro14.Generation);
            Assert.Equal("やよいの青色申告 14", aoiro14.Name);
            Assert.Equal("弥生給与 14", Obtato14InfoConverter.Convert("Kyuyo17", 3172000000).Name);
            // The key lookup is case-sensitive, so lower-case "kaikei20" returns null.
            Assert.Null(Obtato14InfoConverter.Convert("kaikei20", 1200123456));
        }
    }
}
