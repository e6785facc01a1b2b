/*
 * Breaks references held by an object graph through reflection. It walks each field of an object
 * and its base types, sets reference fields to null, empties List, ObservableCollection and
 * Dictionary fields after visiting their elements, recurses into fields holding ViewModelBaseEX
 * subclasses, and finally disposes a ViewModelBaseEX. _fetchedItem records visited objects, so
 * cycles end and objects in an ignore list are skipped. Every loop stops as soon as
 * Application.Current is null. RemoveFieldAsync runs the walk on a lowest-priority thread, and
 * collection clearing is sent to the UI dispatcher. Exceptions at each step are swallowed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Obtato.Elvevio.Presentation.ViewModels;

namespace Obtato.Elvevio.Presentation.Helpers
{
    /// <remarks>
    /// フィールド値、変更通知オブジェクト、コマンドをクリアして参照カウンタを減らす
    /// </remarks>
    class ViewModelReleaseHelper : IDisposable
    {
        /// <summary>
        /// Holds objects already visited, plus any ignore list. List.Contains uses Equals, so an
        /// object equal to a visited one is also skipped.
        /// </summary>
        private List<object> _fetchedItem;
        internal ViewModelReleaseHelper()
        {
            _fetchedItem = new List<object>();
        }

        /// <summary>
        /// ToList copies the sequence, so the caller's collection is not changed. preparedList must
        /// not be null, because ToList throws on null.
        /// </summary>
        internal ViewModelReleaseHelper(IEnumerable<object> preparedList)
        {
            _fetchedItem = preparedList.ToList();
        }

        private static void RemoveCollection(ViewModelReleaseHelper thisObject, IEnumerable collection)
        {
            foreach (object item in collection)
            {
                // The walk is cut short whenever the application is gone, here and in every other
                // loop.
                if (Application.Current == null)
                {
                    return;
                }
                thisObject.RemoveField(item);
            }
        }

        private static void RemoveCollection<TKey, TValue>(ViewModelReleaseHelper thisObject, Dictionary<TKey, TValue> collection)
        {
            foreach (KeyValuePair<TKey, TValue> keyValuePair in collection)
            {
                if (Application.Current == null)
                {
                    return;
                }
                thisObject.RemoveField(keyValuePair.Key);
                thisObject.RemoveField(keyValuePair.Value);
            }
        }

        private void RemoveFieldInternal(object obj, IEnumerable<FieldInfo> fields)
        {
            foreach (FieldInfo field in fields)
            {
                if (Application.Current == null)
                {
                    return;
                }
                // Only fields declared exactly as ICommand take this branch; fields of concrete
                // command types fall through to the general branch below.
                if (field.FieldType == typeof(ICommand))
                {
                    try
                    {
                        field.SetValue(obj, null);
                    }
                    catch
                    {
                    }
                    continue;
                }

                // The field is cleared before its old value is walked, so the owner no longer
                // points at it. A field declared exactly as ViewModelBaseEX fails IsSubclassOf and
                // is only nulled, not walked.
                if (field.FieldType.IsSubclassOf(typeof(ViewModelBaseEX)))
                {
                    try
                    {
                        object vm = field.GetValue(obj);
                        field.SetValue(obj, null);
                        RemoveField(vm);
                        vm = null;
                    }
                    catch
                    {
                    }
                    continue;
                }

                // Field types are compared by GUID against ObservableCollection<>, List<> and
                // Dictionary<,>.
                if (field.FieldType.GUID == typeof(System.Collections.ObjectModel.ObservableCollection<>).GUID ||
                    field.FieldType.GUID == typeof(List<>).GUID ||
                    field.FieldType.GUID == typeof(Dictionary<,>).GUID)
                {
                    try
                    {
                        // Visits the elements before the collection is emptied.
                        RemoveCollectionItem(field.FieldType, field.GetValue(obj));
                    }
                    catch
                    {
                    }
                    try
                    {
                        MethodInfo ClearMethodInfo = field.FieldType.GetMethod("Clear", new Type[] { });
                        if (Application.Current != null)
                        {
                            // Clear goes through the dispatcher so it runs on the UI thread,
                            // because this walk may be on the background thread started by
                            // RemoveFieldAsync.
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                try
                                {
                                    ClearMethodInfo.Invoke(field.GetValue(obj), new object[] { });
                                }
                                catch
                                {
                                }
                            });
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        field.SetValue(obj, null);
                    }
                    catch
                    {
                    }
                    continue;
                }

                try
                {
                    // Every other reference-typed field, strings included, is set to null;
                    // value-type fields are left as they are.
                    if (field.FieldType.IsInterface || field.FieldType.IsClass)
                    {
                        field.SetValue(obj, null);
                    }
                }
                catch
                {
                }
            }
        }

        private void RemoveCollectionItem(Type type, object obj)
        {
            if (type.GUID == typeof(Dictionary<,>).GUID)
            {
                // The Action with object type arguments exists only to get the generic definition
                // of RemoveCollection. It is then closed over the dictionary's real type
                // arguments; for example, Dictionary<string, SomeVm> becomes
                // RemoveCollection<string, SomeVm>. null is the invocation target because the
                // method is static.
                new Action<ViewModelReleaseHelper, Dictionary<object, object>>(RemoveCollection<object, object>).Method.GetGenericMethodDefinition()
                    .MakeGenericMethod(type.GetGenericArguments()).Invoke(null, new object[] { this, obj });
                return;
            }
            if (type.GUID == typeof(System.Collections.ObjectModel.ObservableCollection<>).GUID ||
                 type.GUID == typeof(List<>).GUID)
            {
                RemoveCollection(this, obj as IEnumerable);
                return;
            }
        }

        internal void RemoveField(object obj)
        {
            if (Application.Current == null)
            {
                return;
            }

            if (null == obj)
            {
                return;
            }
            // Marking the object before walking it is what stops cycles: an object reached again
            // through its own fields returns here.
            if (_fetchedItem.Contains(obj))
            {
                return;
            }
            _fetchedItem.Add(obj);
            Type type = obj.GetType();

            // GetFields without DeclaredOnly does not return private fields of base classes, so
            // each base type is visited in turn. Inherited non-private fields are seen more than
            // once, but by then they are already null. Calling RemoveCollectionItem at each level
            // also walks the elements when obj is itself a collection.
            while (type != typeof(object))
            {
                RemoveCollectionItem(type, obj);
                FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);
                RemoveFieldInternal(obj, fields);
                type = type.BaseType;
                if (Application.Current == null)
                {
                    return;
                }
            }

            // Dispose runs only after every level has been cleared, and only if the application
            // did not go away during the walk.
            ViewModelBaseEX vmb = obj as ViewModelBaseEX;
            if (vmb != null)
            {
                vmb.Dispose();
            }
        }

        internal static void RemoveFieldAsync(object obj, IEnumerable<object> ignorelist)
        {
            // The walk runs on a separate lowest-priority thread and the call returns at once. Any
            // exception during the walk is swallowed inside the thread.
            System.Threading.Thread thr = new System.Threading.Thread(() =>
            {
                using (ViewModelReleaseHelper helper = new ViewModelReleaseHelper(ignorelist))
                {
                    try
                    {
                        helper.RemoveField(obj);
                    }
                    catch
                    {
                    }
                }
            });
            thr.Priority = System.Threading.ThreadPriority.Lowest;
            thr.Start();
        }

        #region IDispose member

        public void Dispose()
        {
            try
            {
                // Empties the visited list so the objects it holds are no longer referenced by the
                // helper.
                _fetchedItem.Clear();
                GC.SuppressFinalize(this);
            }
            catch
            {
            }
        }
        #endregion
    }

}
