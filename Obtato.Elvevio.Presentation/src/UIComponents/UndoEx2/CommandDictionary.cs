/*
 * Tracks the entries of an IDictionary. Begin copies each entry, read later through its Key and
 * Value properties, and builds child commands for the entry values. In unordered mode, End
 * classifies the change: fewer entries means a deletion and keeps the removed entries, more means
 * an addition and keeps the new ones, and an equal count compares the contents and keeps the full
 * current set if they differ. In ordered mode, End keeps the full current set whenever the count
 * or the sequence differs. Undo and Redo then add, remove or rebuild entries accordingly and
 * replay the child commands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

namespace Obtato.Elvevio.Presentation.UIComponents.UndoEx2 {
    public class CommandDictionary : CommandBase {
        /// <summary>
        /// This is the dictionary whose entries are snapshotted and rewritten.
        /// </summary>
        IDictionary parentList;
        /// <summary>
        /// 内部的コマンド群
        /// </summary>
        CommandCollection innerCommand;
        /// <summary>
        /// 更新前のリスト
        /// </summary>
        List<object> undoElementList;
        /// <summary>
        /// 更新後のリスト
        /// </summary>
        List<object> redoElementList;
        /// <summary>
        /// 項目が削除されたか（追加はFalse）。
        /// </summary>
        bool? isDeleted = null;
        /// <summary>
        /// 順序が影響するサブコレクションかどうか
        /// </summary>
        bool isListOrder;

        #region コンストラクタ
        /// <summary>
        /// CommandDictionary のコンストラクタ
        /// </summary>
        /// <param name="parent">親クラス</param>
        /// <param name="element">対象となる要素</param>
        public CommandDictionary(ICommand parent, IDictionary element) : base(parent) {
            // With this constructor isListOrder stays false, so End uses key matching instead of
            // position.
            parentList = element;
        }

        /// <summary>
        /// CommandDictionary のコンストラクタ
        /// </summary>
        /// <param name="parent">親クラス</param>
        /// <param name="element">対象となる要素</param>
        /// <param name="listOrder">順序が影響するサブコレクションかどうか</param>
        public CommandDictionary(ICommand parent, IDictionary element, bool listOrder) : base(parent) {
            // A listOrder of true makes End compare entries by position, and it is passed on to
            // nested list and dictionary commands.
            parentList = element;
            isListOrder = listOrder;
        }
        #endregion

        /// <summary>
        /// 内部的コマンド群
        /// </summary>
        public ICommandChild InnerCommand {
            // This is null until Begin runs, and again after End if no child changed.
            get { return innerCommand; }
        }

        /// <summary>
        /// コマンドの中で変更があるか
        /// </summary>
        public override bool IsChanged {
            get {
                // The command reports no change when the before/after pair is incomplete and no
                // inner command has changed.
                if ((undoElementList == null || redoElementList == null) && (innerCommand == null || !innerCommand.IsChanged)) {
                    return false;
                }
                // A stored pair means End recorded a difference. The equal-content case in End
                // sets undoElementList to null to avoid that.
                if ((undoElementList != null && redoElementList != null) || (innerCommand != null && innerCommand.IsChanged)) {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 更新を開始する
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:スコープを失う前にオブジェクトを破棄")]
        public override void Begin() {
            // A null dictionary records nothing, so IsChanged stays false.
            if (parentList != null) {
                CommandCollection cmdCollection = new CommandCollection();

                // The entries are copied into a new list, so later edits to the dictionary do not
                // change the snapshot.
                undoElementList = new List<object>();
                foreach (var elem in parentList) {
                    this.undoElementList.Add(elem);
                    // A nested list or dictionary value gets its own command, and any other value is
                    // followed as an object. Objects already on the parent chain are skipped.
                    object value = GetEntryValue(elem);
                    // Null values, and values already tracked up the parent chain, get no child
                    // command.
                    if (value != null && !Inspection(value)) {
                        if (IsIListType(value.GetType())) {
                            IList elementList = value as IList;
                            if (elementList != null && !Inspection(elementList)) {
                                cmdCollection.CommandList.Add(new CommandList(this, elementList, isListOrder));
                            }
                        }
                        else if (IsIDictionaryType(value.GetType())) {
                            IDictionary elementList = value as IDictionary;
                            if (elementList != null && !Inspection(elementList)) {
                                cmdCollection.CommandList.Add(new CommandDictionary(this, elementList, isListOrder));
                            }
                        }
                        else {
                            // Other values are followed by CommandChange, which then applies its
                            // own HierarchyAttribute rules.
                            cmdCollection.CommandList.Add(new CommandChange(this, value));
                        }
                    }
                }

                // Children begin together after the whole dictionary has been scanned.
                innerCommand = cmdCollection;
                innerCommand.Begin();
            }
        }

        /// <summary>
        /// 更新を終了する
        /// </summary>
        public override void End() {
            if (parentList != null) {
                // In unordered mode, changes are matched by key, so enumeration order does not
                // matter.
                if (!isListOrder) {
                    // For example, with 5 entries at Begin and 3 now, isDeleted becomes true and
                    // redoElementList holds the 2 entries whose keys no longer exist.
                    if (this.undoElementList.Count > this.parentList.Count) {
                        // 突合にて、削除された項目があるか
                        isDeleted = true;
                        // Contains on an IDictionary checks keys, so the key of each stored entry
                        // is looked up the way the dictionary compares keys.
                        redoElementList = this.undoElementList.FindAll(elem => { return !this.parentList.Contains(GetEntryKey(elem)); }).ToList();
                    }
                    else if (this.undoElementList.Count < this.parentList.Count) {
                        // 突合にて、追加された項目があるか
                        isDeleted = false;
                        // When entries were added, redoElementList holds each current entry that
                        // is not found in the snapshot by Equals.
                        redoElementList = new List<object>();
                        foreach (var elem in this.parentList) {
                            if (!this.undoElementList.Contains(elem)) {
                                redoElementList.Add(elem);
                            }
                        }
                    }
                    else {
                        // 内容に違いがあるか
                        isDeleted = null;
                        // With an equal count, each snapshotted entry is checked for the same key
                        // with an equal value. For {a:1,b:2} now {a:1,b:3}, entry b fails, the
                        // loop stops, and all current entries are stored, so Undo rebuilds from
                        // the snapshot.
                        bool isChanged = true;
                        // The count is equal in this branch, so every index is valid for
                        // undoElementList.
                        for (int index = 0; index < parentList.Count; index++) {
                            if (!ContainsEntry(parentList, this.undoElementList[index])) {
                                isChanged = false;
                                break;
                            }
                        }
                        if (!isChanged) {
                            redoElementList = new List<object>();
                            foreach (var elem in parentList) {
                                redoElementList.Add(elem);
                            }
                        }
                        else {
                            // When every entry matched, the snapshot is dropped, so IsChanged
                            // ignores this level and Undo skips the rebuild.
                            this.undoElementList = null;
                        }
                    }
                }
                else {
                    // 順序が影響するList型
                    if (this.undoElementList.Count != this.parentList.Count) {
                        // 追加・削除
                        redoElementList = new List<object>();
                        // In ordered mode a size change stores the full current content, and Undo
                        // and Redo rebuild the whole dictionary from the lists.
                        foreach (var elem in parentList) {
                            redoElementList.Add(elem);
                        }
                    }
                    else {
                        // 内容に違いがあるか
                        bool isChanged = false;
                        // The entries are compared position by position in enumeration order,
                        // using object.Equals.
                        int index = 0;
                        foreach (var elem in parentList) {
                            if (!object.Equals(this.undoElementList[index++], elem)) {
                                isChanged = true;
                                break;
                            }
                        }
                        if (isChanged) {
                            redoElementList = new List<object>();
                            foreach (var elem in parentList) {
                                redoElementList.Add(elem);
                            }
                        }
                    }

                }
                // innerCommand always exists here, because Begin created it whenever parentList
                // was non-null.
                innerCommand.End();
                if (!innerCommand.IsChanged) {
                    innerCommand.Dispose();
                    innerCommand = null;
                }
            }
        }

        /// <summary>
        /// 更新する前に戻す
        /// </summary>
        public override void Undo() {
            // Add, Remove and Clear throw NotSupportedException on a read-only or fixed-size
            // dictionary. The catch ends Undo at that point, including the inner undo.
            try {
                PropertyInfo propKey = null;
                PropertyInfo propValue = null;
                // In unordered mode, deleted entries are added back and added keys are removed.
                if (!isListOrder) {
                    if (isDeleted != null) {
                        if ((bool)isDeleted) {
                            foreach (var elem in redoElementList) {
                                // The Key and Value accessors are looked up on the first entry and
                                // reused for the rest.
                                if (propKey == null) {
                                    propKey = elem.GetType().GetProperty("Key");
                                    propValue = elem.GetType().GetProperty("Value");
                                }
                                parentList.Add(propKey.GetValue(elem, null), propValue.GetValue(elem, null));
                            }
                        }
                        else {
                            foreach (var elem in redoElementList) {
                                parentList.Remove(GetEntryKey(elem));
                            }
                        }
                    }
                }
                // isDeleted is null for the equal-count case and for every ordered case, so the
                // dictionary is cleared and rebuilt from the snapshot whenever one was kept.
                if (undoElementList != null && isDeleted == null) {
                    parentList.Clear();
                    this.undoElementList.ForEach(elem => {
                        if (propKey == null) {
                            propKey = elem.GetType().GetProperty("Key");
                            propValue = elem.GetType().GetProperty("Value");
                        }
                        parentList.Add(propKey.GetValue(elem, null), propValue.GetValue(elem, null));
                    });
                }
                // Nested values are restored after the entries themselves.
                if (innerCommand != null) {
                    innerCommand.Undo();
                }
            }
            catch (NotSupportedException) {
                // readonlyの場合は解除されない
            }
        }

        /// <summary>
        /// 変更後の状態に戻す
        /// </summary>
        public override void Redo() {
            // Redo is the mirror of Undo and is guarded by the same NotSupportedException catch.
            try {
                PropertyInfo propKey = null;
                PropertyInfo propValue = null;
                if (!isListOrder) {
                    if (isDeleted != null) {
                        if ((bool)isDeleted) {
                            foreach (var elem in redoElementList) {
                                parentList.Remove(GetEntryKey(elem));
                            }
                        }
                        else {
                            foreach (var elem in redoElementList) {
                                if (propKey == null) {
                                    propKey = elem.GetType().GetProperty("Key");
                                    propValue = elem.GetType().GetProperty("Value");
                                }
                                parentList.Add(propKey.GetValue(elem, null), propValue.GetValue(elem, null));
                            }
                        }
                    }
                }
                // A full rebuild happens only when End stored the complete current content.
                if (redoElementList != null && isDeleted == null) {
                    parentList.Clear();
                    this.redoElementList.ForEach(elem => {
                        if (propKey == null) {
                            propKey = elem.GetType().GetProperty("Key");
                            propValue = elem.GetType().GetProperty("Value");
                        }
                        parentList.Add(propKey.GetValue(elem, null), propValue.GetValue(elem, null));
                    });
                }
                if (innerCommand != null) {
                    innerCommand.Redo();
                }
            }
            catch (NotSupportedException) {
                // readonlyの場合は解除されない
            }
        }

        /// <summary>
        /// The check is by reference: this dictionary, or anything tracked by an ancestor, is
        /// already covered.
        /// </summary>
        public override bool Inspection(object element) {
            return Parent.Inspection(element) || parentList == element;
        }

        private static object GetEntryKey(object entry) {
            // Key is read by name through reflection, so any entry type with a Key property works.
            return entry.GetType().GetProperty("Key").GetValue(entry, null);
        }

        private static object GetEntryValue(object entry) {
            // Value is read by name through reflection, in the same way as Key.
            return entry.GetType().GetProperty("Value").GetValue(entry, null);
        }

        private static bool ContainsEntry(IDictionary dictionary, object entry) {
            object key = GetEntryKey(entry);
            // The entry matches only if the key exists and the stored value Equals the current
            // one. A key present with a different value does not match.
            return dictionary.Contains(key) && object.Equals(dictionary[key], GetEntryValue(entry));
        }

        #region IDisposable メンバ

        /// <summary>
        /// Only explicit disposal clears the lists. innerCommand is left as it is.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (undoElementList != null) {
                    undoElementList.Clear();
                    undoElementList = null;
                }
                if (redoElementList != null) {
                    redoElementList.Clear();
                    redoElementList = null;
                }
                parentList = null;
            }
        }

        /// <summary>
        /// The finalizer passes false, so nothing is released here.
        /// </summary>
        ~CommandDictionary() {
            Dispose(false);
        }
        #endregion
    }
}
