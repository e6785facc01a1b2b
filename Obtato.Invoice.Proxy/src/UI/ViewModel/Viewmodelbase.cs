using System;
using System.Windows;
using System.ComponentModel;
using System.Linq.Expressions;
using Obtato.Invoice.Proxy.Util;

namespace Obtato.Invoice.Proxy.UI.ViewModel
{
    /// <summary>
    /// Base view model that raises PropertyChanged from a lambda naming the property, so renaming a
    /// property keeps its notification in step.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void NotifyPropertyChanged<TProperty>(Expression<Func<TProperty>> property)
        {
            LambdaExpression lambda = property;
            MemberExpression memberExpression;

            // Value-type properties boxed to object arrive wrapped in a Convert node. Unwrapping
            // it gives the member access.
            if (lambda.Body is UnaryExpression)
            {
                UnaryExpression unaryExpression = (UnaryExpression)lambda.Body;
                memberExpression = (MemberExpression)unaryExpression.Operand;
            }
            else
            {
                // Lambdas that are not a plain member access throw an InvalidCastException here.
                memberExpression = (MemberExpression)lambda.Body;

            }

            this.NotifyPropertyChanged(memberExpression.Member.Name);
        }
    }
}
