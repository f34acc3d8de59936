/*
 * A numeric spinner control that keeps a double Value inside Min and Max. The value is shown in a
 * text box using Format, and two buttons move it by Step. Typed text is parsed and checked against
 * the range, then rounded toward zero to a multiple of Step. Anything that fails is reset to the
 * current Value. Setting OriginalValue records a baseline and loads it into Value. ReadyToUpdate
 * then reports whether Value differs from that baseline. Each change to Value rewrites the text,
 * which runs the text-changed handler again; the round trip ends once parsing yields the same
 * Value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// NumberPicker.xaml 的交互逻辑
    /// </summary>
    public partial class NumberPickerControl : UserControl
    {
        /// <summary>
        /// Raised after every button click, even when the bound check stopped Value from changing.
        /// </summary>
        public delegate void NumChangedClick();
        public event NumChangedClick NumChangedClickEvent;

       

        public NumberPickerControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to double.MinValue, so there is no practical lower bound unless a caller sets
        /// one.
        /// </summary>
        public static readonly DependencyProperty MinProperty =
            DependencyProperty.Register("Min", typeof(double), typeof(NumberPickerControl),
            new PropertyMetadata(double.MinValue, new PropertyChangedCallback((obj, args) =>
            {
                if (obj is NumberPickerControl)
                {
                    NumberPickerControl thisComponent = obj as NumberPickerControl;
                    if (args.NewValue != null && args.NewValue is double)
                    {
                        var v = (double)args.NewValue;
                    }
                }
            })));
        public double Min
        {
            get { return (double)GetValue(MinProperty); }
            set
            {
                SetValue(MinProperty, value);
            }
        }

        /// <summary>
        /// Defaults to double.MaxValue, so there is no practical upper bound unless a caller sets
        /// one.
        /// </summary>
        public static readonly DependencyProperty MaxProperty =
            DependencyProperty.Register("Max", typeof(double), typeof(NumberPickerControl),
            new PropertyMetadata(double.MaxValue, new PropertyChangedCallback((obj, args) =>
            {
                if (obj is NumberPickerControl)
                {
                    NumberPickerControl thisComponent = obj as NumberPickerControl;
                    if (args.NewValue != null && args.NewValue is double)
                    {
                        var v = (double)args.NewValue;
                    }
                }
            })));
        public double Max
        {
            get { return (double)GetValue(MaxProperty); }
            set
            {
                SetValue(MaxProperty, value);
            }
        }

        /// <summary>
        /// Dependency-property callbacks run only when the stored value actually changes, so
        /// setting Value to its current number does not rewrite the text or touch ReadyToUpdate.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(NumberPickerControl),
            new PropertyMetadata(0.00d, new PropertyChangedCallback((obj, args) =>
            {
                if (obj is NumberPickerControl)
                {
                    NumberPickerControl thisComponent = obj as NumberPickerControl;
                    if (args.NewValue != null && args.NewValue is double)
                    {
                        double v = (double)args.NewValue;
                        // Writing the text triggers visualStateTextBoxValue_TextChanged, which
                        // reparses this text; it normally yields the same Value, so no further
                        // callback follows.
                        thisComponent.visualStateTextBoxValue.Text = v.ToString(thisComponent.Format);

                        // Example: with OriginalValue 5, moving Value to 6 sets ReadyToUpdate
                        // true, and moving it back to 5 sets it false. While OriginalValue is
                        // null, ReadyToUpdate is always true after a change.
                        if (thisComponent.OriginalValue.HasValue
                            && thisComponent.OriginalValue == v)
                        {
                            thisComponent.ReadyToUpdate = false;
                        }
                        else
                        {
                            thisComponent.ReadyToUpdate = true;
                        }
                    }
                }
            })));
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        /// <summary>
        /// Defaults to 1. It is used both as the button increment and as the grid that typed values
        /// are rounded to.
        /// </summary>
        public static readonly DependencyProperty StepProperty =
            DependencyProperty.Register("Step", typeof(double), typeof(NumberPickerControl),
            new PropertyMetadata(1.00d, new PropertyChangedCallback((obj, args) =>
            {
                if (obj is NumberPickerControl)
                {
                    NumberPickerControl thisComponent = obj as NumberPickerControl;
                    if (args.NewValue != null && args.NewValue is double)
                    {
                        var v = (double)args.NewValue;
                    }
                }
            })));
        public double Step
        {
            get { return (double)GetValue(StepProperty); }
            set
            {
                SetValue(StepProperty, value);
            }
        }

        /// <summary>
        /// Defaults to the empty string, which makes double.ToString use general formatting (for
        /// example "2.5").
        /// </summary>
        public static readonly DependencyProperty FormatProperty =
            DependencyProperty.Register("Format", typeof(string), typeof(NumberPickerControl),
            new PropertyMetadata(string.Empty, new PropertyChangedCallback((obj, args) =>
            {
                if (obj is NumberPickerControl)
                {
                    NumberPickerControl thisComponent = obj as NumberPickerControl;
                    if (args.NewValue != null && args.NewValue is string)
                    {
                        var v = args.NewValue as string;
                    }
                }
            })));
        public string Format
        {
            get { return GetValue(FormatProperty) as string; }
            set
            {
                SetValue(FormatProperty, value);
            }
        }

        /// <summary>
        /// Setting OriginalValue to null is ignored by this callback, and Value keeps what it had.
        /// </summary>
        public static readonly DependencyProperty OriginalValueProperty =
            DependencyProperty.Register("OriginalValue", typeof(double?), typeof(NumberPickerControl),
            new PropertyMetadata(null, new PropertyChangedCallback((obj, args) =>
            {
                if (obj is NumberPickerControl)
                {
                    NumberPickerControl thisComponent = obj as NumberPickerControl;
                    if (args.NewValue != null && args.NewValue is double?)
                    {
                        double? v = (double?)args.NewValue;
                        // If Value already equals v, no Value callback fires. The explicit reset
                        // on the next line is what clears a ReadyToUpdate flag left true by
                        // earlier edits.
                        thisComponent.Value = v.Value;
                        thisComponent.ReadyToUpdate = false;
                        thisComponent.visualStateTextBoxValue.OrigialText = v.GetValueOrDefault().ToString(thisComponent.Format);
                    }
                }
            })));
        public double? OriginalValue
        {
            get { return (double?)GetValue(OriginalValueProperty); }
            set
            {
                SetValue(OriginalValueProperty, value);
            }
        }

        /// <summary>
        /// Only the two buttons are disabled; the text box is not affected here, so typed edits
        /// still go through.
        /// </summary>
        public static readonly DependencyProperty IsReadyOnlyProperty =
            DependencyProperty.Register("IsReadyOnly", typeof(bool), typeof(NumberPickerControl),
            new PropertyMetadata(false, new PropertyChangedCallback((obj, args) =>
            {
                if (obj is NumberPickerControl)
                {
                    NumberPickerControl thisComponent = obj as NumberPickerControl;
                    if (args.NewValue != null && args.NewValue is bool)
                    {
                        bool v = (bool)args.NewValue;
                        thisComponent.visualStateButtonPre.IsEnabled = !v;
                        thisComponent.visualStateButtonNext.IsEnabled = !v;
                    }
                }
            })));
        public bool IsReadyOnly
        {
            get { return (bool)GetValue(IsReadyOnlyProperty); }
            set
            {
                SetValue(IsReadyOnlyProperty, value);
            }
        }

        /// <summary>
        /// Maintained by the Value and OriginalValue callbacks. It tells whether the shown value
        /// departs from the baseline.
        /// </summary>
        public static readonly DependencyProperty ReadyToUpdateProperty =
            DependencyProperty.Register("ReadyToUpdate", typeof(bool), typeof(NumberPickerControl),
            new PropertyMetadata(false, new PropertyChangedCallback((obj, args) =>
            {
                if (obj is NumberPickerControl)
                {
                    NumberPickerControl thisComponent = obj as NumberPickerControl;
                    if (args.NewValue != null && args.NewValue is bool)
                    {
                        var v = (bool)args.NewValue;
                    }
                }
            })));
        public bool ReadyToUpdate
        {
            get { return (bool)GetValue(ReadyToUpdateProperty); }
            set
            {
                SetValue(ReadyToUpdateProperty, value);
            }
        }

        /// <summary>
        /// Uses the same Format as the text box, so the string matches what the user sees.
        /// </summary>
        public override string ToString()
        {
            return this.Value.ToString(this.Format);
        }

        /// <summary>
        /// Uses decimal arithmetic to avoid binary rounding: in double, 0.3 % 0.1 gives about
        /// 0.09999999999999998, while decimal gives 0. Out-of-range conversions (above roughly
        /// 7.9e28) and a zero step both throw ArithmeticException subclasses, and those fall back
        /// to double %.
        /// </summary>
        private static double StepRemainder(double v, double step)
        {
            try
            {
                return (double)((decimal)v % (decimal)step);
            }
            catch (System.ArithmeticException)
            {
                return v % step;
            }
        }

        /// <summary>
        /// Steps only when the whole step fits. With Value 0.5, Step 1 and Min 0 nothing changes,
        /// rather than clamping to 0.
        /// </summary>
        private void visualStateButtonPre_Click(object sender, RoutedEventArgs e)
        {
            if (this.Value - this.Step >= this.Min)
            {
                this.Value -= this.Step;
            }
            if (NumChangedClickEvent != null)
                NumChangedClickEvent();
        }

        /// <summary>
        /// Mirrors the decrement: with Value 9.5, Step 1 and Max 10 the value stays 9.5.
        /// </summary>
        private void visualStateButtonNext_Click(object sender, RoutedEventArgs e)
        {
            if (this.Value + this.Step <= this.Max)
            {
                this.Value += this.Step;
            }
            if (NumChangedClickEvent != null)
                NumChangedClickEvent();
        }

        /// <summary>
        /// double.TryParse uses the current culture's number format. An emptied box fails to parse
        /// and immediately shows the previous Value again.
        /// </summary>
        private void visualStateTextBoxValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            double v = 0.00d;
            if (double.TryParse(this.visualStateTextBoxValue.Text, out v))
            {
                // Snapping is relative to zero, not to Min, and truncates toward zero. With Step
                // 0.5, typing 2.7 gives 2.5 and typing -2.7 gives -2.5. If the snapped number
                // equals the current Value, the typed text (such as "2.50") is left as typed.
                if (v >= this.Min && v <= this.Max)
                {
                    //validate
                    v -= StepRemainder(v, this.Step);
                    this.Value = v;
                }
                else
                {
                    // Rewriting the text re-enters this handler with the current Value, which is
                    // in range, so the revert settles after one pass.
                    this.visualStateTextBoxValue.Text = this.Value.ToString(this.Format);
                }
            }
            else
            {
                //advice last value
                this.visualStateTextBoxValue.Text = this.Value.ToString(this.Format);
            }
        }

       
    }
}
