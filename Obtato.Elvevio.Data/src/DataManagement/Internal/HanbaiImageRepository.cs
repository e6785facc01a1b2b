/*
 * Caches the list of images known to the sales-support SDK and records added and deleted images
 * until the context saves. Load asks the SDK once and then serves the cache, adding pending
 * additions and leaving out pending deletions. Initialize does the same merge with a list supplied
 * by the caller. CommitChanges sends each pending addition and deletion to the SDK. The dirty
 * flag, set by Add, Delete or any tracked item's ValueChanged, decides whether a commit does
 * anything.
 */
using System;
using System.Collections.Generic;
using Obtato.Elvevio.Data.DataAccess;
using Obtato.Elvevio.Data.DataAccess.Linq;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement.Internal
{
	/// <summary>
	/// 販売支援画像のリポジトリクラスです。
	/// </summary>
	internal class HanbaiImageRepository : IHanbaiImageRepository, ISimpleLoader<ImageInfo>
	{
		/// <summary>
		/// 汚染フラグ
		/// </summary>
		private bool _isDirty;
		/// <summary>
		/// 初期化済みフラグ
		/// </summary>
		private bool _isInitialized;

		/// <summary>
		/// キャッシュリスト
		/// </summary>
		private readonly List<ImageInfo> _list = new List<ImageInfo>();
		/// <summary>
		/// 追加リスト
		/// </summary>
		private readonly List<ImageInfo> _insertList = new List<ImageInfo>();
		/// <summary>
		/// 削除リスト
		/// </summary>
		private readonly List<ImageInfo> _deleteList = new List<ImageInfo>();

		/// <summary>
		/// プロバイダを取得、または設定します。
		/// </summary>
		[Unity.Dependency]
		public IListQueryProviderWrapper<ImageInfo> Provider { get; set; }
		
		/// <summary>
		/// 販売支援SDKマネージャを取得、または設定します。
		/// </summary>
		[Unity.Dependency]
		public IHanbaiSDKManager HanbaiSdk { get; set; }

		/// <summary>
		/// コンテキストに対して、保存時のアクションとクリアのアクションを登録します。
		/// </summary>
		/// <param name="context">コンテキスト</param>
		public void RegisterToContext(IElvevioContext context)
		{
			context.AddSaveChangesAction(this.CommitChanges);
			context.AddClearCacheAction(this.ClearCache);
		}

		/// <summary>
		/// 変更点を保存します。
		/// </summary>
		private void CommitChanges()
		{
			// A commit triggered only by an item's value change sends nothing, since the SDK
			// receives only the insert and delete lists. It just resets the flag.
			if (!_isDirty)
			{
				return;
			}

			// 挿入する場合は、初期化されていなければならない
			// 削除の場合は、初期化されなくても削除のみをうまく処理すればいい
			if (!_isInitialized)
			{
				try
				{
					Load();
				}
				catch
				{
				}
			}

			try
			{
				// Insertions go before deletions. If the SDK throws, both lists and the dirty flag
				// stay as they were, so the next save sends every item again, including ones
				// already sent.
				foreach (var item in _insertList)
				{
					// SDK に渡す画像パスは絶対パス
					string imagePath = System.IO.Path.Combine(ElvevioEnvironment.Image, item.FileName);
					// The stored file name is combined with the image folder to give the SDK an
					// absolute path.
					HanbaiSdk.SDKSaveUserLayoutImage(imagePath, item.ID, item.Name);
				}

				foreach (var item in _deleteList)
				{
					HanbaiSdk.SDKRemoveImageData(item.ID);
				}
			}
			catch
			{
				throw;
			}

			_insertList.Clear();
			_deleteList.Clear();
			_isDirty = false;
		}

		/// <summary>
		/// キャッシュをクリアします。
		/// </summary>
		public void ClearCache()
		{
			// Pending insertions and deletions are discarded too, so unsaved changes are lost. The
			// next Load queries the SDK again.
			_list.Clear();
			_insertList.Clear();
			_deleteList.Clear();
			_isInitialized = false;
			_isDirty = false;
		}

		/// <summary>
		/// リポジトリを初期化します。
		/// </summary>
		/// <param name="list">項目リスト</param>
		public void Initialize(IEnumerable<ImageInfo> list)
		{
			// The cache is rebuilt as pending insertions, then the supplied items, then pending
			// deletions are removed. Only the supplied items and the deleted ones have their
			// ValueChanged subscription changed here.
			_list.Clear();
			_list.AddRange(_insertList);

			foreach (var item in list)
			{
				item.ValueChanged += OnValueChanged;
				_list.Add(item);
			}

			foreach (var item in _deleteList)
			{
				_list.Remove(item);
				item.ValueChanged -= OnValueChanged;
			}

			_isInitialized = true;
		}

		/// <summary>
		/// リストを取得します。
		/// </summary>
		/// <returns>Maybe画像リスト</returns>
		public Maybe<List<ImageInfo>> Load()
		{
			// The SDK is queried only on the first call after construction or ClearCache. Later
			// calls return the cache unchanged.
			if (!_isInitialized)
			{
				var list = ReadImageList();

				_list.Clear();
				_list.AddRange(list);	// マップから読み込んだ古い項目
				_list.AddRange(_insertList);	// 新規で追加された項目
				foreach (var item in list)
				{
					item.ValueChanged += OnValueChanged;
				}

				foreach (var item in _deleteList)
				{
					_list.Remove(item);
					item.ValueChanged -= OnValueChanged;
				}
				
				_isInitialized = true;
			}
			// The result holds the repository's own list instance, so callers see later Add and
			// Delete changes. IsOk is always true here.
			return new Maybe<List<ImageInfo>>(){IsOk = true, Object = _list};
		}
		
		/// <summary>
		/// 販売支援 SDK から、王貨メーラで使えるイメージ一覧を取得します
		/// </summary>
		/// <returns>イメージリスト</returns>
		private List<ImageInfo> ReadImageList()
		{
			// Mapping 済みの Image ファイルのみを、SDK のほうで返してくれる
			return  HanbaiSdk.SDKGetUserLayoutImageData(ElvevioEnvironment.Image);
		}

		/// <summary>
		/// 項目を更新済みだとします。
		/// </summary>
		/// <param name="entity">項目</param>
		/// <exception cref="System.NotSupportedException">常にこのエラー</exception>
		public void SetModified(ImageInfo entity)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// IQueryableオブジェクトを取得します。
		/// </summary>
		/// <returns>IQueryableオブジェクト</returns>
		public System.Linq.IQueryable<ImageInfo> GetQuery()
		{
			Provider.Loader = this;
			return new OrderedQuery<ImageInfo>(Provider);
		}

		/// <summary>
		/// 項目を追加します。
		/// </summary>
		/// <param name="entity">項目</param>
		/// <exception cref="System.ArgumentNullException">entityがnullの場合は、このエラー</exception>
		public void Add(ImageInfo entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}
			entity.ValueChanged += OnValueChanged;
			// Adding before the first Load does not duplicate the item, because Load rebuilds
			// _list from the SDK list plus _insertList.
			_list.Add(entity);
			_insertList.Add(entity);
			_isDirty = true;
		}

		/// <summary>
		/// 項目を削除します。
		/// </summary>
		/// <param name="entity">項目</param>
		/// <exception cref="System.ArgumentNullException">entityがnullの場合は、このエラー</exception>
		public void Delete(ImageInfo entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}
			// Unsubscribing stops later edits to a deleted item from marking the repository dirty.
			entity.ValueChanged -= OnValueChanged;
			_list.Remove(entity);
			_deleteList.Add(entity);
			_isDirty = true;
		}

		/// <summary>
		/// プロパティが更新された場合に呼び出されます。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="e">引数</param>
		private void OnValueChanged(object sender, EventArgs e)
		{
			_isDirty = true;
		}
	}
}
