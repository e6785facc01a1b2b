/*
 * Resolves tax rate types (rows from ITaxRateTypeDao) by ID, tax type, product or base date, and
 * answers exemption, 対象外 and reduction checks. Most lookups query the DAO on every call; the
 * useCache overloads read instead from two lists that the Cached properties fill lazily and that
 * ClearCache empties. GetDefaultTaxRateType overloads funnel into the (baseDate, taxTypeId)
 * overload, which falls back to the default tax type and finally to the exemption rate type. The
 * injected TaxTypeUtility and DaoManager must be set before any method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.BizLogic.DI.Extensions;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSourceUtlities
{
	public class TaxRateTypeUtility : ITaxRateTypeUtility
	{
		/// <summary>
		/// Filled only by CachedTaxTypeList and emptied only by ClearCache.
		/// </summary>
		private readonly List<TaxType> _cachedTaxTypeList = new List<TaxType>();

		private readonly List<TaxRateType> _cachedTaxRateTypeList = new List<TaxRateType>();

		/// <summary>
		/// Compared by IsReductionType against the ID passed to it.
		/// </summary>
		private static readonly Guid exemptionTaxTypeID = new Guid("{FB634668-E4DB-4785-BEC7-1DDD57B5749B}");

		/// <summary>
		/// Unity property injection; used for the default tax type lookups.
		/// </summary>
		[Dependency]
		public ITaxTypeUtility TaxTypeUtility { get; set; }

		[Dependency]
		public IDaoManager DaoManager { get; set; }

		public TaxRateType GetTaxExemptionTaxRateType(bool useCache = false)
		{
			// First throws when no rate type has the exemption tax type.
			Guid taxExemptionTaxTypeID = TaxTypeList.GetTaxExemptionTaxTypeID();
			return (from x in (from x in DaoManager.GetDao<ITaxRateTypeDao>().GetQuery()
					where x.TaxTypeID == taxExemptionTaxTypeID
					select x).AsEnumerable()
				select x).Take(1).First();
		}

		public IOrderedQueryable<TaxRateType> GetDistinctTaxRateTypeList(bool useCache = false)
		{
			// Without the cache, every row is copied from the DAO on each call.
			List<TaxRateType> cachedTaxRateTypeList = ((!useCache) ? new Func<List<TaxRateType>>(delegate
			{
				List<TaxRateType> ret = new List<TaxRateType>();
				DaoManager.GetDao<ITaxRateTypeDao>().GetQuery().ForEach(delegate(TaxRateType x)
				{
					ret.Add(x);
				});
				return ret;
			}).Invoke() : CachedTaxRateTypeList);
			List<TaxRateType> list = new List<TaxRateType>();
			// The list is ordered by OrderNo before the duplicate check, so for repeated IDs the
			// visible row with the lowest OrderNo is kept.
			foreach (TaxRateType item in from x in cachedTaxRateTypeList
				where x.Visibility
				orderby x.OrderNo
				select x)
			{
				if (!list.Any((TaxRateType x) => x.ID == item.ID))
				{
					list.Add(item);
				}
			}
			return from x in list.AsQueryable()
				orderby x.OrderNo
				select x;
		}

		public TaxRateType GetDefaultTaxRateType(DateTime baseDate)
		{
			TaxType defaultTaxType = TaxTypeUtility.GetDefaultTaxType();
			if (defaultTaxType == null)
			{
				// With no default tax type this yields the first visible rate type by OrderNo, or
				// null when none is visible.
				return (from x in GetDistinctTaxRateTypeList().AsEnumerable()
					select x).Take(1).FirstOrDefault();
			}
			return GetDefaultTaxRateType(baseDate, defaultTaxType.ID);
		}

		public TaxRateType GetDefaultTaxRateType(DateTime baseDate, string productName)
		{
			bool existsProduct;
			return GetDefaultTaxRateType(baseDate, productName, out existsProduct);
		}

		public TaxRateType GetDefaultTaxRateType(DateTime baseDate, string productName, out bool existsProduct)
		{
			// When several products share the name, the one with the highest OrderNo wins.
			ProductInfo productInfo = (from x in (from x in DaoManager.GetDao<IProductInfoDao>().GetQuery()
					where x.ProductName == productName
					orderby x.OrderNo descending
					select x).AsEnumerable()
				select x).Take(1).FirstOrDefault();
			existsProduct = productInfo != null;
			if (productInfo != null)
			{
				return GetDefaultTaxRateType(baseDate, productInfo.TaxTypeID);
			}
			return GetDefaultTaxRateType(baseDate);
		}

		public TaxRateType GetDefaultTaxRateType(DateTime baseDate, Guid taxTypeId, bool useCache = false)
		{
			List<TaxRateType> cachedTaxRateTypeList = ((!useCache) ? new Func<List<TaxRateType>>(delegate
			{
				List<TaxRateType> ret = new List<TaxRateType>();
				DaoManager.GetDao<ITaxRateTypeDao>().GetQuery().ForEach(delegate(TaxRateType x)
				{
					ret.Add(x);
				});
				return ret;
			}).Invoke() : CachedTaxRateTypeList);
			List<TaxType> definedTaxType = TaxTypeList.DefinedTaxType;
			// The self-join on ID pairs each row with every row sharing its ID, and the join on
			// defined tax types drops rows whose tax type is not in TaxTypeList.DefinedTaxType.
			IEnumerable<(Guid TaxType, TaxRateType TaxRateType, DateTime FromDate)> enumerable = from taxRateType in cachedTaxRateTypeList
				join taxRate in cachedTaxRateTypeList on taxRateType.ID equals taxRate.ID
				join taxType in definedTaxType on taxRate.TaxTypeID equals taxType.ID
				where taxType.ID == taxTypeId
				select (taxTypeId, taxRateType, taxRate.FromDate);
			// When no rate type belongs to the tax type, the first visible rate type is used, then
			// the exemption rate type.
			if (!enumerable.Any())
			{
				return (from x in GetDistinctTaxRateTypeList(useCache).AsEnumerable()
					select x).FirstOrDefault() ?? GetTaxExemptionTaxRateType(useCache);
			}
			// Picks the newest row not later than baseDate, e.g. FromDates D1 < D2 with D1 <=
			// baseDate < D2 gives the D1 row.
			TaxRateType latestTaxRateType = (from x in (from x in enumerable
					where x.FromDate <= baseDate && x.TaxType == taxTypeId
					orderby x.FromDate descending
					select x.TaxRateType).AsEnumerable()
				select x).FirstOrDefault();
			// Retries with the default tax type; the retry cannot recurse again because its
			// taxTypeId equals the default ID. The retry reads from the DAO, as useCache is not
			// passed on.
			if (latestTaxRateType == null && taxTypeId != TaxTypeUtility.GetDefaultTaxType().ID && taxTypeId != GetTaxExemptionTaxRateType(useCache).TaxTypeID)
			{
				latestTaxRateType = GetDefaultTaxRateType(baseDate, TaxTypeUtility.GetDefaultTaxType().ID);
			}
			return latestTaxRateType ?? GetTaxExemptionTaxRateType(useCache);
		}

		public TaxRateType[] GetRecentAndPreviousTaxRateType(DateTime baseDate, bool useCache = false)
		{
			// The cached and uncached sources are chosen separately for rate types and tax types.
			List<TaxRateType> cachedTaxRateTypeList = (useCache ? CachedTaxRateTypeList : DaoManager.GetDao<ITaxRateTypeDao>().GetQuery().ToList());
			List<TaxType> taxTypeList = (useCache ? CachedTaxTypeList : TaxTypeList.DefinedTaxType);
			// Rows whose ID equals the fixed GUID tested by IsReductionType are left out.
			IEnumerable<TaxRateType> first = cachedTaxRateTypeList.Where((TaxRateType o) => !IsReductionType(o.ID));
			List<(Guid TaxTypeID, DateTime FromDate, TaxRateType TaxRateType)> taxableRates = (from b in (from trt in first
						join tt in taxTypeList on trt.TaxTypeID equals tt.ID
						select new
						{
							trt = trt,
							tt = tt
						}).Where(b => b.tt.IsTaxable).OrderBy(b => b.trt.FromDate)
					select (b.tt.ID, b.trt.FromDate, b.trt)).ToList<(Guid TaxTypeID, DateTime FromDate, TaxRateType TaxRateType)>();
			if (taxableRates.Count == 0)
			{
				return null;
			}
			// Rates from two or more taxable tax types give no answer.
			if (taxableRates.GroupBy((o) => o.TaxTypeID).Count() >= 2)
			{
				return null;
			}
			(Guid TaxTypeID, DateTime FromDate, TaxRateType TaxRateType) current = (from o in (from o in taxableRates.GroupBy((o) => (int)Math.Abs((o.FromDate.Date - baseDate.Date).TotalDays))
					orderby o.Key
					select o).First()
				orderby o.FromDate
				select o).Last();
			// IndexOf finds the tuple by value equality. taxableRates is sorted by FromDate, so index - 1
			// is the next-older row.
			int index = taxableRates.IndexOf(current);
			// With no older rate, a fresh zero-rate row with a new ID stands in as the previous
			// one.
			if (index == 0)
			{
				TaxRateType placeholder = new TaxRateType
				{
					TaxRate = 0m,
					ID = Guid.NewGuid(),
					OrderNo = 0
				};
				return new TaxRateType[2] { placeholder, current.TaxRateType };
			}
			return new TaxRateType[2]
			{
				taxableRates[index - 1].TaxRateType,
				current.TaxRateType
			};
		}

		/// <summary>
		///     IDから軽減税率判定情報を返す。
		///		該当無しはNULL。
		/// </summary>
		public int? GetReductionType(Guid Id)
		{
			// Id is matched against TaxTypeID, so it is a tax type ID; the returned flag is
			// computed from the found rate type's own ID.
			if (Id == Guid.Empty)
			{
				return null;
			}
			TaxRateType taxRateType = (from x in (from x in DaoManager.GetDao<ITaxRateTypeDao>().GetQuery()
					where x.TaxTypeID == Id
					select x).AsEnumerable()
				select x).Take(1).FirstOrDefault();
			if (taxRateType == null)
			{
				return null;
			}
			return IsReductionType(taxRateType.ID) ? 1 : 0;
		}

		/// <summary>
		///     Guid Idから税区分IDを取得する。
		///		該当無しはGuid.Empty。
		/// </summary>
		public Guid GetTaxRateTypeID(Guid id)
		{
			// Takes a rate type ID and returns the tax type ID of the first match.
			if (id == Guid.Empty)
			{
				return Guid.Empty;
			}
			TaxRateType taxRateType = (from x in (from x in DaoManager.GetDao<ITaxRateTypeDao>().GetQuery()
					where x.ID == id
					select x).AsEnumerable()
				select x).Take(1).FirstOrDefault();
			if (taxRateType != null)
			{
				return taxRateType.TaxTypeID;
			}
			return Guid.Empty;
		}

		/// <summary>
		///  税区分IDから税率を取得する
		/// </summary>
		public decimal GetTaxRateFromTaxRateTypeID(Guid Id)
		{
			// Empty gives 0, but any other unknown ID makes First throw.
			if (Id == Guid.Empty)
			{
				return 0m;
			}
			return (from x in (from x in DaoManager.GetDao<ITaxRateTypeDao>().GetQuery()
					where x.ID == Id
					select x).AsEnumerable()
				select x).Take(1).First().TaxRate;
		}

		/// <summary>
		///     IDから軽減税率判定情報を返す。
		///		該当無しは0。
		/// </summary>
		public int GetReductionTypeFromTaxRateType(Guid Id)
		{
			if (Id == Guid.Empty)
			{
				return 0;
			}
			// 1 only for the fixed GUID held in exemptionTaxTypeID; no DAO query is made.
			if (!IsReductionType(Id))
			{
				return 0;
			}
			return 1;
		}

		/// <summary>
		///     IDから非課税を返す。
		///		該当無しはあり得ない。
		/// </summary>
		public Guid GetExemptionTaxRateTypeId()
		{
			// Queries the DAO on every call, so each IsExemptionTaxRateTypeId call does a lookup;
			// First throws when no row matches.
			Guid taxExemptionTaxTypeID = TaxTypeList.GetTaxExemptionTaxTypeID();
			return (from x in (from x in DaoManager.GetDao<ITaxRateTypeDao>().GetQuery()
					where x.TaxTypeID == taxExemptionTaxTypeID
					select x).AsEnumerable()
				select x).Take(1).First().ID;
		}

		/// <summary>
		///     IDから非課税か判定する
		/// </summary>
		public bool IsReductionType(Guid id)
		{
			// Pure comparison with the static GUID; no lookup.
			return exemptionTaxTypeID == id;
		}

		/// <summary>
		///     IDから対象外を返す。
		///		該当無しはあり得ない。
		/// </summary>
		public Guid GetTaishogaiTaxRateTypeId()
		{
			// First throws when no rate type has the 対象外 tax type.
			Guid taishogaiTaxTypeID = TaxTypeList.GetTaishogaiTaxTypeID();
			return (from x in (from x in DaoManager.GetDao<ITaxRateTypeDao>().GetQuery()
					where x.TaxTypeID == taishogaiTaxTypeID
					select x).AsEnumerable()
				select x).Take(1).First().ID;
		}

		/// <summary>
		///     非課税、対象外か判定する
		/// </summary>
		public bool IsExemptionOrTaishogaiTaxRateTypeId(Guid taxRateTypeID)
		{
			// Short-circuits: the 対象外 lookup runs only when the exemption check fails.
			if (!IsExemptionTaxRateTypeId(taxRateTypeID))
			{
				return IsTaishogaiTaxRateTypeId(taxRateTypeID);
			}
			return true;
		}

		/// <summary>
		///     非課税か判定する
		/// </summary>
		public bool IsExemptionTaxRateTypeId(Guid taxRateTypeID)
		{
			return GetExemptionTaxRateTypeId() == taxRateTypeID;
		}

		/// <summary>
		///     対象外か判定する
		/// </summary>
		public bool IsTaishogaiTaxRateTypeId(Guid taxRateTypeID)
		{
			return GetTaishogaiTaxRateTypeId() == taxRateTypeID;
		}

		public string GetZeiritsuZeroGokeigakuLabel(Guid taxRateTypeID)
		{
			// Every ID that is not the exemption rate type, including taxable ones, gets the
			// second label.
			if (IsExemptionTaxRateTypeId(taxRateTypeID))
			{
				return "【非課税 合計額】";
			}
			return "【対象外 合計額】";
		}

		/// <summary>
		/// The internal list itself is returned, so changes a caller makes to it change the cache.
		/// </summary>
		public List<TaxType> CachedTaxTypeList
		{
			get
			{
				// An empty list counts as unloaded, so if no tax types are defined the source is
				// read again on every access.
				if (_cachedTaxTypeList.Count > 0)
				{
					return _cachedTaxTypeList;
				}
				TaxTypeList.DefinedTaxType.ForEach(_cachedTaxTypeList.Add);
				return _cachedTaxTypeList;
			}
		}

		public List<TaxRateType> CachedTaxRateTypeList
		{
			get
			{
				// An empty table is re-queried on every access, since an empty cache counts as
				// unloaded.
				if (_cachedTaxRateTypeList.Count > 0)
				{
					return _cachedTaxRateTypeList;
				}
				DaoManager.GetDao<ITaxRateTypeDao>().GetQuery().ForEach(delegate(TaxRateType x)
				{
					_cachedTaxRateTypeList.Add(x);
				});
				return _cachedTaxRateTypeList;
			}
		}

		/// <summary>
		/// Both caches refill on their next access; the per-call DAO lookups are unaffected.
		/// </summary>
		public void ClearCache()
		{
			_cachedTaxRateTypeList.Clear();
			_cachedTaxTypeList.Clear();
		}
	}
}
