/*
 * Stores each entity in its own file inside one directory. The first load scans the directory and
 * records each entity's path. Adds, updates and deletes are buffered in sets until the context's
 * save action runs CommitChanges, which handles deletes, then updates, then adds, and reports
 * failures in a DataWriteException. Loaded and committed entities are subscribed to ValueChanged,
 * so their edits queue a rewrite. Subclasses supply the directory, the search pattern and the
 * writer for new files.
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
    using Obtato.Elvevio.Data.AOP;

    internal abstract class MultiFileRepository<T> : IElvevioRepository<T>, ISimpleLoader<T> where T : INotifyValueChanged
    {
        /// <summary>
        /// Entities added but not yet written; they have no file or path until a commit writes
        /// them.
        /// </summary>
        private readonly HashSet<T> _adding = new HashSet<T>();
        private readonly HashSet<T> _updating = new HashSet<T>();
        private readonly HashSet<T> _deleting = new HashSet<T>();
        /// <summary>
        /// Entities known to have a file; _fileNameMap below holds the full path of each one. The
        /// sets compare entities by their own equality.
        /// </summary>
        private readonly HashSet<T> _exists = new HashSet<T>();
        private readonly Dictionary<T, string> _fileNameMap = new Dictionary<T, string>();
        /// <summary>
        /// While false, the next Load scans the directory; ClearCache resets it so the files are
        /// read again.
        /// </summary>
        private bool _isInitialized = false;

        [Unity.Dependency]
        public IXmlParser<T> XmlParser { get; set; }

        [Unity.Dependency]
        public ListQueryProviderWrapper<T> Provider { get; set; }

        [Unity.Dependency]
        public DataReadErrorHandler ErrorReadHandler { get; set; }

        [Unity.Dependency]
        public DataWriteErrorHandler ErrorWriteHandler { get; set; }

        protected abstract string DirectoryPath { get; }

        protected abstract string SearchPattern { get; }

        /// <summary>
        /// CommitChanges and ClearCache run as the context's save and clear-cache actions, so
        /// saving through the context needs this call first.
        /// </summary>
        public void RegisterToContext(IElvevioContext context)
        {
            context.AddSaveChangesAction(CommitChanges);
            context.AddClearCacheAction(ClearCache);
        }

        private void ClearCache()
        {
            _adding.Clear();
            _updating.Clear();
            _deleting.Clear();
            _exists.Clear();
            _fileNameMap.Clear();
            _isInitialized = false;
        }

        /// <summary>
        /// A pending add is skipped because the add writes the entity's current state anyway. Any
        /// other entity is treated as filed; if it has no recorded path, its rewrite fails in
        /// CommitChanges and is reported as an uncommitted update.
        /// </summary>
        public void SetModified(T entity)
        {
            if (_adding.Contains(entity))
            {
                return;
            }

            _exists.Add(entity);
            _updating.Add(entity);
        }

        public IQueryable<T> GetQuery()
        {
            Provider.Loader = this;
            return new OrderedQuery<T>(Provider);
        }

        public void Add(T entity)
        {
            _adding.Add(entity);
        }

        /// <summary>
        /// A filed entity is queued for deletion and dropped from pending updates, so it is not
        /// rewritten. An unfiled entity only loses its pending add, so adding and then deleting
        /// before a commit writes nothing.
        /// </summary>
        public void Delete(T entity)
        {
            if (_exists.Contains(entity))
            {
                _deleting.Add(entity);
                _updating.Remove(entity);
            }
            else
            {
                _adding.Remove(entity);
            }
        }

        Maybe<List<T>> ISimpleLoader<T>.Load()
        {
            // Per-file read failures are collected so that one bad file does not stop the others
            // from loading.
            var multiException = new MultiException();
            if (_isInitialized == false)
            {
                _exists.Clear();
                try
                {
                    // Creating the directory lets GetFiles run on first use. Only IOException is
                    // wrapped in DataException; other failures pass through.
                    Directory.CreateDirectory(DirectoryPath);
                }
                catch (IOException exception)
                {
                    throw new DataException("ディレクトリーの作成に失敗:" + DirectoryPath, exception);
                }

                var files = Directory.GetFiles(DirectoryPath, SearchPattern, SearchOption.TopDirectoryOnly);
                foreach (var filepath in files)
                {
                    try
                    {
                        // Only the first entity of each file is kept. Only DataReadException is
                        // caught, so any other exception ends the load with _isInitialized still
                        // false.
                        var item = ErrorReadHandler.Invoke(() => this.XmlParser.Read(filepath).First());
                        item.ValueChanged += item_PropertyChanged;
                        _fileNameMap[item] = Path.Combine(DirectoryPath, filepath);
                        _exists.Add(item);
                    }
                    catch (DataReadException ex)
                    {
                        multiException.Exceptions.Add(ex);
                    }
                }

                _isInitialized = true;
            }

            // Entities that did load are returned even when IsOk is false, together with pending
            // adds; Union drops duplicates. Example: three files with one unreadable, plus one
            // pending add, give IsOk false and three entities. Later calls skip the scan, so they
            // report IsOk true.
            return new Maybe<List<T>>
            {
                Exception = multiException.Exceptions.Count > 0 ? multiException : null,
                IsOk = multiException.Exceptions.Count == 0,
                Object = _exists.Union(_adding).ToList()
            };
        }

        /// <summary>
        /// Only filed entities are queued. A pending add is written whole at commit and is
        /// subscribed only after that.
        /// </summary>
        private void item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var item = (T)sender;
            if (_exists.Contains(item))
            {
                _updating.Add(item);
            }
        }

        /// <summary>
        /// Each item runs in its own try block, so one failure does not stop the rest.
        /// </summary>
        internal void CommitChanges()
        {
            var uncommitedDeleting = new List<object>();
            var uncommitedUpdating = new List<object>();
            var uncommitedAdding = new List<object>();
            //delete
            foreach (var item in _deleting)
            {
                try
                {
                    ErrorWriteHandler.Invoke(() =>
                        {
                            var tmp = new List<T>();
                            tmp.Add(item);
                            // The path entry and the _exists membership go with the file, so later
                            // updates and loads no longer see the entity.
                            var filepath = _fileNameMap[item];
                            _fileNameMap.Remove(item);
                            File.Delete(filepath);
                            _exists.Remove(item);
                        });
                }
                catch
                {
                    uncommitedDeleting.Add(item);
                }
            }

            //update
            foreach (var item in _updating)
            {
                try
                {
                    ErrorWriteHandler.Invoke(() =>
                         {
                             var tmp = new List<T>();
                             tmp.Add(item);
                             var filepath = _fileNameMap[item];
                             // The entity's whole file is rewritten at its recorded path.
                             XmlParser.Write(tmp, filepath);
                         });
                }
                catch
                {
                    uncommitedUpdating.Add(item);
                }
            }

            //add
            foreach (var item in _adding)
            {
                try
                {
                    ErrorWriteHandler.Invoke(() =>
                        {
                            var tmp = new List<T>();
                            tmp.Add(item);
                            string filename;
                            // The subclass opens and names the new file. After the write, the
                            // entity gets its path, joins _exists and is subscribed, so later
                            // edits become updates.
                            using (var tw = GetNewFileWriter(item, out filename))
                            {
                                XmlParser.Write(tmp, tw);

                                _fileNameMap[item] = Path.Combine(DirectoryPath, filename);
                                _exists.Add(item);                                
                                item.ValueChanged += item_PropertyChanged;
                            }
                        });
                }
                catch
                {
                    uncommitedAdding.Add(item);
                }
            }

            // Items whose delete failed are unsubscribed as well.
            foreach (var item in _deleting)
            {
                item.ValueChanged -= item_PropertyChanged;
            }
            // The pending sets are cleared even when items failed, so the next commit does not
            // retry a failed item; it reaches the caller only through the exception's lists.
            _deleting.Clear();
            _updating.Clear();
            _adding.Clear();

            // エラーがある場合は例外を投げる
            if (uncommitedAdding.Count > 0 || uncommitedDeleting.Count > 0 || uncommitedUpdating.Count > 0)
            {
                var dataWriteException = new DataWriteException("ファイルが書き込めませんでした。");
                dataWriteException.UncommitedAdding.AddRange(uncommitedAdding);
                dataWriteException.UncommitedDeleting.AddRange(uncommitedDeleting);
                dataWriteException.UncommitedUpdating.AddRange(uncommitedUpdating);
                throw dataWriteException;
            }
        }

        /// <summary>
        /// Returns a writer for a fresh file and the file's name through filename. The name is
        /// joined to DirectoryPath to form the recorded path, and the writer is disposed after the
        /// write.
        /// </summary>
        protected abstract TextWriter GetNewFileWriter(T entity, out string filename);
    }
}
