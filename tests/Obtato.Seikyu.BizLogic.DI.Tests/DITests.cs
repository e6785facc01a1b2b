/*
 * Checks the DI helpers. The container stays one for the process, ForEach keeps item order, and
 * the dispose-on-remove extensions dispose each item as it leaves an ObservableCollection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Seikyu.BizLogic.DI.Extensions;
using Unity;
using Xunit;

namespace Obtato.Seikyu.BizLogic.DI.Tests
{
    public class DITests
    {
        private sealed class Item : IDisposable
        {
            public bool Disposed;
            public void Dispose() { Disposed = true; }
        }

        [Fact]
        public void ContainerIsOneForTheProcess()
        {
            // A string registered through one read of Container resolves through a later read, so
            // registrations persist across reads.
            UnitySingleton.Container.RegisterInstance("shared");
            Assert.Same(UnitySingleton.Container, UnitySingleton.Container);
            Assert.Equal("shared", UnitySingleton.Container.Resolve<string>());
        }

        [Fact]
        public void ForEachVisitsEveryItemInOrder()
        {
            var seen = new List<int>();
            new[] { 3, 1, 2 }.ForEach(seen.Add);
            Assert.Equal(new[] { 3, 1, 2 }, seen);
        }

        [Fact]
        public void DisposeRemoveDisposesWhatLeavesTheCollection()
        {
            var a = new Item(); var b = new Item(); var c = new Item();
            var items = new ObservableCollection<Item> { a, b, c };

            // Index 1 removes and disposes only b, and leaves a untouched. An index past the end
            // throws ArgumentOutOfRangeException rather than returning false.
            Assert.True(items.DisposeRemoveAt(1));
            Assert.True(b.Disposed);
            Assert.False(a.Disposed);
            Assert.Throws<ArgumentOutOfRangeException>(() => items.DisposeRemoveAt(5));

            // Empties the collection and disposes the remaining a and c.
            items.DisposeClear();
            Assert.Empty(items);
            Assert.True(a.Disposed && c.Disposed);
        }
    }
}
