/*
 * Writes an info log line naming the target's runtime type and the method, then hands the call on.
 * It does this only for methods named Execute, Create, Update or Delete. The call and its result
 * are left untouched, and failures are not logged here.
 */
using Unity;
using Unity.Interception.InterceptionBehaviors;
using Unity.Interception.PolicyInjection.Pipeline;
using System;
using System.Collections.Generic;
using System.Linq;
using Slf;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.Core
{
    /// <summary>
    /// ログを出力する処理を定義します。
    /// </summary>
    public class LogBehavior : IInterceptionBehavior
    {
        [Dependency]
        public ILogger Logger { get; set; }

        /// <summary>
        /// Matching uses the method name alone, so a method with one of these names is logged on
        /// any target type, whatever its parameters.
        /// </summary>
        private readonly static string[] TargetMethodNames = { nameof(IQueryProvider.Execute)
                                                             , typeof(IDao<>).GetMethod(nameof(IDao<object>.Create)).Name
                                                             , typeof(IDao<>).GetMethod(nameof(IDao<object>.Update)).Name
                                                             , typeof(IDao<>).GetMethod(nameof(IDao<object>.Delete)).Name };

        #region IInterceptionBehavior のメンバ

        public IEnumerable<Type> GetRequiredInterfaces() => Type.EmptyTypes;

        public IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext)
        {
            if (TargetMethodNames.Contains(input.MethodBase.Name))
            {
                Logger.Info("[DataAccess] call {0}.{1}", input.Target.GetType().Name, input.MethodBase.Name);
            }

            return getNext()(input, getNext);
        }

        public bool WillExecute => true;

        #endregion
    }
}
