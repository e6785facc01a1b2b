/*
 * Wraps each Create, Update or Delete call in its own SQLite transaction, unless the target
 * already carries one. It opens the target's connection if needed and publishes the transaction
 * through the target's Transaction property so that the inner call can use it. It commits on
 * success and rolls back when the result holds an exception. Afterwards it clears the property and
 * closes only a connection it opened itself. All other methods pass straight through.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Unity.Interception.InterceptionBehaviors;
using Unity.Interception.PolicyInjection.Pipeline;
using System.Diagnostics;
using System.Linq;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.Core
{
    /// <summary>
    /// トランザクション管理を行う処理を定義します。
    /// </summary>
    public class TransactionManagerBehavior : IInterceptionBehavior
    {
        /// <summary>
        /// Per-instance lock: calls through the same behavior instance run their transactions one
        /// at a time, while separate instances do not block each other.
        /// </summary>
        private readonly object _lockObject = new object();

        /// <summary>
        /// Matching is by name only, so Execute and other read methods never get a transaction from
        /// this step.
        /// </summary>
        private readonly static string[] TargetMethodNames =  { typeof(IDao<>).GetMethod(nameof(IDao<object>.Create)).Name
                                                              , typeof(IDao<>).GetMethod(nameof(IDao<object>.Update)).Name
                                                              , typeof(IDao<>).GetMethod(nameof(IDao<object>.Delete)).Name };

        #region IInterceptionBehavior のメンバ

        [DebuggerStepThrough]
        public virtual IEnumerable<Type> GetRequiredInterfaces() => Type.EmptyTypes;

        /// <summary>
        /// 処理を実行します。
        /// </summary>
        [DebuggerStepThrough]
        public IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext)
        {
            if (!TargetMethodNames.Contains(input.MethodBase.Name))
            {
                return getNext()(input, getNext);
            }

            var conInfo = input.Target as IConnectionInfo;
            // A transaction already set on the target means an outer caller owns it; the call
            // joins that transaction, and this step neither commits, rolls back nor closes
            // anything.
            if (conInfo.Transaction != null)
            {
                return getNext()(input, getNext);
            }

            lock (_lockObject)
            {
                var hasOpenedConnection = false;
                try
                {
                    hasOpenedConnection = EnsureConnectionOpen(conInfo);
                    using (var transaction = conInfo.Connection.BeginTransaction())
                    {
                        conInfo.Transaction = transaction;
                        // The inner call reports failure in its result rather than by throwing, so
                        // the choice between commit and rollback is made on result.Exception.
                        var result = getNext()(input, getNext);
                        if (result.Exception != null)
                        {
                            //nullチェックは、TestMode中の予防
                            conInfo.Transaction?.Rollback();
                        }
                        else
                        {
                            conInfo.Transaction.Commit();
                        }

                        return result;
                    }
                }
                catch (SQLiteException ex)
                {
                    // SQLite errors from opening the connection, beginning the transaction or
                    // committing come back as an exception result instead of propagating.
                    return input.CreateExceptionMethodReturn(ex);
                }
                finally
                {
                    conInfo.Transaction = null;
                    if (hasOpenedConnection)
                    {
                        CloseConnection(conInfo);
                    }
                }
            }
        }

        /// <returns>
        /// 未接続から、接続が確立したなら <see langword="true"/>
        /// そうでないなら <see langword="false"/>
        /// </returns>
        [DebuggerStepThrough]
        private static bool EnsureConnectionOpen(IConnectionInfo conInfo)
        {
            if (conInfo.Connection.State != System.Data.ConnectionState.Open)
            {
                conInfo.Connection.Open();
                return true;
            }

            return false;
        }

        private static void CloseConnection(IConnectionInfo conInfo)
        {
            try
            {
                conInfo.Connection.Close();
            }
            catch
            {
            }
        }

        public bool WillExecute => true;

        #endregion
    }
}
