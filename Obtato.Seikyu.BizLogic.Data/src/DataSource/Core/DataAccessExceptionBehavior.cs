/*
 * Lets the call run, then replaces any exception it ended with by a new DataAccessException, after
 * logging the original exception through the injected logger. The original becomes the inner
 * exception and its message is reused. Callers and the error-message step therefore see one
 * exception type for every data-access failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Unity;
using Unity.Interception.InterceptionBehaviors;
using Unity.Interception.PolicyInjection.Pipeline;
using Slf;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.Core
{
    /// <summary>
    /// データベースエラーを処理する振る舞いを定義します。
    /// DataAccess層を呼び出す場合、必須の指定となります。
    /// </summary>
    public class DataAccessExceptionBehavior : IInterceptionBehavior
    {
        [Dependency]
        public ILogger Logger { get; set; }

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

            if (result.Exception != null)
            {
                //SQLiteExceptionのハンドリング（DataAccessExceptionの生成）を追加
                Logger.Error(result.Exception, "DB エラー: ");

                // Every non-null exception is wrapped, including one that is already a
                // DataAccessException, which then ends up nested inside a new one.
                return input.CreateExceptionMethodReturn(new DataAccessException(result.Exception.Message, result.Exception));
            }

            return result;
        }

        public bool WillExecute => true;

        #endregion
    }
}
