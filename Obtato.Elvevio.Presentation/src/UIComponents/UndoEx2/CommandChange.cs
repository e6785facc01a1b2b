/*
 * Snapshots the public instance properties of any object in Begin. A HierarchyAttribute, taken
 * from the property or otherwise from the class (default Ignore), decides which properties are
 * read and whether list, dictionary or object values are followed into child commands gathered in
 * innerCommand. End compares each snapshotted value, keeps the differing ones and finishes the
 * children. Undo and Redo write the changed properties and then forward to the children.
 * Inspection up the parent chain keeps an object already being tracked from getting a second
 * command, so cyclic graphs stop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Obtato.Elvevio.Presentation.UIComponents.UndoEx2 {

    /// <summary>
    /// プロパティの変更を扱うコマンド
    /// </summary>
    /// <remarks>
    /// <para>対象プロパティ, Hierarchy属性指定なしの場合 => 継承の  浅い
    /// <para>対象プロパティ, Hierarchy属性:Shallow指定の場合  => 対象プロパティの・継承の浅い
    /// <para>対象プロパティ, Hierarchy属性:Advance指定の場合  => 対象プロパティの深い・継承の深い
    /// <para>対象プロパティ, Hierarchy属性:Ignore指定の場合   => 対象プロパティの除外</para>
    /// </remarks>
    public class CommandChange : CommandBase {
        /// <summary>
        /// 変更前のプロパティの値
        /// </summary>
        Dictionary<PropertyInfo, object> undoInfoList;
        /// <summary>
        /// 変更後のプロパティの値
        /// </summary>
        Dictionary<PropertyInfo, object> redoInfoList;
        /// <summary>
        /// パブリックプロパティーで、固有の継承であること
        /// </summary>        
        List<PropertyInfo> propertyList;
        /// <summary>
        /// 内部的なコマンド
        /// </summary>
        CommandCollection innerCommand;
        /// <summary>
        /// 対象となる要素
        /// </summary>
        object currentElement;
        /// <summary>
        /// Hierarchy属性（クラス属性）
        /// </summary>
        HierarchyAttribute classAttr;

        /// <summary>
        /// CommandChange のコンストラクタ
        /// </summary>
        /// <param name="parent">親クラス</param>
        /// <param name="element">対象となる要素</param>
        public CommandChange(ICommand parent, object element) : base(parent) {
            // The object is the target of every GetValue and SetValue call, and it is the identity
            // Inspection compares against.
            currentElement = element;

            // Because && binds tighter than ||, this keeps properties that are readable, writable
            // and not indexed, plus every property whose type is generic, a list or a dictionary,
            // even if it is read-only.
            propertyList = (from p in element.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).ToList()
                            where (p.CanRead && p.CanWrite && (p.GetIndexParameters().Length == 0) ||
                             p.PropertyType.IsGenericType || IsIListType(p.PropertyType) || IsIDictionaryType(p.PropertyType))
                            select p).ToList();

            undoInfoList = new Dictionary<PropertyInfo, object>();
            // The default is Ignore, so a class without HierarchyAttribute has no property
            // snapshotted unless that property carries its own attribute.
            classAttr = new HierarchyAttribute() {
                StatusType = TargetType.Ignore
            };
            if (System.Attribute.IsDefined(currentElement.GetType(), typeof(HierarchyAttribute), true)) {
                // Only the first HierarchyAttribute found, including inherited ones, is used.
                classAttr = currentElement.GetType().GetCustomAttributes(typeof(HierarchyAttribute), true)[0] as HierarchyAttribute;
            }
        }
        /// <summary>
        /// 内部的コマンド群
        /// </summary>
        public ICommandChild InnerCommand {
            get { return innerCommand; }
        }
        /// <summary>
        /// コマンドの中で変更があるか
        /// </summary>
        public override bool IsChanged {
            get {
                // The command reports no change only when End has not built redoInfoList and no
                // inner command is left.
                if (redoInfoList == null && innerCommand == null) {
                    return false;
                }
                // A changed direct property, or any change in the child commands, makes the whole
                // object count as changed.
                return redoInfoList.Count > 0 || (innerCommand != null && innerCommand.IsChanged);
            }
        }

        /// <summary>
        /// 更新を開始する
        /// </summary>
        public override void Begin() {
            // A fresh collection is built on each Begin to hold the child commands for nested
            // lists, dictionaries and objects.
            CommandCollection cmdCollection = new CommandCollection();

            this.propertyList.ForEach(p => {
                // If a getter throws, reflection wraps the error in TargetInvocationException.
                // That property is then skipped and the loop continues with the next one.
                try {
                    // An attribute on the property overrides the class-level one.
                    HierarchyAttribute hAttr = classAttr;
                    if (p.GetCustomAttributes(typeof(HierarchyAttribute), true).Length > 0) {
                        hAttr = p.GetCustomAttributes(typeof(HierarchyAttribute), true)[0] as HierarchyAttribute;
                    }
                    // 指定以上の属性の物なら参照する
                    if (hAttr.StatusType != TargetType.Ignore) {
                        // Value types, enums and strings are stored as plain values, but only when
                        // they are writable, since Undo must set them back.
                        if (p.PropertyType.IsValueType || p.PropertyType.IsEnum || p.PropertyType == typeof(string)) {
                            // 値型, Enum, string型はUndo情報として追加
                            if (p.CanWrite) {
                                this.undoInfoList.Add(p, p.GetValue(currentElement, null));
                            }
                        }
                        else if (IsIListType(p.PropertyType)) {
                            // The list reference itself is stored when writable. Only with Advance
                            // are its contents tracked by a CommandList, and then only if that
                            // list is not already tracked up the chain.
                            if (p.CanWrite) {
                                this.undoInfoList.Add(p, p.GetValue(currentElement, null));
                            }
                            if (hAttr.StatusType == TargetType.Advance) {
                                IList elementList = p.GetValue(currentElement, null) as IList;
                                if (elementList != null && !Inspection(elementList)) {
                                    cmdCollection.CommandList.Add(new CommandList(this, elementList, hAttr.IsListOrder));
                                }
                            }
                        }
                        else if (IsIDictionaryType(p.PropertyType)) {
                            // Dictionaries follow the same rule as lists, but their contents go to
                            // a CommandDictionary.
                            if (p.CanWrite) {
                                this.undoInfoList.Add(p, p.GetValue(currentElement, null));
                            }
                            if (hAttr.StatusType == TargetType.Advance) {
                                IDictionary elementList = p.GetValue(currentElement, null) as IDictionary;
                                if (elementList != null && !Inspection(elementList)) {
                                    cmdCollection.CommandList.Add(new CommandDictionary(this, elementList, hAttr.IsListOrder));
                                }
                            }
                        }
                        else {
                            // Any other reference type is read once, and that same instance is
                            // both stored and, with Advance, followed by a nested CommandChange.
                            object element = p.GetValue(currentElement, null);
                            if (p.CanWrite) {
                                this.undoInfoList.Add(p, element);
                            }
                            if (hAttr.StatusType == TargetType.Advance) {
                                if (element != null && !Inspection(element)) {
                                    cmdCollection.CommandList.Add(new CommandChange(this, element));
                                }
                            }
                        }
                    }
                }
                catch (TargetInvocationException) {
                    //継承出来ないので調査しない
                }

            });

            // Begin is forwarded only after all children are added, so the nested snapshots are
            // taken together.
            innerCommand = cmdCollection;
            innerCommand.Begin();
        }

        /// <summary>
        /// 更新を終了する
        /// </summary>
        public override void End() {
            // Only properties snapshotted in Begin are checked, so read-only properties never
            // enter redoInfoList.
            this.redoInfoList = new Dictionary<PropertyInfo, object>();
            this.undoInfoList.Keys.ToList().ForEach(p => {
                // IsValueType is also true for enums, so they take this branch.
                if (p.PropertyType.IsValueType || p.PropertyType == typeof(string)) {
                    // 値型, Enum, string型は値の変化を確認
                    var undoValue = this.undoInfoList[p] as System.IComparable;
                    if (undoValue != null) {
                        // For example, an int stored as 10 and now 12 gives a non-zero CompareTo,
                        // and 12 is stored as the redo value.
                        if (undoValue.CompareTo(p.GetValue(currentElement, null)) != 0) {
                            this.redoInfoList.Add(p, p.GetValue(currentElement, null));
                        }
                    }
                    else {
                        // Values that are null or not IComparable are compared by ToString, with
                        // null read as an empty string.
                        var undo = this.undoInfoList[p];
                        var redo = p.GetValue(currentElement, null);
                        if ((undo == null ? string.Empty : undo.ToString()) != (redo == null ? string.Empty : redo.ToString())) {
                            this.redoInfoList.Add(p, p.GetValue(currentElement, null));
                        }
                    }
                }
                else {
                    // 参照型の場合、異なっているだけ
                    if (this.undoInfoList[p] != p.GetValue(currentElement, null)) {
                        // Reference types are compared by identity. A replaced instance counts as
                        // a change, but edits inside the same instance do not; those are left to
                        // the inner commands.
                        this.redoInfoList.Add(p, p.GetValue(currentElement, null));
                    }
                }
            });
            // After finishing, an inner collection with no changed children is disposed and
            // dropped, so Undo and Redo skip it.
            innerCommand.End();
            if (!innerCommand.IsChanged) {
                innerCommand.Dispose();
                innerCommand = null;
            }
        }

        /// <summary>
        /// 更新する前に戻す
        /// </summary>
        public override void Undo() {
            // Only changed properties are set back, and nested state is restored after them.
            foreach (var key in this.redoInfoList.Keys) {
                key.SetValue(currentElement, this.undoInfoList[key], null);
            }
            if (innerCommand != null) {
                innerCommand.Undo();
            }
        }

        /// <summary>
        /// 変更後の状態に戻す
        /// </summary>
        public override void Redo() {
            // Redo writes the End values first, then replays the nested commands.
            foreach (var key in this.redoInfoList.Keys) {
                key.SetValue(currentElement, this.redoInfoList[key], null);
            }
            if (innerCommand != null) {
                innerCommand.Redo();
            }
        }

        /// <summary>
        /// The check is by reference. It climbs through the parents until one returns true or the
        /// chain ends at a CommandCollection, which always returns false.
        /// </summary>
        public override bool Inspection(object element) {
            return Parent.Inspection(element) || currentElement == element;
        }


        /// <summary>
        /// Only explicit disposal clears the snapshots and children. The finalizer path does
        /// nothing here.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (this.undoInfoList != null) {
                    this.undoInfoList.Clear();
                    this.undoInfoList = null;
                }
                if (this.redoInfoList != null) {
                    this.redoInfoList.Clear();
                    this.redoInfoList = null;
                }
                if (this.propertyList != null) {
                    this.propertyList.Clear();
                    this.propertyList = null;
                }
                if (innerCommand != null) {
                    innerCommand.Dispose();
                    innerCommand = null;
                }
                this.currentElement = null;
            }
        }

        /// <summary>
        /// The finalizer calls Dispose(false), which leaves all fields as they are.
        /// </summary>
        ~CommandChange() {
            Dispose(false);
        }
    }
}
