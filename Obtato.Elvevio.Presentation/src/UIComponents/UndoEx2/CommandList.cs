/*
 * Records the before and after contents of one IList for undo and redo. Begin snapshots the
 * elements and wraps them in nested commands inside one CommandCollection: a CommandList for list
 * elements, a CommandDictionary for dictionaries and a CommandChange for anything else. End
 * compares the list with the snapshot and stores the removed items, the added items or the
 * complete new contents; it keeps the nested commands only if they recorded a change. Undo and
 * Redo apply the stored difference to the list first and then replay the nested commands. Begin
 * must run before End, and Inspection walks the parent chain so that an object already being
 * tracked is not tracked again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Obtato.Elvevio.Presentation.UIComponents.UndoEx2
{
    public class CommandList : CommandBase
    {
        /// <summary>
        /// The tracked list. Inspection also compares against it.
        /// </summary>
        private IList parentList;
        private CommandCollection innerCommand;
        /// <summary>
        /// Snapshot taken in Begin. In unordered mode, End sets it to null when a list of the same
        /// count is found unchanged.
        /// </summary>
        private List<object> undoElementList;
        /// <summary>
        /// Set by End to the removed items when isDeleted is true, the added items when false, or
        /// the full new contents when null.
        /// </summary>
        private List<object> redoElementList;
        /// <summary>
        /// true means items were removed and false means items were added. null means the count is
        /// unchanged, or the command is in list-order mode, where this field is never set.
        /// </summary>
        private bool? isDeleted;
        /// <summary>
        /// When true, End stores the full new contents for any change in count or order instead of
        /// an added or removed set. Nested lists and dictionaries inherit this mode.
        /// </summary>
        private bool isListOrder;

        /// <summary>
        /// Creates a command in unordered mode; isListOrder stays false.
        /// </summary>
        public CommandList(ICommand parent, IList element) : base(parent)
        {
            parentList = element;
        }

        public CommandList(ICommand parent, IList element, bool listOrder) : base(parent)
        {
            parentList = element;
            isListOrder = listOrder;
        }

        public ICommandChild InnerCommand { get { return this.innerCommand; } }

        /// <summary>
        /// Changed when End stored both snapshots, or when a nested command still exists and
        /// reports a change. In unordered mode an unchanged list nulls undoElementList, so only
        /// nested changes count.
        /// </summary>
        public override bool IsChanged
        {
            get
            {
                if (undoElementList == null || redoElementList == null)
                {
                    if (innerCommand == null)
                    {
                        return false;
                    }
                }

                if ((undoElementList != null && redoElementList != null) || (innerCommand != null && innerCommand.IsChanged))
                {
                    return true;
                }
                return false;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:スコープを失う前にオブジェクトを破棄")]
        public override void Begin()
        {
            // A null list records nothing and leaves innerCommand null.
            if (parentList != null)
            {
                CommandCollection command = new CommandCollection();
                undoElementList = new List<object>();

                foreach (var element in parentList)
                {
                    undoElementList.Add(element);
                    // Skips null entries, which have nothing to track, and elements that are
                    // already tracked higher up the chain, which stops cycles from recursing
                    // forever.
                    if (element == null || Inspection(element))
                    {
                        continue;
                    }

                    // Nested lists and dictionaries get their own commands in the same mode, so
                    // changes inside them are undone apart from this list's membership.
                    if (IsIListType(element.GetType()))
                    {
                        var child = element as IList;
                        if (child != null && !Inspection(child))
                        {
                            command.CommandList.Add(new CommandList(this, child, isListOrder));
                        }
                    }
                    else if (IsIDictionaryType(element.GetType()))
                    {
                        var child = element as IDictionary;
                        if (child != null && !Inspection(child))
                        {
                            command.CommandList.Add(new CommandDictionary(this, child, isListOrder));
                        }
                    }
                    else
                    {
                        // Any other element gets a CommandChange for changes to its own state.
                        command.CommandList.Add(new CommandChange(this, element));
                    }
                }

                innerCommand = command;
                // Begin runs on the collection only after all nested commands exist.
                innerCommand.Begin();
            }
        }

        public override void End()
        {
            if (parentList != null)
            {
                // Unordered mode compares counts first. Fewer items mean removals and more mean
                // additions; an equal count checks each position.
                if (!isListOrder)
                {
                    if (undoElementList.Count > parentList.Count)
                    {
                        isDeleted = true;
                        // Each element still in the list matches off one recorded element, so of
                        // duplicate or equal-valued items only as many as were removed are kept.
                        var remaining = parentList.Cast<object>().ToList();
                        // Example: snapshot [a, b, a, c] and current [a, c] give [b, a], the items
                        // Undo adds back.
                        redoElementList = undoElementList.FindAll(elem => { return !remaining.Remove(elem); }).ToList();
                    }
                    else if (undoElementList.Count < parentList.Count)
                    {
                        isDeleted = false;
                        redoElementList = new List<object>();
                        // Works on a copy so that each snapshot item matches off only one current
                        // item. For example, snapshot [a, b] and current [a, x, b, x] give [x, x].
                        var recorded = new List<object>(undoElementList);
                        foreach (var item in parentList)
                        {
                            if (!recorded.Remove(item))
                            {
                                redoElementList.Add(item);
                            }
                        }
                    }
                    else
                    {
                        // An equal count also covers one element replaced by another. Any position
                        // that differs makes the whole current list the redo snapshot.
                        isDeleted = null;

                        var flg = true;
                        for (var i = 0; i < parentList.Count; i++)
                        {
                            // Equals compares boxed value types by value, so an untouched list of
                            // them does not count as reordered.
                            if (!object.Equals(undoElementList[i], parentList[i]))
                            {
                                flg = false;
                                break;
                            }
                        }

                        if (!flg)
                        {
                            redoElementList = new List<object>();
                            foreach (var item in parentList)
                            {
                                redoElementList.Add(item);
                            }
                        }
                        else
                        {
                            // With no difference, dropping the snapshot makes IsChanged and Undo
                            // depend only on the nested commands.
                            undoElementList = null;
                        }
                    }
                }
                else
                {
                    // Ordered mode: a change in count, or any differing position, stores the full
                    // current contents. isDeleted stays null, so Undo and Redo rebuild the list.
                    if (undoElementList.Count != parentList.Count)
                    {
                        redoElementList = new List<object>();
                        foreach (var item in parentList)
                        {
                            redoElementList.Add(item);
                        }
                    }
                    else
                    {
                        var flg = false;
                        for (var i = 0; i < parentList.Count; i++)
                        {
                            if (!object.Equals(undoElementList[i], parentList[i]))
                            {
                                flg = true;
                                break;
                            }
                        }

                        if (flg)
                        {
                            redoElementList = new List<object>();
                            foreach (var item in parentList)
                            {
                                redoElementList.Add(item);
                            }
                        }
                    }
                }

                // Nested commands are ended after the diff. If none of them changed, the
                // collection is disposed and dropped so that Undo and Redo skip it.
                innerCommand.End();

                if (!innerCommand.IsChanged)
                {
                    innerCommand.Dispose();
                    innerCommand = null;
                }
            }
        }

        public override void Undo()
        {
            try
            {
                // Undoing a removal re-adds the items with Add, so they land at the end of the
                // list, not at their old positions. Undoing an addition removes one matching
                // occurrence for each stored item.
                if (!isListOrder && isDeleted != null)
                {
                    if ((bool)isDeleted)
                    {
                        foreach (var item in redoElementList)
                        {
                            parentList.Add(item);
                        }
                    }
                    else
                    {
                        foreach (var item in redoElementList)
                        {
                            parentList.Remove(item);
                        }
                    }
                }

                // When isDeleted is null, the list is rebuilt from the snapshot. An array cannot
                // grow, so its elements are set in place instead.
                if (undoElementList != null && isDeleted == null)
                {
                    if (parentList.IsFixedSize)
                    {
                        for (var i = 0; i < undoElementList.Count; i++)
                        {
                            parentList[i] = undoElementList[i];
                        }
                    }
                    else
                    {
                        parentList.Clear();
                        undoElementList.ForEach(elem => { parentList.Add(elem); });
                    }
                }

                // Nested commands are undone after the list itself is restored.
                if (innerCommand != null)
                {
                    innerCommand.Undo();
                }
            }
            catch (NotSupportedException)
            {
                // If the list throws NotSupportedException, the undo ends quietly and any later
                // step, including the nested commands, is skipped.
                return;
            }
        }

        /// <summary>
        /// Mirrors Undo. Stored removals are removed again, additions are re-added at the end, and
        /// full snapshots are replayed.
        /// </summary>
        public override void Redo()
        {
            try
            {
                if (!isListOrder && isDeleted != null)
                {
                    if ((bool)isDeleted)
                    {
                        foreach (var item in redoElementList)
                        {
                            parentList.Remove(item);
                        }
                    }
                    else
                    {
                        foreach (var item in redoElementList)
                        {
                            parentList.Add(item);
                        }
                    }
                }

                // In unordered mode this branch runs only when positions differed in a list of the
                // same count.
                if (redoElementList != null && isDeleted == null)
                {
                    if (parentList.IsFixedSize)
                    {
                        for (var i = 0; i < redoElementList.Count; i++)
                        {
                            parentList[i] = redoElementList[i];
                        }
                    }
                    else
                    {
                        parentList.Clear();
                        redoElementList.ForEach(elem => { parentList.Add(elem); });
                    }
                }


                if (innerCommand != null)
                {
                    innerCommand.Redo();
                }
            }
            catch (NotSupportedException)
            {
                return;
            }
        }

        /// <summary>
        /// True if element is this list or is tracked by any ancestor. The chain ends at a parent
        /// such as CommandManager, which compares against its root element.
        /// </summary>
        public override bool Inspection(object element)
        {
            return Parent.Inspection(element) || parentList == element;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (undoElementList != null)
                {
                    undoElementList.Clear();
                    undoElementList = null;
                }

                if (redoElementList != null)
                {
                    redoElementList.Clear();
                    redoElementList = null;
                }

                parentList = null;
            }
        }

        /// <summary>
        /// Runs Dispose(false), which releases nothing.
        /// </summary>
        ~CommandList()
        {
            Dispose(false);
        }
    }
}
