/*
 * Keeps every entity of one type in a single list backed by one file. The file is read whole on
 * first load and rewritten whole on save, but only when something changed. Add, Delete,
 * SetModified and entity ValueChanged events set a dirty flag that CommitChanges checks. Entities
 * added or modified before the first load are kept in _updating and appended after the file's
 * contents. Frecency values are recomputed on load and before each write. Subclasses give the file
 * path and may declare a single entity.
 */
#pragma warning disable 1591

namespace Obtato.Elvevio.Data.DataManagement.Internal
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using Obtato.Elvevio.Domain.Model;
    using Obtato.Elvevio.Data.DataAccess.Parser;
    using Obtato.Elvevio.Data.DataAccess.Linq;
    using Obtato.Elvevio.Domain.Logic;

    /// <summary>
    /// データのほとんどがここに集約されているので、サイズの大きいファイルのことはあまり考えていない。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal abstract class OneFileRepository<T> : IElvevioRepository<T>, ISimpleLoader<T> where T : INotifyValueChanged
    {
        /// <summary>
        /// CommitChanges writes only while this is true.
        /// </summary>
        private bool _isDirty = false;
        /// <summary>
        /// Load returns this same list instance, so callers see later changes to it.
        /// </summary>
        private readonly List<T> _list = new List<T>();
        /// <summary>
        /// Entities added or marked modified since the last save; the first Load appends them after
        /// the file's contents so unsaved entries survive it.
        /// </summary>
        private readonly List<T> _updating = new List<T>();
        private bool _isInitialized = false;

        [Unity.Dependency]
        public IXmlParser<T> XmlParser { get; set; }

        [Unity.Dependency]
        public IListQueryProviderWrapper<T> Provider { get; set; }

        protected abstract string FilePath { get; }

        public void RegisterToContext(IElvevioContext context)
        {
            context.AddSaveChangesAction(CommitChanges);
            context.AddClearCacheAction(ClearCache);
        }

        private void ClearCache()
        {
            _list.Clear();
            _updating.Clear();
            _isInitialized = false;
            _isDirty = false;
        }

        /// <summary>
        /// The Contains checks keep the entity once in each list. Adding it to _list lets a
        /// modified entity that was never loaded still be written.
        /// </summary>
        public void SetModified(T entity)
        {
            _isDirty = true;

            if (!_updating.Contains(entity))
            {
                _updating.Add(entity);
            }

            if (!_list.Contains(entity))
            {
                _list.Add(entity);
            }
        }

        public IQueryable<T> GetQuery()
        {
            Provider.Loader = this;
            return new OrderedQuery<T>(Provider);
        }

        /// <summary>
        /// The entity is subscribed so later edits mark the list dirty, and it is kept in _updating
        /// so a first Load does not drop it.
        /// </summary>
        public void Add(T entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            entity.ValueChanged += MarkDirty;
            _list.Add(entity);

            _updating.Add(entity);
            _isDirty = true;
        }

        /// <summary>
        /// Marks the list dirty even when the entity was not present.
        /// </summary>
        public void Delete(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            entity.ValueChanged -= MarkDirty;
            _list.Remove(entity);
            _updating.Remove(entity);

            _isDirty = true;
        }

        Maybe<List<T>> ISimpleLoader<T>.Load()
        {
            return this.Load();
        }

        /// <summary>
        /// When true and the list already holds an entry, Load treats the list as loaded and skips
        /// reading the file.
        /// </summary>
        protected virtual bool IsOneEntity { get { return false; } }

        private Maybe<List<T>> Load()
        {
            if (this.IsOneEntity && _list.Count >= 1)
            {
                this._isInitialized = true;
            }

            if (_isInitialized == false)
            {
                // A read failure propagates and leaves _isInitialized false, so the next Load
                // tries again.
                var dbList = XmlParser.Read(EnsureFilePath());
                _list.Clear();
                _list.AddRange(dbList);
                _list.AddRange(_updating);

                CalcFrecency(_list);

                // Only entities read from the file are subscribed here, since Add already
                // subscribed the pending ones. Example: a file with A and B, plus a pending C,
                // gives A, B, C.
                foreach (var item in dbList)
                {
                    item.ValueChanged += MarkDirty;
                }
                _isInitialized = true;
            }
            // IsOk is always true; read errors surface as exceptions instead.
            return new Maybe<List<T>>
            {
                IsOk = true,
                Object = _list
            };
        }

        /// <summary>
        /// IFrecencyWithRating is checked first, so a type that implements both interfaces gets
        /// only the rating variant; other types are left untouched.
        /// </summary>
        private static void CalcFrecency(List<T> list)
        {
            if (typeof(IFrecencyWithRating).IsAssignableFrom(typeof(T)))
            {
                FrecencyManager.SetFrecencyWithRating(list.Cast<IFrecencyWithRating>().ToList());
            }
            else if (typeof(IFrecency).IsAssignableFrom(typeof(T)))
            {
                FrecencyManager.SetFrecency(list.Cast<IFrecency>().ToList());
            }
        }

        private void MarkDirty(object sender, EventArgs e)
        {
            _isDirty = true;
        }

        private void CommitChanges()
        {
            if (this._isDirty == false)
            {
                return;
            }

            // A save before the first read loads the file first so that its entries are not
            // overwritten; a failed read of a missing file is treated as an empty file.
            if (!this._isInitialized)
            {
                try
                {
                    this.Load();
                }
                catch
                {
                    if (File.Exists(FilePath))
                    {
                        throw;
                    }
                    //ファイルが無かったことにして続ける
                }
            }

            CalcFrecency(_list);

            {
                // The whole list replaces the file. If the write throws, the dirty flag and
                // _updating remain set, so the next commit tries again.
                XmlParser.Write(_list, EnsureFilePath());
            }
            _updating.Clear();
            _isDirty = false;
        }

        protected OneFileRepository()
        {
        
        }

        /// <summary>
        /// Creates the parent directory if it is missing, so reads and writes under a new root do
        /// not fail for lack of a folder.
        /// </summary>
        private string EnsureFilePath()
        {
            
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));

            return FilePath;
        }
    }
}
