/*
 * A TextBox that tracks whether its text differs from a baseline, can check edited text against a
 * regular expression, and switches named visual states through ExtendedVisualStateManager. Setting
 * OrigialText stores the baseline and resets the flags. Each TextChanged then compares the current
 * text with that baseline and recomputes IsModified, IsError and ReadyToUpdate. A change to
 * IsError opens or closes the error tooltip built in the constructor. Focus and mouse handlers
 * move between "Focused" and "Unfocused", and IsFocus decides whether leaving with the mouse may
 * drop the focused look.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Expression.Interactivity.Core;
using System.Text.RegularExpressions;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    public partial class VisualStateTextBox : TextBox
    {
        #region Event Handling...
        
        /// <summary>
        /// Get the Original Text
        /// </summary>
        public string OrigialText
        {
            get
            {
                return _OriginalText;
            }

            set
            {
                // The baseline is stored before base.Text is assigned, because TextChanged
                // compares against _OriginalText.
                _OriginalText = value;

                //reset all flags
                IsModified = false;
                IsError = false;
                // When the text actually changes, this assignment raises TextChanged. Since the
                // baseline already equals the value, the handler takes the "Unmodified" branch.
                base.Text = value;
                // Cleared after the assignment, so the reset does not depend on what the handler
                // computed.
                ReadyToUpdate = false;
            }
        }

        /// <summary>
        /// Roll back text to original
        /// </summary>
        public void Rollback()
        {
            // The flags are not touched here. If the text differs, TextChanged fires, finds it
            // equal to the baseline, clears IsModified and IsError, and goes to "Unmodified".
            base.Text = _OriginalText;
        }
				
		/// <summary>
		/// IsModified
		/// </summary>
		public bool IsModified
		{
			get { return (bool)GetValue(IsModifiedProperty); }
			// The setter is private, so only the control's own handlers change this flag.
			private set { SetValue(IsModifiedProperty, value); }
		}
 
		/// <summary>
		/// IsError
		/// </summary>
		public bool IsError
		{
			get { return (bool)GetValue(IsErrorProperty); }
			private set { SetValue(IsErrorProperty, value); }
		}
 
		/// <summary>
		/// RequireRegexMatch
		/// </summary>
		public bool RequireRegexMatch
		{
			get { return (bool)GetValue(RequireRegexMatchProperty); }
			set { SetValue(RequireRegexMatchProperty, value); }
		}
 
		/// <summary>
		/// RegexMatchDesc
		/// </summary>
		public string RegexMatchDesc
		{
			// The `as` cast yields null rather than throwing if the stored value is not a string.
			get { return GetValue(RegexMatchDescProperty) as string; }
			set { SetValue(RegexMatchDescProperty, value); }
		}
 
		/// <summary>
		/// Regex
		/// </summary>
		public string Regex
		{
			get { return (string)GetValue(RegexProperty); }
			set { SetValue(RegexProperty, value); }
		}

        /// <summary>
        /// Ready to update
        /// </summary>
        public bool ReadyToUpdate
        {
            // Recomputed at the end of every TextChanged, so a value set from outside lasts only
            // until the next edit.
            get { return (bool)GetValue(ReadyToUpdateProperty); }
            set { SetValue(ReadyToUpdateProperty, value); }
        }
        
        
        /// <summary>
		/// VisualStateTextBox Constructor
		/// </summary>
		public VisualStateTextBox()
		{
			_IsErrorToolTip = new ToolTip();
			_IsErrorToolTip.PlacementTarget = this;
			// The tooltip attaches to this box and opens to its right when IsError turns true.
			_IsErrorToolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;

			_IsErrorTextBlock = new TextBlock();
			// At this point RegexMatchDesc still holds its default. Later values reach the
			// TextBlock through RegexMatchDescPropertyChanged.
			_IsErrorTextBlock.Text = this.RegexMatchDesc;
			// This requires an application resource keyed "ErrorBrush", because FindResource
			// throws when the key is absent.
			_IsErrorTextBlock.Foreground = Application.Current.FindResource("ErrorBrush") as Brush;
			_IsErrorToolTip.Content = _IsErrorTextBlock;

			this.MouseEnter += new MouseEventHandler(VisualStateTextBox_MouseEnter);
			this.MouseLeave += new MouseEventHandler(VisualStateTextBox_MouseLeave);
			this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(VisualStateTextBox_IsEnabledChanged);
			this.GotFocus += new RoutedEventHandler(VisualStateTextBox_GotFocus);
			this.LostFocus += new RoutedEventHandler(VisualStateTextBox_LostFocus);

			this.TextChanged += new TextChangedEventHandler(VisualStateTextBox_TextChanged);
            // A local value set here outranks any FontFamily set by a style.
            this.FontFamily = new FontFamily("微软雅黑");
		}

        #region Event Handlers

        /// <summary>
        /// Handle text changes
        /// </summary>
        void VisualStateTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Null and empty are treated alike. For example, a null baseline and empty text
            // compare equal, so the box stays unmodified.
            if (string.Compare((string.IsNullOrEmpty(this.Text) ? string.Empty : this.Text), (string.IsNullOrEmpty(_OriginalText) ? string.Empty : _OriginalText)) != 0)
            {
                IsModified = true;
                ExtendedVisualStateManager.GoToElementState(this, "Modified", true);

                // Without RequireRegexMatch or with a null Regex, IsError is left as it was.
                if (RequireRegexMatch && this.Regex != null)
                {
                    // IsMatch succeeds on a match anywhere in the text unless the pattern is
                    // anchored. For example, "\d+" matches "a1". An invalid pattern makes it throw
                    // ArgumentException.
                    if (System.Text.RegularExpressions.Regex.IsMatch(this.Text, this.Regex))
                    {
                        // The visual state stays at "Modified", already entered above. Only an
                        // invalid entry overrides it with "InvalidEntry".
                        this.IsError = false;
                    }
                    else
                    {
                        this.IsError = true;
                        ExtendedVisualStateManager.GoToElementState(this, "InvalidEntry", true);
                    }
                }
            }
            else
            {
                IsModified = false;
                IsError = false;
                ExtendedVisualStateManager.GoToElementState(this, "Unmodified", true);
            }

            //either we're modified, but the entry is valid, or we haven't been modified
            if (IsModified && !IsError)
            {
                // For example, editing "10" to "12" with a matching pattern gives IsModified true
                // and IsError false, so ReadyToUpdate is true.
                ReadyToUpdate = true;
            }
            else
            {
                ReadyToUpdate = false;
            }
        }

        /// <summary>
        /// Handle LostFocus event
        /// </summary>
        void VisualStateTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            IsFocus = false;
            // Both flags are cleared, so a later MouseLeave is free to apply "Unfocused" as well.
            IsMouseFocus = false;
            ExtendedVisualStateManager.GoToElementState(this, "Unfocused", true);
        }

        /// <summary>
        /// Handle GotFocus event
        /// </summary>
        void VisualStateTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            IsFocus = true;
            // Setting IsFocus here is what stops MouseLeave from reverting the look while the box
            // has keyboard focus.
            ExtendedVisualStateManager.GoToElementState(this, "Focused", true);
        }

        /// <summary>
        /// Handles IsEnabledChanged event
        /// </summary>
        void VisualStateTextBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsEnabled)
            {
                ExtendedVisualStateManager.GoToElementState(this, "Normal", true);
            }
            else
            {
                ExtendedVisualStateManager.GoToElementState(this, "Disabled", true);
            }
        }

        /// <summary>
        /// Handle MouseLeave event
        /// </summary>
        void VisualStateTextBox_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving with the mouse removes the focused look only when the box lacks keyboard
            // focus.
            if (!IsFocus)
            {
                IsMouseFocus = false;
                ExtendedVisualStateManager.GoToElementState(this, "Unfocused", true);
            }
        }

        /// <summary>
        /// Handle MouseEnter event
        /// </summary>
        void VisualStateTextBox_MouseEnter(object sender, MouseEventArgs e)
        {
            IsMouseFocus = true;
            // Hovering shows "Focused" even without keyboard focus.
            ExtendedVisualStateManager.GoToElementState(this, "Focused", true);
        }

        #endregion //Event Handlers
        
        #endregion //Event Handling...

        #region Misc

        /// <summary>
        /// This is set by the GotFocus and LostFocus handlers and read by MouseLeave.
        /// </summary>
        public bool IsFocus
        {
            get { return (bool)GetValue(IsFocusProperty); }
            set { SetValue(IsFocusProperty, value); }
        }

        public bool IsMouseFocus
        {
            get { return (bool)GetValue(IsMouseFocusProperty); }
            set { SetValue(IsMouseFocusProperty, value); }
        }

        #endregion
    }
}
