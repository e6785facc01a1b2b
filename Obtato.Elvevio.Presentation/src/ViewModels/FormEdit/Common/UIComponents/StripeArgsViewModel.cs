/*
 * Bindable fill settings: a background brush, a stripe flag, and a stripe brush. Each setter
 * raises PropertyChanged only when the value actually changes, using event args cached once per
 * type. A new instance has both brushes null and the stripe flag false.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Media;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    public class StripeArgsViewModel : ViewModelBase
    {

        #region [ Field ]
        /// <summary>
        /// The stripe brush is kept even while IsStripe is false, so switching the flag back on
        /// restores the earlier brush.
        /// </summary>
        private Brush _background;
        private bool _isStripe;
        private Brush _stripe;
        #endregion

        #region[ Property ]
        public Brush Background
        {
            get { return _background; }
            set
            {
                // Skipping equal values avoids notification loops with two-way bindings.
                if (_background != value)
                {
                    _background = value;
                    NotifyPropertyChanged(_backgroundChangeArgs);
                }
            }
        }

        public bool IsStripe
        {
            get { return _isStripe; }
            set
            {
                // Changing the flag does not touch either brush; only the flag itself is
                // announced.
                if (_isStripe != value)
                {
                    _isStripe = value;
                    NotifyPropertyChanged(_isStripeChangeArgs);
                }
            }
        }

        public Brush Stripe
        {
            get { return _stripe; }
            set
            {
                if (_stripe != value)
                {
                    _stripe = value;
                    NotifyPropertyChanged(_stripeChangeArgs);
                }
            }
        }
        #endregion

        #region [ Event ]
        /// <summary>
        /// Static args shared by all instances, built from lambdas so the names follow the
        /// properties.
        /// </summary>
        private static PropertyChangedEventArgs _backgroundChangeArgs = ObservableHelper.CreateArgs<StripeArgsViewModel>(x => x.Background);
        private static PropertyChangedEventArgs _isStripeChangeArgs = ObservableHelper.CreateArgs<StripeArgsViewModel>(x => x.IsStripe);
        private static PropertyChangedEventArgs _stripeChangeArgs = ObservableHelper.CreateArgs<StripeArgsViewModel>(x => x.Stripe);
        #endregion

        /// <summary>
        /// Empty constructor; both brushes stay null until assigned.
        /// </summary>
        public StripeArgsViewModel()
        {

        }
    }
}
