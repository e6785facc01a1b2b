/*
 * Records a WPF element's readable and writable properties and its attached properties in Begin,
 * compares them again in End, and keeps only those that differ, so that Undo and Redo can write
 * the old or new values back. Begin must run before End, because End looks up every property in
 * the dictionary that Begin filled. End must run before Undo or Redo, because those two walk the
 * redo dictionaries that only End creates. Ordinary properties are compared by their ToString
 * text, and attached properties by object.Equals.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Markup.Primitives;
using System.Windows.Markup;
using System.Collections.Generic;
using System.Linq;

namespace Obtato.Elvevio.Presentation.UIComponents.UndoEx {

    /// <summary>
    /// プロパティの変更を扱うコマンド
    /// </summary>
    /// <remarks>
    /// <para>各継承プロパティとアタッチドプロパティの変更のみ参照</para>
    /// </remarks>
    public class CommandChange : ICommand {
        /// <summary>
        /// リソースが破棄されたか
        /// </summary>
        bool disposed = false;
        /// <summary>
        /// 変更前のプロパティの値
        /// </summary>
        Dictionary<PropertyInfo, object> undoInfoList;
        /// <summary>
        /// 変更前のアタッチ属性の値
        /// </summary>
        Dictionary<MarkupProperty, object> undoAttachList;
        /// <summary>
        /// 変更後のプロパティの値
        /// </summary>
        Dictionary<PropertyInfo, object> redoInfoList;
        /// <summary>
        /// 変更後のアタッチ属性の値
        /// </summary>
        Dictionary<MarkupProperty, object> redoAttachList;
        /// <summary>
        /// パブリックプロパティーで、固有の継承であること
        /// </summary>        
        List<PropertyInfo> propertyList;
        /// <summary>
        /// 対象となる要素
        /// </summary>
        FrameworkElement currentElement;

        /// <summary>
        /// CommandChangeのコンストラクタ
        /// </summary>
        /// <param name="element"></param>
        public CommandChange(FrameworkElement element) {
            // The element is the target of every later GetValue and SetValue call.
            this.currentElement = element;

            // The list is computed once, so Begin and End read the same properties in the same
            // order. Only properties with both a getter and a setter are kept, since Undo and Redo
            // must write them back.
            this.propertyList = element.GetType().GetProperties().ToList().Where(p => { return p.CanRead && p.CanWrite; }).ToList();
            // Only the undo dictionaries exist after construction. The redo ones are created in
            // End, which is why IsChanged treats a null redo dictionary as no change.
            this.undoInfoList = new Dictionary<PropertyInfo, object>();
            this.undoAttachList = new Dictionary<MarkupProperty, object>();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CommandChange() {
            // The finalizer path passes false, but Dispose(bool) clears the same fields either
            // way.
            Dispose(false);
        }

        /// <summary>
        /// コマンドの中で変更があるか
        /// </summary>
        public bool IsChanged {
            get {
                // Before End has run, or after Dispose, the redo dictionaries are null and the
                // command reports no change.
                if (redoAttachList == null || redoInfoList == null) {
                    return false;
                }
                // A single differing property, ordinary or attached, is enough to count as a
                // change.
                return redoAttachList.Count > 0 || redoInfoList.Count > 0;
            }
        }

        /// <summary>
        /// 更新を開始する
        /// </summary>
        public void Begin() {
            // Dictionary.Add throws ArgumentException on a duplicate key, so calling Begin twice
            // on one instance throws.
            propertyList.ForEach(p => {
                this.undoInfoList.Add(p, p.GetValue(currentElement, null));
            });

            // MarkupWriter gives the element's serializable properties. Only the attached ones are
            // snapshotted here.
            var markup = MarkupWriter.GetMarkupObjectFor(currentElement);
            if (markup != null) {
                foreach (MarkupProperty prop in markup.Properties) {
                    if (prop.IsAttached) {
                        undoAttachList.Add(prop, prop.Value);
                    }
                }
            }
        }

        /// <summary>
        /// 更新を終了する
        /// </summary>
        public void End() {
            // End builds new redo dictionaries each time, so calling it again recomputes the
            // changes from the Begin snapshot.
            this.redoInfoList = new Dictionary<PropertyInfo, object>();
            this.redoAttachList = new Dictionary<MarkupProperty, object>();

            this.propertyList.ForEach(p => {
                // The indexer throws KeyNotFoundException if Begin has not filled the snapshot.
                var undoValue = this.undoInfoList[p];
                var redoValue = p.GetValue(currentElement, null);
                // The values are compared as text, with null read as an empty string. A Width of
                // 100.0 before and after gives "100" both times, so no entry is made, and a null
                // Tag equals an empty-string Tag.
                if ((undoValue == null ? string.Empty : undoValue.ToString()) != (redoValue == null ? string.Empty : redoValue.ToString())) {
                    // The getter is read again, and that value is stored as the state Redo
                    // restores.
                    this.redoInfoList.Add(p, p.GetValue(currentElement, null));
                }
            });

            // Each MarkupProperty captured in Begin is read again through its Value.
            foreach (var item in this.undoAttachList) {
                // Values are compared with Equals, so equal boxed values do not count as a change.
                if (!object.Equals(item.Key.Value, item.Value)) {
                    this.redoAttachList.Add(item.Key, item.Key.Value);
                }
            }
        }

        /// <summary>
        /// 更新する前に戻す
        /// </summary>
        public void Undo() {
            // Attached properties are restored first, through their PropertyDescriptor, using the
            // old value stored under the same MarkupProperty key.
            foreach (var markup in this.redoAttachList.Keys) {
                markup.PropertyDescriptor.SetValue(currentElement, this.undoAttachList[markup]);
            }

            // Only the keys that End found changed are written, so properties that did not change
            // are never set.
            foreach (var key in this.redoInfoList.Keys) {
                key.SetValue(currentElement, this.undoInfoList[key], null);
            }
        }

        /// <summary>
        /// 変更後の状態に戻す
        /// </summary>
        public void Redo() {
            // Redo mirrors Undo in the same order, but writes the values stored at End.
            foreach (var markup in this.redoAttachList.Keys) {
                markup.PropertyDescriptor.SetValue(currentElement, this.redoAttachList[markup]);
            }

            foreach (var key in this.redoInfoList.Keys) {
                key.SetValue(currentElement, this.redoInfoList[key], null);
            }
        }

        #region IDisposable メンバ

        /// <summary>
        /// リソースを破棄する
        /// </summary>
        public void Dispose() {
            // Managed cleanup runs, and the finalizer is then suppressed because nothing is left
            // for it to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// リソースを破棄する
        /// </summary>
        /// <param name="disposing">マネージ・リソースも破棄する</param>
        protected virtual void Dispose(bool disposing) {
            // The disposed flag makes any later call a no-op.
            if (!this.disposed) {
                if (this.undoInfoList != null) {
                    this.undoInfoList.Clear();
                    this.undoInfoList = null;
                }
                // Once this is null, IsChanged returns false for a disposed command.
                if (this.redoInfoList != null) {
                    this.redoInfoList.Clear();
                    this.redoInfoList = null;
                }
                if (this.propertyList != null) {
                    this.propertyList.Clear();
                    this.propertyList = null;
                }
                this.currentElement = null;
                this.disposed = true;
            }
        }

        #endregion
    }
}
