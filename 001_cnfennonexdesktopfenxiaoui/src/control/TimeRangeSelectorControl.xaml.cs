/*
 * Lets the user pick a date range with two date pickers, keeping each picker and its dependency
 * property in step in both directions. Setting Start or End puts the date into the matching
 * picker, and picking a date in a picker writes it back to the property. Min and Max bound the
 * calendars of both pickers, and each read-only flag disables one picker. The round trip stops
 * after one pass because a dependency property runs its changed callback only when the value
 * really changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// TimeRangeSelectorControl.xaml 的交互逻辑
    /// </summary>
    public partial class TimeRangeSelectorControl : UserControl
    {
        
        
        /// <summary>
        /// Start defaults to DateTime.MinValue; WPF runs no changed callback for a default value,
        /// so the start picker shows no date until Start is set.
        /// </summary>
        public static DependencyProperty StartProperty = DependencyProperty.Register("Start", typeof(DateTime), typeof(TimeRangeSelectorControl), new PropertyMetadata(DateTime.MinValue, new PropertyChangedCallback(StartPropertyOnChanged)));
        /// <summary>
        /// IsStartReadOnly is false by default, so the start picker stays enabled unless this flag
        /// is set to true.
        /// </summary>
        public static DependencyProperty IsStartReadOnlyProperty = DependencyProperty.Register("IsStartReadOnly", typeof(bool), typeof(TimeRangeSelectorControl), new PropertyMetadata(false, new PropertyChangedCallback(IsStartReadOnlyPropertyOnChanged)));
        /// <summary>
        /// End defaults to DateTime.MaxValue and, like Start, leaves its picker empty until a value
        /// is assigned.
        /// </summary>
        public static DependencyProperty EndProperty = DependencyProperty.Register("End", typeof(DateTime), typeof(TimeRangeSelectorControl), new PropertyMetadata(DateTime.MaxValue, new PropertyChangedCallback(EndPropertyOnChanged)));
        public static DependencyProperty IsEndReadOnlyProperty = DependencyProperty.Register("IsEndReadOnly", typeof(bool), typeof(TimeRangeSelectorControl), new PropertyMetadata(false, new PropertyChangedCallback(IsEndReadOnlyPropertyOnChanged)));
        /// <summary>
        /// Max and Min only limit what the calendars of both pickers display; they are never
        /// applied to Start or End directly.
        /// </summary>
        public static DependencyProperty MaxProperty = DependencyProperty.Register("Max", typeof(DateTime), typeof(TimeRangeSelectorControl), new PropertyMetadata(DateTime.MaxValue, new PropertyChangedCallback(MaxPropertyOnChanged)));
        public static DependencyProperty MinProperty = DependencyProperty.Register("Min", typeof(DateTime), typeof(TimeRangeSelectorControl), new PropertyMetadata(DateTime.MinValue, new PropertyChangedCallback(MinPropertyOnChanged)));
        
        public TimeRangeSelectorControl()
        {
            InitializeComponent();
        }


        /// <summary>
        /// The CLR wrappers only get and set the dependency properties, so bindings and code both
        /// go through the changed callbacks.
        /// </summary>
        public DateTime Start
        {
            get
            {
                return (DateTime)GetValue(StartProperty);
            }
            set
            {
                SetValue(StartProperty, value);
            }
        }
        public bool IsStartReadOnly
        {
            get
            {
                return (bool)GetValue(IsStartReadOnlyProperty);
            }
            set
            {
                SetValue(IsStartReadOnlyProperty, value);
            }
        }

        public DateTime End
        {
            get
            {
                return (DateTime)GetValue(EndProperty);
            }
            set
            {
                SetValue(EndProperty, value);
            }
        }
        public bool IsEndReadOnly
        {
            get
            {
                return (bool)GetValue(IsEndReadOnlyProperty);
            }
            set
            {
                SetValue(IsEndReadOnlyProperty, value);
            }
        }
        public DateTime Max
        {
            get
            {
                return (DateTime)GetValue(MaxProperty);
            }
            set
            {
                SetValue(MaxProperty, value);
            }
        }

        public DateTime Min
        {
            get
            {
                return (DateTime)GetValue(MinProperty);
            }
            set
            {
                SetValue(MinProperty, value);
            }
        }

        /// <summary>
        /// Runs when Start changes and copies the new date into the start picker. That raises the
        /// picker's SelectedDateChanged, which writes the same date back to Start, so no second
        /// callback follows.
        /// </summary>
        private static void StartPropertyOnChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {

            if (obj is TimeRangeSelectorControl)
            {
                TimeRangeSelectorControl selector = obj as TimeRangeSelectorControl;

                if (args.NewValue != null && args.NewValue is DateTime)
                {
                    DateTime value = (DateTime)args.NewValue;

                    // Example: setting Start to 2024-03-05 makes the start picker show 2024-03-05.
                    selector.datePickerStart.SelectedDate = value;



                }

            }

        }
        /// <summary>
        /// Maps IsStartReadOnly onto IsEnabled of the start picker, so "read-only" disables the
        /// whole picker, including its calendar button.
        /// </summary>
        private static void IsStartReadOnlyPropertyOnChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {

            if (obj is TimeRangeSelectorControl)
            {
                TimeRangeSelectorControl selector = obj as TimeRangeSelectorControl;

                if (args.NewValue != null && args.NewValue is bool)
                {
                    bool value = (bool)args.NewValue;

                    if (value)
                    {
                        selector.datePickerStart.IsEnabled = false;


                    }
                    else
                    {
                        selector.datePickerStart.IsEnabled = true;

                    }


                }

            }

        }

        /// <summary>
        /// This is the end-side counterpart of StartPropertyOnChanged: a new End becomes the
        /// SelectedDate of the end picker.
        /// </summary>
        private static void EndPropertyOnChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {

            if (obj is TimeRangeSelectorControl)
            {
                TimeRangeSelectorControl selector = obj as TimeRangeSelectorControl;

                if (args.NewValue != null && args.NewValue is DateTime)
                {
                    DateTime value = (DateTime)args.NewValue;

                  
                    selector.datePickerEnd.SelectedDate = value;


                }

            }

        }
        /// <summary>
        /// True disables the end picker and false enables it again; the start picker is left as it
        /// is.
        /// </summary>
        private static void IsEndReadOnlyPropertyOnChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {

            if (obj is TimeRangeSelectorControl)
            {
                TimeRangeSelectorControl selector = obj as TimeRangeSelectorControl;

                if (args.NewValue != null && args.NewValue is bool)
                {
                    bool value = (bool)args.NewValue;

                    if (value)
                    {
               

                        selector.datePickerEnd.IsEnabled = false;


                    }
                    else
                    {
                      

                        selector.datePickerEnd.IsEnabled = true;
               

                    }


                }

            }

        }
        /// <summary>
        /// A new Max becomes DisplayDateEnd on both pickers, so neither calendar offers days after
        /// it.
        /// </summary>
        private static void MaxPropertyOnChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {

            if (obj is TimeRangeSelectorControl)
            {
                TimeRangeSelectorControl selector = obj as TimeRangeSelectorControl;

                if (args.NewValue != null && args.NewValue is DateTime)
                {
                    DateTime value = (DateTime)args.NewValue;
    
                    // Both pickers share the same upper bound, so Start and End are limited in the
                    // same way.
                    selector.datePickerEnd.DisplayDateEnd = value;
                    selector.datePickerStart.DisplayDateEnd = value;
                
                }

            }

        }
        /// <summary>
        /// A new Min becomes DisplayDateStart on both pickers, so neither calendar offers days
        /// before it.
        /// </summary>
        private static void MinPropertyOnChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {

            if (obj is TimeRangeSelectorControl)
            {
                TimeRangeSelectorControl selector = obj as TimeRangeSelectorControl;

                if (args.NewValue != null && args.NewValue is DateTime)
                {
                    DateTime value = (DateTime)args.NewValue;
                   
                    selector.datePickerStart.DisplayDateStart = value;
                    selector.datePickerEnd.DisplayDateStart = value;
                }

            }

        }

      
        /// <summary>
        /// Wired from the markup: the user's choice in the start picker flows back into Start and
        /// so reaches any binding on it.
        /// </summary>
        private void datePickerStart_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared picker gives a null SelectedDate, and Start then falls back to Min.
            // Example: with Min 2024-01-01 and Start 2024-03-05, clearing sets Start to
            // 2024-01-01, and the callback puts that date back into the picker.
            this.Start = datePickerStart.SelectedDate.GetValueOrDefault(this.Min);
        }

        /// <summary>
        /// Mirrors the start handler for the end picker.
        /// </summary>
        private void datePickerEnd_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared end picker sets End to Max, and unless End already equals Max the callback
            // then shows Max in the picker.
            this.End = datePickerEnd.SelectedDate.GetValueOrDefault(this.Max);
        }
    }
}
