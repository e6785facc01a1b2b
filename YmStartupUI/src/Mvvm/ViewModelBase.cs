/*
 * Base class for view models that adds design-time detection on top of ObservableObject. The
 * result is computed once per process and cached in a static field, so every instance and the
 * static property report the same value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace Obtato.YmActivate.Mvvm
{
    /// <summary>
    /// ViewModel の base class
    /// </summary>
    public abstract class ViewModelBase : ObservableObject
    {
        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewModelBase()
        {
        }

        #endregion // Constructor

        #region IsDesinerMode
        #region デザインモード

        /// <summary>
        /// デザインモードかどうかを取得します。
        /// trueは、デザインモードです。
        /// </summary>
        public bool IsInDesignMode
        {
            // Delegates to the static property, so instances share the one cached answer.
            get { return IsInDesignModeStatic; }
        }

        /// <summary>
        /// デザインモードかどうかを取得します。
        /// trueは、デザインモードです。
        /// </summary>
        public static bool IsInDesignModeStatic
        {
            get
            {
                // Computed only on first access; later calls return the cached value.
                if (!_isInDesignMode.HasValue)
                {
                    // Reads the default metadata value of IsInDesignModeProperty for
                    // FrameworkElement. A designer host sets it to true; a normal run leaves it
                    // false.
                    var prop = DesignerProperties.IsInDesignModeProperty;
                    _isInDesignMode
                        = (bool)DependencyPropertyDescriptor
                            .FromProperty(prop, typeof(FrameworkElement))
                            .Metadata.DefaultValue;

                    // Fallback when that default is false: a process whose name starts with
                    // devenv, compared ordinally and case-sensitively, is also treated as design
                    // mode.
                    if (!_isInDesignMode.Value
                        && Process
                            .GetCurrentProcess()
                            .ProcessName.StartsWith(
                                "devenv", StringComparison.Ordinal))
                    {
                        _isInDesignMode = true;
                    }
                }

                return _isInDesignMode.Value;
            }
        }

        /// <summary>
        /// デザインモードかどうか。
        /// </summary>
        private static bool? _isInDesignMode;

        #endregion // デザインモード
        #endregion

    }
}
