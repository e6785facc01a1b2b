/*
 * Answers LINQ queries over stored forms by turning Where conditions into lookups in a folder tree
 * of shortcut files, then sorting the loaded forms in memory. A query is first partially
 * evaluated. Translate then walks it through VisitMethodCall, which hands each Where lambda to
 * WhereEvaluator and each ordering lambda to an OrderEvaluatorBase subclass; the results are kept
 * in the per-query fields _criterias and orderActions. GetLinkFilesByItem maps each condition to
 * matching link folders, ConvertToTargets resolves the shortcuts in them and intersects the files
 * across conditions, and Loader reads those files. Dates are then filled in from each file's name
 * and file times, and the collected sort steps run in query order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.IO;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Linq
{
    /// <summary>
    /// Loader must be assigned before any query runs, because both execution paths call it without
    /// checking it. The parameterless constructor supplies a FileService as the file service.
    /// </summary>
    class FormQueryProvider : QueryProvider, IFormQueryProvider
    {
        /// <summary>
        /// ファイルに関するサービス.
        /// </summary>
        private IFileService _fileService;

        /// <summary>
        /// フォームファイルの読込み.
        /// </summary>
        public IFormFileLoader Loader { get; set; }

        /// <summary>
        /// 各プロパティから関連経路のマッピング
        /// </summary>
        private Dictionary<string, Func<object, SearchPathInfo>> _searchPathInfoMap;

        /// <summary>
        /// 抽出条件.
        /// </summary>
        private List<KeyValuePair<string, SearchItem>> _criterias;

        /// <summary>
        /// クエリ内に指定された並び替え順.
        /// </summary>
        private List<Func<IEnumerable<FormProxy>, IEnumerable<FormProxy>>> orderActions;

        /// <summary>
        /// New.
        /// </summary>
        public FormQueryProvider() : this(new FileService()) { }

        /// <summary>
        /// New.
        /// </summary>
        /// <param name="fileService"></param>
		public FormQueryProvider(IFileService fileService)
        {
            if (fileService == null)
            {
                throw new ArgumentNullException("fileService");
            }

            this._fileService = fileService;

            // マッピング.
            this._searchPathInfoMap = new Dictionary<string, Func<object, SearchPathInfo>>();
            // Keys are FormProxy property names, matching the member names that WhereEvaluator
            // records, and each function turns a query constant into the folder to search. A
            // property missing from this map makes GetLinkFilesByItem throw on lookup; ID is never
            // looked up here, because ExecuteEnumerableImpl either returns early for it or removes
            // it first.
            _searchPathInfoMap[GetPropertyName<string>(f => f.LayoutName)] = o => FormPathHelper.GetLayoutNameLinkPath((string)o);
            _searchPathInfoMap[GetPropertyName<FormType>(f => f.FormType)] = o => FormPathHelper.GetFormTypeLinkPath((FormType)o);
            _searchPathInfoMap[GetPropertyName<string>(f => f.FormNo)] = o => FormPathHelper.GetFormNoLinkPath((string)o);
            _searchPathInfoMap[GetPropertyName<string>(f => f.CustomerName)] = o => FormPathHelper.GetCustomerNameLinkPath((string)o);
            _searchPathInfoMap[GetPropertyName<string>(f => f.ProductName)] = o => FormPathHelper.GetProductNameLinkPath((string)o);
            _searchPathInfoMap[GetPropertyName<DateTime>(f => f.FormDate)] = o => FormPathHelper.GetFormDateLinkPath((DateTime)o);
            _searchPathInfoMap[GetPropertyName<DateTime>(f => f.DateUpdated)] = o => FormPathHelper.GetDateUpdatedLinkPath((DateTime)o);
            _searchPathInfoMap[GetPropertyName<DateTime>(f => f.DateCreated)] = o => FormPathHelper.GetDateCreatedLinkPath((DateTime)o);
            _searchPathInfoMap[GetPropertyName<bool?>(f => f.Paid)] = o => FormPathHelper.GetPaidLinkPath((bool?)o);
            _searchPathInfoMap[GetPropertyName<bool>(f => f.Printed)] = o => FormPathHelper.GetPrintedLinkPath((bool)o);
            _searchPathInfoMap[GetPropertyName<string>(f => f.Memo)] = o => FormPathHelper.GetMemoLinkPath((string)o);
            _searchPathInfoMap[GetPropertyName<string>(f => f.CustomerContactPerson)] = o => FormPathHelper.GetCustomerContactPerson((string)o);
        }

        /// <summary>
        /// プロパティ名取得のヘルパーメソッド.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyExpression"></param>
        /// <returns></returns>
        static string GetPropertyName<T>(Expression<Func<FormProxy, T>> propertyExpression)
        {
            // Works only when the lambda body is a plain property access; a body with a conversion
            // or a method call makes the as-cast yield null and the Member access throw
            // NullReferenceException.
            return ((propertyExpression.Body as MemberExpression).Member as PropertyInfo).Name;
        }

        /// <summary>
        /// クエリを実行する (インスタンスなど).
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public override object ExecuteImpl(Expression expression)
        {
            // Only a query ending in First or FirstOrDefault is accepted. The source below that
            // call (Arguments[0]) runs as an ordinary enumerable query and the element is taken
            // from it, so a predicate passed to First itself is not read. First throws on an empty
            // result, FirstOrDefault returns null, and any other terminal operator such as Count
            // reaches NotSupportedException.
            var methodCallExpression = expression as MethodCallExpression;
            if (methodCallExpression.Method.Name == "First")
            {
                return ExecuteEnumerableImpl(methodCallExpression.Arguments[0]).OfType<object>().First();
            }
            else if(methodCallExpression.Method.Name == "FirstOrDefault")
            {
                return ExecuteEnumerableImpl(methodCallExpression.Arguments[0]).OfType<object>().FirstOrDefault();
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// クエリを実行する (コレクションなど).
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public override IEnumerable ExecuteEnumerableImpl(Expression expression)
        {
            // 不要な式を評価する.
            expression = Evaluator.PartialEval(expression);

            // 抽出条件の取得.
            var criterias = Translate(expression);

            // データベース登録済みであれば作業用のファイルを突き止められるIDから掘り当てる.
            string idPropertyName = GetPropertyName<Guid>(f => f.ID);
            // items holds every ID condition, but only the first one's RawValue is used; it must
            // be a Guid, which WhereEvaluator stores as is for a Guid constant.
            List<SearchItem> items;
            bool hasID = criterias.TryGetValue(idPropertyName, out items);
            if (hasID)
            {
                // A direct hit by ID returns that form alone, without touching the link folders
                // and without the date fill-in below.
                var resultFromIDDir = Loader.Load((Guid)items.First().RawValue).FirstOrDefault();
                if(resultFromIDDir != null)
                {
                    return new List<FormProxy> { resultFromIDDir };
                }
                else
                {
                    // fallback
                    criterias.Remove(idPropertyName);
                }
            }
            
            // 条件から掘り当てたファイルリストを取得.
            var linkDirsByCriteria = GetLinkFilesByItem(criterias);

            // 検索対象のファイルグループを取得.
            var targets = ConvertToTargets(linkDirsByCriteria);

            // ロード
            var result = Loader.Load(targets);

            // 情報を書き込む.
            for (int i = 0; i < targets.Count; i++)
            {
                // targets and result are paired by index, so Loader.Load must return one entity
                // per path, in the same order.
                var item = targets[i];
                var entity = result[i];

                // 帳票日付.
                DateTime formDate;
                string fileName = Path.GetFileName(item);
                // Up to the first 10 characters of the file name are parsed as a date, so a name
                // starting with a yyyy-MM-dd date gets that date. A shorter or non-date name gets
                // DateTime.MinValue, which sorts first under OrderBy on FormDate.
                if (DateTime.TryParse(fileName.Substring(0, Math.Min(fileName.Length, 10)), out formDate))
                {
                    entity.FormDate = formDate;
                }
                else
                {
                    entity.FormDate = DateTime.MinValue;
                }
                
                // 更新日時.
                entity.DateUpdated = File.GetLastWriteTime(item);

                // 作成日時.
                entity.DateCreated = File.GetCreationTime(item);
            }

            // 並び替え式を実行した結果の戻り値.
            IEnumerable<FormProxy> resultAsIEnumerable = result.AsEnumerable();

            // Sort steps run in the order VisitMethodCall collected them, innermost call first.
            // For OrderBy(a).ThenBy(b), the sequence is sorted by a, and that ordered sequence is
            // then passed to the ThenBy step.
            foreach (var action in orderActions)
            {
                resultAsIEnumerable = action(resultAsIEnumerable);
            }

            result = resultAsIEnumerable.ToList();

            // IDが指定されていた場合には、IDの一致するものだけを返す.
            if (hasID)
            {
                // criterias now holds only the conditions left after the ID key was removed. When
                // the ID was the only condition this is empty, and an empty list is returned;
                // otherwise the first sorted entity whose Actual.ID equals the ID is returned on
                // its own.
                if(criterias.Count > 0)
                {
                    foreach (var entity in result)
                    {
                        Guid id = (Guid)items.First().RawValue;
                        if (entity.Actual.ID == id)
                        {
                            return new List<FormProxy> { entity };
                        }
                    }                    
                }
                return new List<FormProxy>();
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// 項目単位で抽出したリンクファイル群を取得し、返す.
        /// </summary>
        /// <param name="criterias"></param>
        /// <returns></returns>
        List<string[]> GetLinkFilesByItem(Dictionary<string, List<SearchItem>> criterias)
        {
            // Produces one array of folders per condition, not per property. For example, FormDate
            // >= a && FormDate < b yields two arrays, whose files ConvertToTargets later
            // intersects into a range.
            var linkDirsByCriteria = new List<string[]>();

            foreach (string propertyName in criterias.Keys)
            {
                foreach (var item in criterias[propertyName])
                {
                    // SearchItemRoot is the folder whose subfolders are searched. SearchDirectory
                    // is either the name pattern passed to the search or the name that subfolder
                    // names are compared against.
                    var dirInfo = this._searchPathInfoMap[propertyName](item.RawValue);
                    IEnumerable<string> filtered = null;

                    switch (item.SearchType)
                    {
                        case OperatorType.Equal:
                            // Equal passes SearchDirectory as the search pattern itself, so only
                            // subfolders with that name are returned.
                            filtered = this._fileService.GetDirectoriesWithoutThrown(dirInfo.SearchItemRoot, dirInfo.SearchDirectory);
                            break;
                        case OperatorType.LessThan:
                            // Range operators list every subfolder and compare leaf names as
                            // strings with the culture-sensitive String.CompareTo. The order
                            // therefore follows the text of the folder names, not the type of the
                            // queried value.
                            filtered = this._fileService.GetDirectoriesWithoutThrown(dirInfo.SearchItemRoot, "*").Where(dir => Path.GetFileName(dir).CompareTo(dirInfo.SearchDirectory) < 0);
                            break;
                        case OperatorType.LessThanOrEqual:
                            filtered = this._fileService.GetDirectoriesWithoutThrown(dirInfo.SearchItemRoot, "*").Where(dir => Path.GetFileName(dir).CompareTo(dirInfo.SearchDirectory) <= 0);
                            break;
                        case OperatorType.GreaterThan:
                            filtered = this._fileService.GetDirectoriesWithoutThrown(dirInfo.SearchItemRoot, "*").Where(dir => Path.GetFileName(dir).CompareTo(dirInfo.SearchDirectory) > 0);
                            break;
                        case OperatorType.GreaterThanOrEqual:
                            filtered = this._fileService.GetDirectoriesWithoutThrown(dirInfo.SearchItemRoot, "*").Where(dir => Path.GetFileName(dir).CompareTo(dirInfo.SearchDirectory) >= 0);
                            break;
                        case OperatorType.Contains:
                            // Contains wraps the name in wildcards, so the value abc becomes the
                            // pattern *abc*.
                            filtered = this._fileService.GetDirectoriesWithoutThrown(dirInfo.SearchItemRoot, "*" + dirInfo.SearchDirectory + "*");
                            break;
                    }

                    // ToArray runs the lazy Where filters now, fixing each condition's folder list
                    // before the next condition is processed.
                    linkDirsByCriteria.Add(filtered.ToArray());
                }
            }

            return linkDirsByCriteria;
        }

        /// <summary>
        /// 項目単位で抽出したリンクファイル群から検索対象のファイルグループを算出する.
        /// </summary>
        /// <param name="linkDirsByCriteria"></param>
        /// <returns></returns>
        List<string> ConvertToTargets(List<string[]> linkDirsByCriteria)
        {
            var targets = new List<string>();

            if (linkDirsByCriteria.Count == 0)
            {
                // 抽出条件が指定されなかった場合にはフォームフォルダを指定する.
                targets = this._fileService.GetFilesWithoutThrown(FormPathHelper.DataDirectory, "*.dat").ToList();
            }
            else
            {
                // それぞれの条件ごとのファイル
                var linkFilesByCriteria = new List<IEnumerable<string>>();

                foreach (string[] paths in linkDirsByCriteria)
                {
                    // pathSet removes duplicate targets within one condition, since several link
                    // folders can point at the same file.
                    var pathSet = new HashSet<string>();

                    var linkPaths = paths.SelectMany(linkDir => this._fileService.GetFilesWithoutThrown(linkDir, "*.lnk"));

                    // ファイルへのショートカット時.
                    foreach (string linkpath in linkPaths)
                    {
                        // Each shortcut is resolved to its target. A target already in the set is
                        // skipped, an existing file is added, and a link whose target no longer
                        // exists is deleted during the query.
                        string shortcutTargetPath = this._fileService.GetTargetPathFromLinkPath(linkpath);

                        if (!pathSet.Contains(shortcutTargetPath))
                        {
                            // 無ければ、登録していた情報が不通のはず.
                            if (File.Exists(shortcutTargetPath))
                            {
                                pathSet.Add(shortcutTargetPath);
                            }
                            else
                            {
                                // 無駄になった無効なショートカットは削除する.
                                this._fileService.DeleteWithoutThrown(linkpath);
                            }
                        }
                    }

                    // Each condition contributes one set, and the sets are intersected below so
                    // that a file must be reached by every condition. For example, sets {A,B} and
                    // {B,C} leave only B, and Intersect keeps the first set's order.
                    linkFilesByCriteria.Add(pathSet.AsEnumerable());
                }

                // 全ての条件を含むファイルを抽出する.
                targets = linkFilesByCriteria.Aggregate((current, next) => current.Intersect(next)).ToList();
            }
            return targets;
        }

        /// <summary>
        /// 式を要素に分解する.
        /// 分解済みの式データは、整形され、項目と条件からなるディクショナリデータとして返す。
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Dictionary<string, List<SearchItem>> Translate(Expression expression)
        {
            // Both lists are instance fields that Visit fills through VisitMethodCall, so they are
            // reset at the start of each translation and read right after it.
            this._criterias = new List<KeyValuePair<string, SearchItem>>();
            this.orderActions = new List<Func<IEnumerable<FormProxy>, IEnumerable<FormProxy>>>();

            this.Visit(expression);

            Dictionary<string, List<SearchItem>> result = new Dictionary<string, List<SearchItem>>();

            // Conditions are grouped by property name, keeping their order within each group. For
            // example, FormDate >= a, Memo contains x, FormDate < b becomes FormDate: [>= a, < b]
            // and Memo: [contains x].
            foreach (var criteria in this._criterias)
            {
                List<SearchItem> seachItems;
                if (!result.TryGetValue(criteria.Key, out seachItems))
                {
                    result.Add(criteria.Key, new List<SearchItem>());
                }

                result[criteria.Key].Add(criteria.Value);
            }

            return result;
        }

        /// <summary>
        /// 引用符が内定されているので除く.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private static Expression StripQuotes(Expression e)
        {
            // Lambda arguments of Queryable methods arrive wrapped in Quote nodes; unwrapping them
            // gives the LambdaExpression whose Body the evaluators read.
            while (e.NodeType == ExpressionType.Quote)
            {
                e = ((UnaryExpression)e).Operand;
            }
            return e;
        }

        /// <summary>
        /// Handles only Where, OrderBy, OrderByDescending and ThenBy from Queryable; any other
        /// call, such as ThenByDescending, Select or Skip, throws. Each branch visits its source
        /// argument before its own lambda, so inner calls are recorded before outer ones.
        /// </summary>
        protected override Expression VisitMethodCall(MethodCallExpression m)
        {
            if (m.Method.DeclaringType == typeof(Queryable))
            {
                if (m.Method.Name == "Where")
                {
                    Visit(m.Arguments[0]);
                    LambdaExpression lambda = (LambdaExpression)StripQuotes(m.Arguments[1]);

                    var expressionEvaluater = new WhereEvaluator();
                    this._criterias.AddRange(expressionEvaluater.Evaluate(lambda.Body));

                    return m;
                }
                else if (m.Method.Name == "OrderBy")
                {
                    Visit(m.Arguments[0]);
                    LambdaExpression lambda = (LambdaExpression)StripQuotes(m.Arguments[1]);

                    var expressionEvaluater = new OrderByEvaluator();
                    this.orderActions.Add(expressionEvaluater.Evaluate(lambda.Body));

                    return m;
                }
                else if (m.Method.Name == "OrderByDescending")
                {
                    Visit(m.Arguments[0]);
                    LambdaExpression lambda = (LambdaExpression)StripQuotes(m.Arguments[1]);

                    var expressionEvaluater = new OrderByDescendingEvaluator();
                    this.orderActions.Add(expressionEvaluater.Evaluate(lambda.Body));

                    return m;
                }
                else if(m.Method.Name == "ThenBy")
                {
                    Visit(m.Arguments[0]);
                    LambdaExpression lambda = (LambdaExpression)StripQuotes(m.Arguments[1]);

                    var expressionEvaluater = new ThenByEvaluator();
                    this.orderActions.Add(expressionEvaluater.Evaluate(lambda.Body));

                    return m;
                }
            }
            throw new NotSupportedException(string.Format("The method '{0}' is not supported", m.Method.Name));
        }

        /// <summary>
        /// Where条件式を分解する.
        /// </summary>
        private class WhereEvaluator : ExpressionVisitor
        {
            /// <summary>
            /// _name and _value are replaced for each comparison; VisitMember and VisitConstant
            /// write into them while that comparison's operands are visited.
            /// </summary>
            private List<KeyValuePair<string, SearchItem>> _criterias;
            private string _name;
            private SearchItem _value;

            public List<KeyValuePair<string, SearchItem>> Evaluate(Expression exp)
            {
                _criterias = new List<KeyValuePair<string, SearchItem>>();
                Visit(exp);
                return _criterias;
            }

            protected override Expression VisitMethodCall(MethodCallExpression m)
            {
                // Only string.Contains is accepted, with the property as the instance and a
                // constant as the argument. For example, f.Memo.Contains(x) records Memo with a
                // Contains item holding x.
                if (m.Method.DeclaringType == typeof(string)
                    && m.Method.Name == "Contains")
                {
                    _name = "";
                    _value = new SearchItem { SearchType = OperatorType.Contains };
                    Visit(m.Object);
                    Visit(m.Arguments[0]);
                    _criterias.Add(new KeyValuePair<string, SearchItem>(_name, _value));
                    return m;
                }

                throw new NotSupportedException(string.Format("The method '{0}' is not supported", m.Method.Name));
            }

            protected override Expression VisitBinary(BinaryExpression b)
            {
                // AND joins only recurse, so each side adds its own conditions. Or and other
                // non-comparison operators go to the else branch and throw at the default case
                // after their operands are visited.
                if (b.NodeType == ExpressionType.And
                    || b.NodeType == ExpressionType.AndAlso)
                {
                    //&&による結合をしていれば無視する.
                    Visit(b.Left);
                    Visit(b.Right);
                }
                else
                {
                    _name = "";
                    _value = new SearchItem();
                    // Both operands are visited, so the member side sets _name and the constant
                    // side sets _value before the operator type is filled in.
                    Visit(b.Left);
                    Visit(b.Right);

                    switch (b.NodeType)
                    {
                        case ExpressionType.Equal:
                            _value.SearchType = OperatorType.Equal;
                            break;
                        case ExpressionType.LessThan:
                            _value.SearchType = OperatorType.LessThan;
                            break;
                        case ExpressionType.LessThanOrEqual:
                            _value.SearchType = OperatorType.LessThanOrEqual;
                            break;
                        case ExpressionType.GreaterThan:
                            _value.SearchType = OperatorType.GreaterThan;
                            break;
                        case ExpressionType.GreaterThanOrEqual:
                            _value.SearchType = OperatorType.GreaterThanOrEqual;
                            break;
                        default:
                            throw new NotSupportedException(string.Format("The binary operator '{0}' is not supported", b.NodeType));
                    }

                    _criterias.Add(new KeyValuePair<string, SearchItem>(_name, _value));
                }

                return b;
            }

            protected override Expression VisitMember(MemberExpression m)
            {
                // The member's inner expression is not visited, so for a chain such as f.A.B only
                // the outer name B is recorded.
                _name = m.Member.Name;
                return m;
            }

            protected override Expression VisitConstant(ConstantExpression c)
            {
                // A null constant is stored as is, so a condition such as f.Memo == null carries a
                // null RawValue into the folder lookup.
                if (c.Value == null)
                {
                    _value.RawValue = c.Value;
                    return c;
                }

                // Only bool, int, DateTime, string and Guid constants are kept, and an enum with
                // an int base also passes as Int32. Guid reports TypeCode.Object, so it is singled
                // out by type; every other object or numeric type throws.
                switch (Type.GetTypeCode(c.Value.GetType()))
                {
                    case TypeCode.Boolean:
                    case TypeCode.Int32:
                    case TypeCode.DateTime:
                    case TypeCode.String:
                        _value.RawValue = c.Value;
                        break;
                    case TypeCode.Object:
                        if (c.Type == typeof(Guid))
                        {
                            _value.RawValue = c.Value;
                        }
                        else
                        {
                            throw new NotSupportedException(string.Format("The constant for '{0}' is not supported", c.Value));
                        }
                        break;
                    default:
                        throw new NotSupportedException(string.Format("The constant for '{0}' is not supported", c.Value));
                }

                return c;
            }
        }

        /// <summary>
        /// Turns an ordering lambda into a step that sorts a FormProxy sequence; each subclass
        /// supplies the LINQ sort call through GetExecutor.
        /// </summary>
        private abstract class OrderEvaluatorBase : ExpressionVisitor
        {
            protected abstract Func<IEnumerable<FormProxy>, IEnumerable<FormProxy>> GetExecutor(Func<FormProxy, object> orderAction);

            private string _name;

            public Func<IEnumerable<FormProxy>, IEnumerable<FormProxy>> Evaluate(Expression exp)
            {
                Visit(exp);

                // _name stays null only when the lambda body contained no member access.
                if (_name == null)
                {
                    throw new InvalidOperationException();
                }

                Func<FormProxy, object> func;
                // Only the three date values filled in from the file can be sorted on. Each key is
                // boxed to object, and the default comparer then compares the boxed DateTime
                // values.
                if (_name == GetPropertyName<DateTime>(f => f.FormDate))
                {
                    func = (p) => p.FormDate;
                }
                else if (_name == GetPropertyName<DateTime>(f => f.DateUpdated))
                {
                    func = (p) => p.DateUpdated;
                }
                else if (_name == GetPropertyName<DateTime>(f => f.DateCreated))
                {
                    func = (p) => p.DateCreated;
                }
                else
                {
                    throw new NotSupportedException("未対応の並び替えです。" + _name);
                }

                return GetExecutor(func);
            }

            protected override Expression VisitMember(MemberExpression m)
            {
                _name = m.Member.Name;
                return m;
            }
        }

        private class OrderByEvaluator : OrderEvaluatorBase
        {
            protected override Func<IEnumerable<FormProxy>, IEnumerable<FormProxy>> GetExecutor(Func<FormProxy, object> orderAction)
            {
                return (iter) => iter.OrderBy(orderAction);
            }
        }

        private class OrderByDescendingEvaluator : OrderEvaluatorBase
        {
            protected override Func<IEnumerable<FormProxy>, IEnumerable<FormProxy>> GetExecutor(Func<FormProxy, object> orderAction)
            {
                return (iter) => iter.OrderByDescending(orderAction);
            }
        }

        private class ThenByEvaluator : OrderEvaluatorBase
        {
            protected override Func<IEnumerable<FormProxy>, IEnumerable<FormProxy>> GetExecutor(Func<FormProxy, object> orderAction)
            {
                return (iter) =>
                {
                    // ThenBy needs the previous step to be OrderBy or OrderByDescending, whose
                    // Enumerable results are IOrderedEnumerable; ThenBy as the first sort step
                    // throws InvalidOperationException.
                    var orderedIter = iter as IOrderedEnumerable<FormProxy>;

                    if(!(iter is IOrderedEnumerable<FormProxy>))
                    {
                        throw new InvalidOperationException();
                    }

                    return orderedIter.ThenBy(orderAction);
                };
            }
        }
    }
}
