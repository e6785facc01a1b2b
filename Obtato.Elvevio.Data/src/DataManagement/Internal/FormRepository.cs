/*
 * Tracks forms stored as files in an in-memory unit of work. Add, Delete and the forms'
 * value-change events fill pending sets, and CommitChanges, registered as the context's save
 * action, applies deletions, then updates, then additions to disk. Queries run through the
 * provider, which calls back into the IFormFileLoader methods to turn file paths into FormProxy
 * objects cached by path. A proxy's FormLoader reads its file only when asked, and Load then
 * records the form as existing and subscribes to its events. _pathMap ties each known form to its
 * FormPathInfo so shortcuts can later be compared and removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obtato.Elvevio.Data.DataAccess;
using Obtato.Elvevio.Data.DataAccess.Linq;
using Obtato.Elvevio.Data.DataAccess.Parser;
using Obtato.Elvevio.Data.AOP;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement.Internal
{
	/// <summary>
	/// 書式のリポジトリクラスです。
	/// </summary>
	internal class FormRepository : IFormRepository, IFormFileLoader
	{
		/// <summary>
		/// 追加された項目
		/// </summary>
		private readonly HashSet<IForm> _adding = new HashSet<IForm>();
		/// <summary>
		/// 更新された項目
		/// </summary>
		private readonly HashSet<IForm> _updating = new HashSet<IForm>();
		/// <summary>
		/// 削除された項目
		/// </summary>
		private readonly HashSet<IForm> _deleting = new HashSet<IForm>();
		/// <summary>
		/// 存在している項目
		/// </summary>
		private readonly HashSet<IForm> _exists = new HashSet<IForm>();
		/// <summary>
		/// プロクシーのマップ
		/// </summary>
		private readonly Dictionary<string, FormProxy> _proxyMap = new Dictionary<string, FormProxy>();
		/// <summary>
		/// パスのマップ
		/// </summary>
		private readonly Dictionary<IForm, FormPathInfo> _pathMap = new Dictionary<IForm, FormPathInfo>();
		/// <summary>
		/// ファイル名情報が汚染されている項目
		/// </summary>
		private readonly HashSet<IForm> _fileNameDirty = new HashSet<IForm>();

		/// <summary>
		/// ファイルサービスを取得、または設定します。
		/// </summary>
		[Unity.Dependency]
		public IFileService FileService { get; set; }

		/// <summary>
		/// プロバイダを取得、または設定します。
		/// </summary>
		[Unity.Dependency]
		public IFormQueryProvider Provider { get; set; }

		/// <summary>
		/// エラー処理クラスを取得ｍたは設定します。
		/// </summary>
		[Unity.Dependency]
		public DataWriteErrorHandler ErrorWriteHandler { get; set; }

		/// <summary>
		/// パーサを取得ｍたは設定します。
		/// </summary>
		[Unity.Dependency]
		public IXmlParser<IForm> Parser { get; set; }
		
		/// <summary>
		/// コンテキストに対して、保存時のアクションとクリアのアクションを登録します。
		/// </summary>
		/// <param name="context">コンテキスト</param>
		public void RegisterToContext(IElvevioContext context)
		{
			// Without this registration the pending sets are never written and the caches are
			// never reset by the context.
			context.AddSaveChangesAction(this.CommitChanges);
			context.AddClearCacheAction(this.ClearCache);
		}

		/// <summary>
		/// キャッシュをクリアします。
		/// </summary>
		private void ClearCache()
		{
			// Pending changes are dropped along with the caches. Later queries create new proxies
			// and read files again, because _proxyMap is empty.
			_adding.Clear();
			_updating.Clear();
			_deleting.Clear();
			_exists.Clear();
			_proxyMap.Clear();
			_pathMap.Clear();
			_fileNameDirty.Clear();
		}

		/// <summary>
		/// IQueryableオブジェクトを取得します。
		/// </summary>
		/// <returns>IQueryableオブジェクト</returns>
		public IQueryable<FormProxy> GetQuery()
		{
			// Pointing the provider at this repository makes queries reuse the proxies cached in
			// _proxyMap, including those created when forms are committed.
			Provider.Loader = this;
			return new OrderedQuery<FormProxy>(Provider);
		}

		/// <summary>
		/// 項目を追加します。
		/// </summary>
		/// <param name="entity">書式</param>
		/// <exception cref="System.ArgumentNullException">entityがnullの場合は、このエラー</exception>
		/// <exception cref="System.InvalidOperationException">既に存在している書式の場合は、このエラー</exception>
		public void Add(IForm entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}

			// Only forms already loaded or committed are rejected. Adding the same uncommitted
			// form twice is harmless because _adding is a set.
			if (_exists.Contains(entity))
			{
				throw new InvalidOperationException("既に存在している項目です。");
			}

			_adding.Add(entity);
		}

		/// <summary>
		/// 項目を削除します。
		/// </summary>
		/// <param name="entity">書式</param>
		public void Delete(IForm entity)
		{
			// A form that is not yet on disk is simply taken out of the pending additions, so no
			// file is touched. A form on disk is scheduled for deletion and any pending update for
			// it is cancelled.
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

		/// <summary>
		/// 書式の項目を未修正だとします。
		/// </summary>
		/// <param name="form">書式</param>
		public void SetUnModified(IForm form)
		{
			// Only the pending update is cancelled. A _fileNameDirty entry stays until the next
			// commit clears that set.
			_updating.Remove(form);
		}

		/// <summary>
		/// 変更点を保存します。
		/// </summary>
		private void CommitChanges()
		{
			// Failures are collected per form rather than stopping the commit, so one unwritable
			// file does not block the rest. The failed forms are reported together at the end
			// through DataWriteException.
			var uncommitedDeleting = new List<object>();
			var uncommitedUpdating = new List<object>();
			var uncommitedAdding = new List<object>();

			foreach (var deleting in _deleting)
			{
				try
				{
					ErrorWriteHandler.Invoke(() =>
					{
						// The form's file and shortcuts are found through _pathMap, which Load or
						// an earlier commit filled. _exists is cleared only after the files are
						// gone.
						var info = _pathMap[deleting];
						FileService.Delete(info.FilePath);
						FileService.DeleteAll(info.LinkFilePathes);
						_pathMap.Remove(deleting);
						_proxyMap.Remove(info.FilePath);
						_exists.Remove(deleting);
					});
				}
				catch
				{
					uncommitedDeleting.Add(deleting);
				}
			}

			foreach (var updating in _updating)
			{
				try
				{
					ErrorWriteHandler.Invoke(() =>
					{
						var oldInfo = _pathMap[updating];
						FormPathInfo newInfo;
						// When FormNo or FormDate has changed, the file path is generated again
						// from the form's current values. The old file is deleted, and the shared
						// proxy is re-keyed under the new path so existing query results stay
						// valid.
						if (_fileNameDirty.Contains(updating))
						{
							var proxy = _proxyMap[oldInfo.FilePath];
							FileService.Delete(oldInfo.FilePath);
							_proxyMap.Remove(oldInfo.FilePath);
							newInfo = new FormPathInfo(updating);
							_proxyMap.Add(newInfo.FilePath, proxy);
						}
						else
						{
							// Otherwise the old file path is kept and only the shortcut paths are
							// recomputed from the form's current values.
							newInfo = new FormPathInfo(oldInfo.FilePath, updating);
						}
						_pathMap[updating] = newInfo;
						Directory.CreateDirectory(Path.GetDirectoryName(newInfo.FilePath));
						// Only the links that differ are touched, unless the file moved, in which case
						// every link is recreated to target the new path. For example, a changed customer
						// name drops that one link and adds one, while the type and ID links stay.
						var fileMoved = _fileNameDirty.Contains(updating);
						var remove = oldInfo.LinkFilePathes.Where(p => fileMoved || !newInfo.LinkFilePathes.Contains(p));
						FileService.DeleteAll(remove);
						var add = newInfo.LinkFilePathes.Where(p => fileMoved || !oldInfo.LinkFilePathes.Contains(p));
						foreach (var target in add)
						{
							FileService.CreateLink(target, newInfo.FilePath);
						}
						_pathMap[updating] = newInfo;
						var entities = new List<IForm>(){updating};
						// The timestamps are set after writing, so the write itself does not
						// overwrite them. The file times then match the form's DateUpdated and
						// DateCreated.
						Parser.Write(entities, newInfo.FilePath);
						File.SetLastWriteTime(newInfo.FilePath, updating.DateUpdated);
						File.SetCreationTime(newInfo.FilePath, updating.DateCreated);
					});
				}
				catch
				{
					uncommitedUpdating.Add(updating);
				}
			}

			foreach (var adding in _adding)
			{
				try
				{
					ErrorWriteHandler.Invoke(() =>
					{
						var info = new FormPathInfo(adding);
						Directory.CreateDirectory(Path.GetDirectoryName(info.FilePath));
						// The proxy wraps the in-memory form, so it is never re-read from disk. A
						// null FormDate is stored on the proxy as the default DateTime.
						var proxy = new FormProxy(new FormLoader(adding))
						                             {
						                             	DateCreated = adding.DateCreated, 
						                             	DateUpdated = adding.DateUpdated,
						                             	FormDate = adding.FormDate.GetValueOrDefault()
						                             };
						// Dictionary.Add throws if another form already maps to this path. The
						// exception is caught below and the form is reported as uncommitted.
						_proxyMap.Add(info.FilePath, proxy);
						_pathMap.Add(adding, info);
						foreach (var target in info.LinkFilePathes)
						{
							FileService.CreateLink(target, info.FilePath);
						}
						var entities = new List<IForm>(){adding};
						Parser.Write(entities, info.FilePath);
						File.SetLastWriteTime(info.FilePath, adding.DateUpdated);
						File.SetCreationTime(info.FilePath, adding.DateCreated);
						// This handler keeps the proxy's copied date values in step whenever any
						// of the three dates changes on the form.
						adding.PropertyChanged += (sender, e) =>
						                          {
						                          	if (e.PropertyName == "DateCreated"
						                          		|| e.PropertyName == "DateUpdated"
						                          		|| e.PropertyName == "FormDate")
						                          	{
						                          		proxy.RefreshDateProxyValue();
						                          	}
						                          };
						adding.ValueChanged += this.form_ValueChanged;
						// The form is marked as existing only after every step has succeeded. A
						// failed addition is therefore not treated as on disk and can be passed to
						// Add again.
						_exists.Add(adding);
					});
				}
				catch
				{
					uncommitedAdding.Add(adding);
					FormPathInfo failedInfo;
					// Map entries from a partly done addition are removed so that a retry does not
					// fail on duplicate keys.
					if (_pathMap.TryGetValue(adding, out failedInfo))
					{
						_pathMap.Remove(adding);
						_proxyMap.Remove(failedInfo.FilePath);
					}
				}
			}

			// The pending sets are cleared even for forms that failed. To retry, callers must
			// resubmit the forms listed in the exception.
			_deleting.Clear();
			_updating.Clear();
			_fileNameDirty.Clear();
			_adding.Clear();

			if (uncommitedAdding.Count > 0 || uncommitedDeleting.Count > 0 || uncommitedUpdating.Count > 0)
			{
				var exception = new DataWriteException("ファイルが書き込めませんでした。");
				exception.UncommitedAdding.AddRange(uncommitedAdding);
				exception.UncommitedDeleting.AddRange(uncommitedDeleting);
				exception.UncommitedUpdating.AddRange(uncommitedUpdating);
				throw exception;
			}
		}

		/// <summary>
		/// 書式を読み込みます。
		/// </summary>
		/// <param name="proxy">プロキシー</param>
		/// <param name="file">ファイルパス</param>
		/// <returns>書式</returns>
		private IForm Load(FormProxy proxy, string file)
		{
			// Only the first form in the file is used, and First throws on a file with no forms.
			// _pathMap.Add throws if the same form instance is already tracked.
			var form = this.Parser.Read(file).First();
			_exists.Add(form);
			_pathMap.Add(form, new FormPathInfo(file, form));
			form.PropertyChanged += (sender, e) =>
			                        {
										if (e.PropertyName == "DateCreated"
											|| e.PropertyName == "DateUpdated"
											|| e.PropertyName == "FormDate")
										{
											proxy.RefreshDateProxyValue();
										}
									};
			form.ValueChanged += this.form_ValueChanged;
			return form;
		}

		/// <summary>
		/// フォームの値が変更された場合に呼び出されます。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="e">イベント情報</param>
		void form_ValueChanged(object sender, ValueChangedEventArgs e)
		{
			// Any change to a form on disk schedules an update. A change to FormNo or FormDate
			// also marks the file name as dirty, so the commit moves the file.
			var form = sender as IForm;
			if (_exists.Contains(form))
			{
				_updating.Add(form);
			}

			if (_updating.Contains(form))
			{
				if (e.PropertyName == "FormNo" || e.PropertyName == "FormDate")
				{
					_fileNameDirty.Add(form);
				}
			}
		}

		/// <summary>
		/// 書式のファイルを読み込みます。
		/// </summary>
		/// <param name="files">書式のパスのシーケンス</param>
		/// <returns>書式のプロキシのリスト</returns>
		List<FormProxy> IFormFileLoader.Load(IEnumerable<string> files)
		{
			// Returns one proxy per path, in the given order. Cached proxies are reused so
			// repeated queries yield the same objects, and new proxies read nothing until their
			// loader runs.
			var result = new List<FormProxy>();
			foreach (var file in files)
			{
				FormProxy proxy;
				if (!this._proxyMap.TryGetValue(file, out proxy))
				{
					proxy = new FormProxy(new FormLoader(this, file));
					this._proxyMap.Add(file, proxy);
				}
				result.Add(proxy);
			}
			return result;
		}

		/// <summary>
		/// 書式のファイルを読み込みます。
		/// </summary>
		/// <param name="id">書式ＩＤ</param>
		/// <returns>書式のプロキシのリスト</returns>
		List<FormProxy> IFormFileLoader.Load(Guid id)
		{
			// Only forms already loaded or committed are searched. An ID known only on disk
			// returns an empty list without scanning files.
			var form = this._pathMap.Keys.Where(f => f.ID == id).FirstOrDefault();
			if (form == null)
			{
				return new List<FormProxy>();
			}

			var proxy = this._proxyMap[this._pathMap[form].FilePath];
			return new List<FormProxy>(){proxy};
		}

		/// <summary>
		/// 書式ローダクラスです。
		/// </summary>
		private class FormLoader : IFormLoader
		{
			/// <summary>
			/// 親リポジトリ
			/// </summary>
			private FormRepository _parent;
			/// <summary>
			/// ファイル
			/// </summary>
			private string _file;
			/// <summary>
			/// 項目
			/// </summary>
			private IForm _item;

			/// <summary>
			/// 指定した親リポジトリとファイルを使用してインスタンスを初期化します。
			/// </summary>
			/// <param name="parent">親リポジトリ</param>
			/// <param name="file">ファイルパス</param>
			public FormLoader(FormRepository parent, string file)
			{
				_parent = parent;
				_file = file;
			}

			/// <summary>
			/// 指定した項目を使用してインスタンスを初期化します。
			/// </summary>
			/// <param name="item">項目</param>
			public FormLoader(IForm item)
			{
				_item = item;
			}

			/// <summary>
			/// 書式を読み込みます。
			/// </summary>
			/// <param name="proxy">プロキシー</param>
			/// <returns>書式</returns>
			public IForm Load(FormProxy proxy)
			{
				// A form created in memory is returned as is. Otherwise the folder is created
				// first and the parent reads the file and starts tracking the form.
				if (_item != null)
				{
					return _item;
				}
				Directory.CreateDirectory(Path.GetDirectoryName(_file));
				return _parent.Load(proxy, _file);
			}
		}
	}
}
