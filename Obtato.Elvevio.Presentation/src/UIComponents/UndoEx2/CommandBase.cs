/*
 * Shared base for the UndoEx2 commands. It stores the parent command and declares the Begin, End,
 * Undo, Redo, Inspection and IsChanged members that each subclass implements. It also supplies the
 * type tests that subclasses use to choose between a list command, a dictionary command and an
 * object command for a value. The public Dispose calls Dispose(true) and suppresses finalization.
 */
using System;
using System.Collections;

namespace Obtato.Elvevio.Presentation.UIComponents.UndoEx2 {
    public abstract class CommandBase : ICommandChild {
        /// <summary>
        /// Subclasses walk this reference in Inspection to check the chain of ancestors.
        /// CommandCollection passes null.
        /// </summary>
        public ICommand Parent { get; private set; }

        public abstract void Begin();

        public abstract void End();

        public abstract void Undo();

        public abstract void Redo();

        /// <summary>
        /// In subclasses this returns true when the object is already tracked somewhere up the
        /// parent chain, which stops recursion into cyclic references.
        /// </summary>
        public abstract bool Inspection(object element);

        protected abstract void Dispose(bool disposing);

        public abstract bool IsChanged { get; }

        /// <summary>
        /// コマンドベースのコンストラクタ
        /// </summary>
        /// <param name="parent">親クラス</param>
        protected CommandBase(ICommand parent) {
            this.Parent = parent;
        }

        /// <summary>
        /// Listのinterfaceをもっているか
        /// </summary>
        /// <param name="propertyType">プロパティの型</param>
        /// <returns>有 true, 無 false</returns>
        protected static bool IsIListType(Type propertyType) {
            // The non-generic IList test covers List<T> and arrays.
            if (typeof(IList).IsAssignableFrom(propertyType)) {
                return true;
            }
            // For open generic types, IsAssignableFrom holds when the definition is IList<>
            // itself. A property declared as IList<int> passes this way.
            if (propertyType.IsGenericType) {
                var genType = propertyType.GetGenericTypeDefinition();
                return typeof(System.Collections.Generic.IList<>).IsAssignableFrom(genType);
            }
            return false;
        }

        /// <summary>
        /// Dictionaryのinterfaceをもっているか
        /// </summary>
        /// <param name="propertyType">プロパティの型</param>
        /// <returns>有 true, 無 false</returns>
        protected static bool IsIDictionaryType(Type propertyType) {
            // The non-generic IDictionary test covers Dictionary<TKey,TValue> and Hashtable.
            if (typeof(IDictionary).IsAssignableFrom(propertyType)) {
                return true;
            }
            // The generic branch holds when the definition is IDictionary<,> itself, as for a
            // property declared as IDictionary<string,int>.
            if (propertyType.IsGenericType) {
                var genType = propertyType.GetGenericTypeDefinition();
                return typeof(System.Collections.Generic.IDictionary<,>).IsAssignableFrom(genType);
            }
            return false;
        }

        #region IDisposable メンバ

        /// <summary>
        /// リソースを破棄する
        /// </summary>
        public void Dispose() {
            // Subclasses supply only Dispose(bool). Finalization is suppressed after managed
            // cleanup.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
