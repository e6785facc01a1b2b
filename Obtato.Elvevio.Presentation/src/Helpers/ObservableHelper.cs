/*
 * Turns a lambda such as x => x.Name into the property's name, and wraps it in
 * PropertyChangedEventArgs. The property is named by an expression rather than a string literal.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using Obtato.Elvevio.Presentation.ViewModels;

namespace Obtato.Elvevio.Presentation.Helpers
{
    /// <summary>
    /// ObservableオブジェクトのHelper
    /// PropertyChanged用のEventArgsを作成する。
    /// </summary>
    public static class ObservableHelper
    {
        /// <summary>
        /// PropertyChanged用のEventArgsを作成する。
        /// </summary>
        /// <typeparam name="T">変更を行うプロパティを所有するクラスの型</typeparam>
        /// <param name="propertyExpression">変更を行うプロパティのExpression</param>
        /// <returns>PropertyChanged通知用EventArgsを返す</returns>
        public static PropertyChangedEventArgs CreateArgs<T>(Expression<Func<T, object>> propertyExpression)
        {
            string propertyName = GetPropertyName(propertyExpression);
            return new PropertyChangedEventArgs(propertyName);
        }

        /// <summary>
        /// メンバー名を取得する。
        /// </summary>
        /// <typeparam name="T">変更を行うプロパティを所有するクラスの型</typeparam>
        /// <param name="propertyExpression"></param>
        /// <returns></returns>
        public static string GetPropertyName<T>(Expression<Func<T, object>> propertyExpression)
        {
            LambdaExpression lambda = propertyExpression as LambdaExpression;

            MemberExpression memberExpression;

            // When the property is a value type, converting it to object wraps the access in a
            // Convert node. For example, x => x.Count with an int Count has a UnaryExpression body
            // whose Operand is the member access.
            if (lambda.Body is UnaryExpression)
            {
                memberExpression = ((lambda.Body as UnaryExpression).Operand as MemberExpression);
            }
            else
            {
                memberExpression = (lambda.Body as MemberExpression);
            }

            // The body must be a property access. A field or method call yields null from one of
            // the casts and fails here with a NullReferenceException.
            return (memberExpression.Member as PropertyInfo).Name;
        }
    }
}
