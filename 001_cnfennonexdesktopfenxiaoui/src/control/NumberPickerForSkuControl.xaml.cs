/*
 * A numeric stepper. Two buttons move Value by Step within Min and Max, and a text box shows Value
 * in Format and feeds typed numbers back into it. Every change to Value rewrites the box text and
 * recomputes ReadyToUpdate by comparing Value with OriginalValue, so ReadyToUpdate reads true once
 * the number differs from the last loaded baseline. Setting OriginalValue loads a new baseline: it
 * moves Value there, clears ReadyToUpdate and gives the box the same text as its original text.
 * IsReadyOnly affects only the two buttons.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    public partial class NumberPickerForSkuControl : UserControl
    {
        #region 构造器
        public NumberPickerForSkuControl()
        {
            this.InitializeComponent();
            // Forwards each text change of the inner box to NumberPickerTextChanged, so outside
            // code can watch edits without reaching into the box; the null check skips raising it
            // when nobody has subscribed.
            this.visualStateTextBoxValue.TextChanged += (s, e) => { if (NumberPickerTextChanged != null) NumberPickerTextChanged(s, e); };
        }

        #endregion

        #region 属性

        /// <summary>
        /// The default double.MinValue is the most negative double, so until Min is set the
        /// decrement button has practically no lower bound.
        /// </summary>
        public static DependencyProperty MinProperty = DependencyProperty.Register
            (
                "Min",
                typeof(double),
                typeof(NumberPickerForSkuControl),
                new PropertyMetadata((double)double.MinValue, OnMinChanged)
            );

        public double Min
        {
            get { return (double)GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }

        /// <summary>
        /// The default double.MaxValue likewise leaves the increment button practically unbounded
        /// until Max is set.
        /// </summary>
        public static DependencyProperty MaxProperty = DependencyProperty.Register
            (
                "Max",
                typeof(double),
                typeof(NumberPickerForSkuControl),
                new PropertyMetadata((double)double.MaxValue, OnMaxChanged)
            );

        public double Max
        {
            get { return (double)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }


        /// <summary>
        /// Starts at 0; every change runs OnValueChanged, which keeps the box text and
        /// ReadyToUpdate in step with Value.
        /// </summary>
        public static DependencyProperty ValueProperty = DependencyProperty.Register
            (
                "Value",
                typeof(double),
                typeof(NumberPickerForSkuControl),
                new PropertyMetadata((double)0, OnValueChanged)
            );

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Defaults to 1 and serves two roles: the amount each button click adds or removes, and
        /// the grid that typed values and focus loss snap to.
        /// </summary>
        public static DependencyProperty StepProperty = DependencyProperty.Register
            (
                "Step",
                typeof(double),
                typeof(NumberPickerForSkuControl),
                new PropertyMetadata((double)1, OnStepChanged)
            );


        public double Step
        {
            get { return (double)GetValue(StepProperty); }
            set { SetValue(StepProperty, value); }
        }

        public static DependencyProperty FormatProperty = DependencyProperty.Register
            (
                "Format",
                typeof(string),
                typeof(NumberPickerForSkuControl),
                new PropertyMetadata(string.Empty, OnFormatChanged)
            );

        /// <summary>
        /// 输出格式
        /// </summary>
        public string Format
        {
            get { return GetValue(FormatProperty) as string; }
            set { SetValue(FormatProperty, value); }
        }

        /// <summary>
        /// Null by default, and while it stays null OnValueChanged marks every change of Value as
        /// ReadyToUpdate.
        /// </summary>
        public static DependencyProperty OriginalValueProperty = DependencyProperty.Register("OriginalValue",
               typeof(Nullable<double>),
               typeof(NumberPickerForSkuControl),
               new PropertyMetadata((Nullable<double>)null, OnOriginalValueChanged)
       );

        /// <summary>
        /// 原始值
        /// </summary>
        public Nullable<double> OriginalValue
        {
            get { return (Nullable<double>)GetValue(OriginalValueProperty); }
            set { SetValue(OriginalValueProperty, value); }
        }

        public static DependencyProperty IsReadyOnlyProperty = DependencyProperty.Register
            (
                "IsReadyOnly",
                typeof(bool),
                typeof(NumberPickerForSkuControl),
                new PropertyMetadata(false, OnIsDisabledChanged)
            );

        public bool IsReadyOnly
        {
            get { return (bool)GetValue(IsReadyOnlyProperty); }
            set { SetValue(IsReadyOnlyProperty, value); }
        }


        /// <summary>
        /// Normally written by the change callbacks rather than by callers: true when Value differs
        /// from OriginalValue or no OriginalValue has been set.
        /// </summary>
        public static DependencyProperty ReadyToUpdateProperty = DependencyProperty.Register
          (
              "ReadyToUpdate",
              typeof(bool),
              typeof(NumberPickerForSkuControl),
              new PropertyMetadata(false, OnReadyToUpdateChanged)
          );

        public bool ReadyToUpdate
        {
            get { return (bool)GetValue(ReadyToUpdateProperty); }
            set { SetValue(ReadyToUpdateProperty, value); }
        }
        #endregion

        /// <summary>
        /// Gives the same text OnValueChanged writes into the box, Value formatted with Format.
        /// </summary>
        public override string ToString()
        {
            return this.Value.ToString(this.Format);
        }

        #region 属性改变时触发

        private static void OnMinChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is NumberPickerControl)
            {
                var instance = obj as NumberPickerControl;
                if (args.NewValue != null && args.NewValue is double)
                {
                    var newValue = (Double)args.NewValue;
                }
            }
        }

        private static void OnMaxChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is NumberPickerControl)
            {
                var instance = obj as NumberPickerControl;
                if (args.NewValue != null && args.NewValue is double)
                {
                    var newValue = (Double)args.NewValue;
                }
            }
        }

        private static void OnValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is NumberPickerForSkuControl)
            {
                var instance = obj as NumberPickerForSkuControl;
                if (args.NewValue != null && args.NewValue is double)
                {
                    var newValue = (Double)args.NewValue;
                    // The box is rewritten first, so the shown text matches Value whichever source
                    // changed it: a button, typing or a binding.
                    instance.visualStateTextBoxValue.Text = newValue.ToString(instance.Format);
                    // With OriginalValue non-null, GetValueOrDefault returns it and newValue is
                    // only an unused fallback. Example: OriginalValue 5, Value set to 6 gives
                    // true; stepping back to 5 gives false.
                    if (instance.OriginalValue == null || instance.OriginalValue.GetValueOrDefault(newValue) != newValue)
                    {
                        instance.ReadyToUpdate = true;
                    }
                    else
                    {
                        instance.ReadyToUpdate = false;
                    }
                }
            }
        }

        private static void OnStepChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is NumberPickerControl)
            {
                var instance = obj as NumberPickerControl;
                if (args.NewValue != null && args.NewValue is double)
                {
                    var newValue = (Double)args.NewValue;
                }
            }
        }
        private static void OnFormatChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is NumberPickerControl)
            {
                var instance = obj as NumberPickerControl;
                if (args.NewValue != null && args.NewValue is string)
                {
                    var newValue = args.NewValue as string;

                }
            }
        }
        private static void OnOriginalValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is NumberPickerForSkuControl)
            {
                var instance = obj as NumberPickerForSkuControl;
                // A boxed Nullable<double> that has a value boxes as a plain double, which still
                // passes this test; a null OriginalValue fails the earlier null check instead.
                if (args.NewValue != null && args.NewValue is Nullable<double>)
                {
                    var newValue = (Nullable<double>)args.NewValue;
                    // Setting Value makes it equal to the new OriginalValue, so ReadyToUpdate is
                    // cleared. A null OriginalValue skips this
                    // block, so Value and the text stay as they were.
                    instance.Value = newValue.Value;
                    // Needed because when Value already equals the new baseline, assigning it
                    // raises no change callback, and a ReadyToUpdate left true by earlier edits
                    // would otherwise remain.
                    instance.ReadyToUpdate = false;
                    // newValue is non-null inside this block, so the 0 fallback never applies and
                    // the box's original text is the new baseline in Format.
                    instance.visualStateTextBoxValue.OrigialText = newValue.GetValueOrDefault(0).ToString(instance.Format);
                }
            }
        }
        private static void OnIsDisabledChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is NumberPickerForSkuControl)
            {
                var instance = obj as NumberPickerForSkuControl;
                if (args.NewValue != null && args.NewValue is bool)
                {
                    var newValue = (bool)args.NewValue;
                    // Only the two buttons follow IsReadyOnly; the text box is not touched here,
                    // so typing can still change Value.
                    instance.visualStateButtonPre.IsEnabled = !newValue;
                    instance.visualStateButtonNext.IsEnabled = !newValue;
                }
            }

        }

        private static void OnReadyToUpdateChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is NumberPickerControl)
            {
                var instance = obj as NumberPickerControl;
                if (args.NewValue != null && args.NewValue is bool)
                {
                    var newValue = (bool)args.NewValue;
                  
                }
            }
        }

        #endregion

        #region 绑定事件
        private void visualStateButtonPre_Click(object sender, RoutedEventArgs e)
        {
            // Steps only when the result stays at or above Min, with no clamping: Value 1, Step 1,
            // Min 0 goes to 0, and a further click leaves it at 0 instead of going to -1.
            if (Value - Step >= Min)
            {
                Value -= Step;
            }
        }

        private void visualStateButtonNext_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors the decrement: Value 9, Step 2, Max 10 stays at 9, because 11 would exceed
            // Max.
            if (Value + Step <= Max)
            {
                Value += Step;
            }
        }

        private void visualStateTextBoxValue_LostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            // Applies the snap that was deferred while the box had focus: Value 9 with Step 4
            // becomes 8 once focus leaves.
            Value = Value - (Value % Step);
        }

        private void visualStateTextBoxValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            double newValue;
            // Text that does not parse, an empty box for example, is replaced at once by the
            // current Value, so the box never keeps non-numeric text.
            if (double.TryParse(visualStateTextBoxValue.Text, out newValue))
            {
                // Out-of-range numbers are not clamped to Min or Max; the box reverts to the
                // current Value instead.
                if (newValue >= Min && newValue <= Max)
                {
                    // Snaps toward zero to a multiple of Step: 7.5 with Step 2 gives 6, and -3
                    // gives -2. A Step of 0 makes the remainder NaN, so Value becomes NaN. While
                    // the box is being typed in, the snap waits until it loses focus.
                    if (!visualStateTextBoxValue.IsKeyboardFocusWithin)
                    {
                        newValue = newValue - (newValue % Step);
                    }
                    // Assigning Value runs OnValueChanged, which rewrites the box text in Format
                    // and recomputes ReadyToUpdate.
                    this.Value = newValue;
                }
                else
                {
                    visualStateTextBoxValue.Text = Value.ToString(Format);
                }
            }
            else
            {
                visualStateTextBoxValue.Text = Value.ToString(Format);
            }
        }

        //事件处理
        public event TextChangedEventHandler NumberPickerTextChanged;

        #endregion
    }
}
