/*
 * Registers the dependency properties behind VisualStateTextBox's CLR wrappers. The boolean
 * properties default to false, and RegexMatchDesc and Regex default to string.Empty. Two change
 * callbacks link the properties to the error tooltip. IsError opens or closes it, except in the
 * designer, and RegexMatchDesc copies its text into the tooltip's TextBlock.
 */
using System.Windows;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    public partial class VisualStateTextBox
    {
        #region IsModified
        /// <summary>
        /// The registered name must match the wrapper property "IsModified" for bindings and styles
        /// to resolve it.
        /// </summary>
        public static DependencyProperty IsModifiedProperty =
            DependencyProperty.Register(
                "IsModified",
                typeof(bool),
                typeof(VisualStateTextBox),
                new PropertyMetadata(false));
        #endregion

        #region IsError
        public static DependencyProperty IsErrorProperty =
            DependencyProperty.Register(
                "IsError",
                typeof(bool),
                typeof(VisualStateTextBox),
				new PropertyMetadata(false, IsErrorPropertyChanged));

        /// <summary>
        /// This runs only when IsError actually changes value, never for the initial default.
        /// </summary>
        private static void IsErrorPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is VisualStateTextBox)
            {
                VisualStateTextBox owner = obj as VisualStateTextBox;
                // The guard ignores a null or non-boolean new value, which leaves the tooltip as
                // it was.
                if (args.NewValue != null && args.NewValue is bool)
                {
                    // In design mode the tooltip is kept closed, so the designer never shows a
                    // floating error.
                    if ((bool)args.NewValue && !System.ComponentModel.DesignerProperties.GetIsInDesignMode(owner))
                    {
                              owner._IsErrorToolTip.IsOpen = true;
                    }
                    else
                    {
                        // Any false value closes the tooltip, so clearing IsError in TextChanged
                        // also hides the message.
                        owner._IsErrorToolTip.IsOpen = false;
                    }
                }
            }
        }
        #endregion

        #region RequireRegexMatch
        public static DependencyProperty RequireRegexMatchProperty =
            DependencyProperty.Register(
                "RequireRegexMatch",
                typeof(bool),
                typeof(VisualStateTextBox),
                new PropertyMetadata(false));
        #endregion

        #region RegexMatchDesc
        public static DependencyProperty RegexMatchDescProperty =
            DependencyProperty.Register(
                "RegexMatchDesc",
                typeof(string),
                typeof(VisualStateTextBox),
                new PropertyMetadata(string.Empty, RegexMatchDescPropertyChanged));

        /// <summary>
        /// Fired when RegexMatchDesc changes, so the tooltip text follows the description set after
        /// construction.
        /// </summary>
        private static void RegexMatchDescPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is VisualStateTextBox)
            {
                VisualStateTextBox owner = obj as VisualStateTextBox;
                // A null new value is skipped, so the TextBlock keeps the previous description.
                if (args.NewValue != null && args.NewValue is string)
                {
                    string desc = args.NewValue as string;
                    owner._IsErrorTextBlock.Text = desc;
                }
            }
        }
        #endregion

        #region Regex
        /// <summary>
        /// The empty default pattern matches any text, so RequireRegexMatch with no Regex set
        /// leaves IsError false.
        /// </summary>
        public static DependencyProperty RegexProperty =
            DependencyProperty.Register(
                "Regex",
                typeof(string),
                typeof(VisualStateTextBox),
                new PropertyMetadata(string.Empty));
        #endregion

        #region ReadyToUpdate
        /// <summary>
        /// The public wrapper can set this too, but TextChanged overwrites it on each edit.
        /// </summary>
        public static DependencyProperty ReadyToUpdateProperty =
            DependencyProperty.Register(
                "ReadyToUpdate",
                typeof(bool),
                typeof(VisualStateTextBox),
                new PropertyMetadata(false));
        #endregion


        #region IsFocus
        /// <summary>
        /// Set and cleared by the GotFocus and LostFocus handlers.
        /// </summary>
        public static DependencyProperty IsFocusProperty =
            DependencyProperty.Register(
                "IsFocus",
                typeof(bool),
                typeof(VisualStateTextBox),
				new PropertyMetadata(false, IsFocusChanged));

        private static void IsFocusChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is VisualStateTextBox)
            {
                VisualStateTextBox owner = obj as VisualStateTextBox;
                if (args.NewValue != null && args.NewValue is bool)
                {
                    bool focus = (bool)args.NewValue;
                }
            }
        }
        #endregion

        #region IsMouseFocus
        /// <summary>
        /// Set by MouseEnter and cleared by MouseLeave or LostFocus.
        /// </summary>
        public static DependencyProperty IsMouseFocusProperty =
            DependencyProperty.Register(
                "IsMouseFocus",
                typeof(bool),
                typeof(VisualStateTextBox),
				new PropertyMetadata(false, IsMouseFocusChanged));

        private static void IsMouseFocusChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is VisualStateTextBox)
            {
                VisualStateTextBox owner = obj as VisualStateTextBox;
                if (args.NewValue != null && args.NewValue is bool)
                {
                    bool focus = (bool)args.NewValue;
                }
            }
        }
        #endregion
    }
}
