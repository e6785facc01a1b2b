/*
 * Tests a stamp collection's change notices and a command's completion event, both without any
 * window.
 */
using System.Collections.Generic;
using Obtato.Elvevio.Presentation.UIComponents;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Xunit;

namespace Obtato.Elvevio.Presentation.Tests
{
    /// <summary>
    /// Plain UI helpers: the stamp list's change notices and the completion event of a command.
    /// </summary>
    public class UIComponentsTests
    {
        [Fact]
        public void StampCollection_ReportsWhereItemsWerePlaced()
        {
            var stamps = new StampCollection(new[] { "A", "B" });
            var indexes = new List<int>();
            // Records each added item's start index. Add after the two seed items lands at index
            // 2, and Insert at 2 also reports 2, leaving A, B, B, A.
            stamps.CollectionChanged += (s, e) => indexes.Add(e.NewStartingIndex);

            stamps.Add("A");
            stamps.Insert(2, "B");

            Assert.Equal(new[] { 2, 2 }, indexes);
            Assert.Equal(new object[] { "A", "B", "B", "A" }, stamps);
        }

        /// <summary>
        /// Static, so a static method can serve as the handler; the test resets it first.
        /// </summary>
        private static int completed;
        private static void OnCompleted(object parameter) { completed++; }

        [Fact]
        public void CommandCompleted_CallsStaticHandler()
        {
            completed = 0;
            var command = new SimpleCommand<object, object>(x => { });
            command.CommandCompleted += OnCompleted;

            command.Execute(null);
            command.Execute(null);

            Assert.Equal(2, completed);
        }
    }
}
