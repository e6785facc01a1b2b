/*
 * Runs the rest of the call chain first, then shows the injected error message when the call ended
 * in a DataAccessException and the target did not ask to suppress errors. The result, including
 * its exception, is passed back unchanged. Only exceptions already wrapped as DataAccessException
 * trigger the message, so the wrapping step must sit nearer the target in the chain than this one.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using Unity;
using Unity.Interception.InterceptionBehaviors;
using Unity.Interception.PolicyInjection.Pipeline;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.Core
{
    /// <summary>
    /// データベースエラーメッセージを処理する振る舞いを定義します。
    /// </summary>
    public class DataAccessErrorMessageBehavior : IInterceptionBehavior
    {
        [Dependency]
        public IDataAccessErrorMessage Message { get; set; }

        #region IInterceptionBehavior のメンバ

        [DebuggerStepThrough]
        public IEnumerable<Type> GetRequiredInterfaces() => Type.EmptyTypes;

        /// <summary>
        /// 例外処理を実行します。
        /// </summary>
        [DebuggerStepThrough]
        public IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext)
        {
            var result = getNext()(input, getNext);

            // Precondition: the intercepted target implements IDao, because the result of the cast
            // is used without a null check.
            if (result.Exception is DataAccessException && !(input.Target as IDao).SupressError)
            {
                Message.Show();
            }

            return result;
        }

        public bool WillExecute => true;

        #endregion
    }
}
