/*
 * Tests the CommandManager undo and redo on small model classes marked with the Hierarchy
 * attribute. A manager is built on a root object, and each Begin/End pair brackets direct edits to
 * the model as one step. Undo and Redo then replay those steps. The cases cover property changes,
 * list and dictionary adds and removes, array slot replacement, a read-only computed property,
 * null and duplicate list entries, and members marked IsListOrder. They also check that an empty
 * bracket leaves no step, that a new step clears redo, and that MaxCount caps the history.
 */
using System.Collections.Generic;
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;
using Xunit;

namespace Obtato.Elvevio.Presentation.FormEdit.Tests
{
    // A page holding placed controls, tracked the way the layout editor's pages are.
    [Hierarchy(StatusType = TargetType.Advance)]
    public class Page
    {
        public List<Control> Controls { get; } = new List<Control>();
    }

    [Hierarchy(StatusType = TargetType.Advance)]
    public class Control
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    // A sheet whose controls are kept by name, in a plain and an ordered dictionary.
    [Hierarchy(StatusType = TargetType.Advance)]
    public class Sheet
    {
        public Dictionary<string, Control> Named { get; } = new Dictionary<string, Control>();
        /// <summary>
        /// IsListOrder is set only on this dictionary, so UntouchedDictionaryLeavesNoStep covers
        /// both an ordered and an unordered dictionary.
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance, IsListOrder = true)]
        public Dictionary<string, Control> Ordered { get; } = new Dictionary<string, Control>();
    }

    // A control with a computed, read-only edge.
    [Hierarchy(StatusType = TargetType.Advance)]
    public class Box
    {
        public double X { get; set; }
        /// <summary>
        /// This has no setter and follows X (X = 5 gives 15), so only X can be restored.
        /// MoveWithReadOnlyEdgeIsUndone checks that this member does not stop X being undone and
        /// redone.
        /// </summary>
        public double? Right => X + 10;
    }

    // A row with lists of names and widths, one kept in order, and an array of cells.
    [Hierarchy(StatusType = TargetType.Advance)]
    public class Row
    {
        public List<string> Tags { get; } = new List<string>();
        public List<int> Widths { get; } = new List<int>();
        [Hierarchy(StatusType = TargetType.Advance, IsListOrder = true)]
        public List<int> Order { get; } = new List<int>();
        /// <summary>
        /// The setter lets a test hand the row its array in an initializer, and
        /// ArrayCellChangeIsUndoneAndRedone then changes one slot in place.
        /// </summary>
        public Control[] Cells { get; set; }
    }

    public class UndoTests
    {
        /// <summary>
        /// A MaxCount of 50 is the history limit that KeepsOnlyTheLastFiftySteps relies on.
        /// </summary>
        private static CommandManager Manager(Page page) => new CommandManager(page) { MaxCount = 50 };

        [Fact]
        public void MoveIsUndoneAndRedone()
        {
            var page = new Page();
            var control = new Control { X = 10, Y = 20 };
            page.Controls.Add(control);
            var manager = Manager(page);

            // Both coordinate changes fall inside one Begin/End, so a single Undo restores both.
            manager.Begin();
            control.X = 30;
            control.Y = 40;
            manager.End();

            manager.Undo();
            Assert.Equal((10d, 20d), (control.X, control.Y));
            Assert.True(manager.CanRedo);
            manager.Redo();
            Assert.Equal((30d, 40d), (control.X, control.Y));
        }

        [Fact]
        public void AddAndDeleteAreUndone()
        {
            var page = new Page();
            var first = new Control();
            page.Controls.Add(first);
            var manager = Manager(page);

            manager.Begin();
            var added = new Control { X = 5 };
            page.Controls.Add(added);
            manager.End();
            manager.Begin();
            page.Controls.Remove(first);
            manager.End();

            // Undo reverses the later step first, which is the removal of first.
            manager.Undo();
            // A deleted control comes back at the end of the list.
            Assert.Equal(new[] { added, first }, page.Controls);
            manager.Undo();
            Assert.Equal(new[] { first }, page.Controls);
            // The two redos reapply the add and then the delete, leaving only added.
            manager.Redo();
            manager.Redo();
            Assert.Equal(new[] { added }, page.Controls);
        }

        [Fact]
        public void StepWithoutChangeIsDroppedAndNewChangeClearsRedo()
        {
            var page = new Page();
            var control = new Control();
            page.Controls.Add(control);
            var manager = Manager(page);

            // TryBegin returns false while a step is already open instead of nesting. End closes
            // that one step, and since nothing changed, nothing can be undone.
            Assert.True(manager.TryBegin());
            Assert.False(manager.TryBegin());
            manager.End();
            Assert.False(manager.CanUndo);

            manager.Begin();
            control.X = 1;
            manager.End();
            manager.Undo();
            // A fresh change after an Undo discards the undone step, so CanRedo becomes false.
            manager.Begin();
            control.Y = 2;
            manager.End();
            Assert.False(manager.CanRedo);
        }

        [Fact]
        public void KeepsOnlyTheLastFiftySteps()
        {
            var page = new Page();
            var control = new Control();
            page.Controls.Add(control);
            var manager = Manager(page);

            // This loop makes 51 steps, setting X to 1 through 51. With MaxCount 50 the oldest
            // step (0 to 1) is dropped, so undoing all 50 stops at X = 1, not at the starting 0.
            for (var i = 1; i <= 51; i++)
            {
                manager.Begin();
                control.X = i;
                manager.End();
            }

            var undone = 0;
            while (manager.CanUndo)
            {
                manager.Undo();
                undone++;
            }
            Assert.Equal(50, undone);
            Assert.Equal(1d, control.X);
        }

        [Fact]
        public void DictionaryRemoveAndMoveAreUndone()
        {
            var sheet = new Sheet();
            var a = new Control { X = 10 };
            var b = new Control { X = 20 };
            sheet.Named.Add("a", a);
            sheet.Named.Add("b", b);
            var manager = new CommandManager(sheet) { MaxCount = 50 };

            // Removing "a" and moving b are separate steps, so the undos run in the order move,
            // then removal.
            manager.Begin();
            sheet.Named.Remove("a");
            manager.End();
            manager.Begin();
            b.X = 30;
            manager.End();

            manager.Undo();
            Assert.Equal(20d, b.X);
            manager.Undo();
            // The keys go through a SortedSet, so the test checks only which keys return, not the
            // order the dictionary lists them in.
            Assert.Equal(new[] { "a", "b" }, new SortedSet<string>(sheet.Named.Keys));
            manager.Redo();
            manager.Redo();
            Assert.Equal(new[] { "b" }, sheet.Named.Keys);
            Assert.Equal(30d, b.X);
        }

        [Fact]
        public void UntouchedDictionaryLeavesNoStep()
        {
            var sheet = new Sheet();
            sheet.Named.Add("a", new Control());
            sheet.Ordered.Add("b", new Control());
            var manager = new CommandManager(sheet) { MaxCount = 50 };

            // Neither dictionary changes between Begin and End, so no step should be recorded.
            manager.Begin();
            manager.End();
            Assert.False(manager.CanUndo);
        }

        [Fact]
        public void MoveWithReadOnlyEdgeIsUndone()
        {
            var box = new Box { X = 5 };
            var manager = new CommandManager(box) { MaxCount = 50 };

            manager.Begin();
            box.X = 15;
            manager.End();

            manager.Undo();
            Assert.Equal(5d, box.X);
            manager.Redo();
            Assert.Equal(15d, box.X);
        }

        [Fact]
        public void ArrayCellChangeIsUndoneAndRedone()
        {
            var a = new Control { X = 1 };
            var b = new Control();
            var c = new Control();
            var row = new Row { Cells = new[] { a, b } };
            var manager = new CommandManager(row) { MaxCount = 50 };

            manager.Begin();
            // A slot replacement and a property edit share one step, so one Undo must restore both
            // the array contents and a.X.
            row.Cells[1] = c;
            a.X = 5;
            manager.End();

            manager.Undo();
            Assert.Equal(new[] { a, b }, row.Cells);
            Assert.Equal(1d, a.X);
            manager.Redo();
            Assert.Equal(new[] { a, c }, row.Cells);
            Assert.Equal(5d, a.X);
        }

        [Fact]
        public void EqualItemRemovedOrAddedIsUndone()
        {
            var row = new Row();
            row.Widths.AddRange(new[] { 10, 10 });
            row.Tags.Add("a");
            var manager = new CommandManager(row) { MaxCount = 50 };

            manager.Begin();
            // List.Remove drops only the first of the two equal 10s, and undo must put one back so
            // both return.
            row.Widths.Remove(10);
            manager.End();
            manager.Begin();
            // This adds a second "a" equal to the existing one, and undo should remove just one of
            // them.
            row.Tags.Add("a");
            manager.End();

            manager.Undo();
            Assert.Equal(new[] { "a" }, row.Tags);
            manager.Undo();
            Assert.Equal(new[] { 10, 10 }, row.Widths);
            manager.Redo();
            Assert.Equal(new[] { 10 }, row.Widths);
        }

        [Fact]
        public void ListWithEmptyEntryIsRecorded()
        {
            var row = new Row();
            // The null entry is present before the manager is created. The step must still be
            // recorded and undone back to a single null.
            row.Tags.Add(null);
            var manager = new CommandManager(row) { MaxCount = 50 };

            manager.Begin();
            row.Tags.Add("b");
            manager.End();

            manager.Undo();
            Assert.Equal(new string[] { null }, row.Tags);
        }

        [Fact]
        public void UntouchedNumberListsLeaveNoStep()
        {
            var row = new Row();
            row.Widths.Add(10);
            // Order is marked IsListOrder and Widths is not, but with neither changed, no step
            // results.
            row.Order.Add(20);
            var manager = new CommandManager(row) { MaxCount = 50 };

            manager.Begin();
            manager.End();
            Assert.False(manager.CanUndo);
        }
    }
}
