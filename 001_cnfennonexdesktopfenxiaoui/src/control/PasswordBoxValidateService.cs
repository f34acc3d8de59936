/*
 * Adds attached properties to WPF PasswordBox controls for two checks: matching the password
 * against a regular expression, and confirming that a second box repeats the password of a box
 * named by ConfirmTarget. Turning on RequireRegexMatch, or setting ConfirmTarget, builds a ToolTip
 * holding an error TextBlock, stores it on the box and subscribes a static PasswordChanged
 * handler. On each edit those handlers write the flags IsError, IsConfirmed and ReadyToUpdate. The
 * change callbacks of IsError and IsConfirmed then open or close the stored tooltips. Besides the
 * property identifiers, the shared static state is the handler delegates and a weak table linking
 * each named box to its confirmation box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Text.RegularExpressions;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    // PasswordBox校验服务
    public static class PasswordBoxValidateService
    {
        #region 是否需要正则匹配(Bool)

        /// <summary>
        /// One delegate instance shared by every box; because the callback below always removes it
        /// before adding it, a box never holds it twice.
        /// </summary>
        private static RoutedEventHandler Target_PasswordChangedEventHandler = new RoutedEventHandler(Target_PasswordChanged);
        /// <summary>
        /// Attached bool, default false; a change in either direction first unsubscribes the regex
        /// handler, and only a change to true rebuilds the tooltip and subscribes again, so setting
        /// false switches the check off.
        /// </summary>
        public static readonly DependencyProperty RequireRegexMatchProperty = DependencyProperty.RegisterAttached(
            "RequireRegexMatch",
            typeof(bool),
            typeof(PasswordBox),
            new FrameworkPropertyMetadata(false,
                new PropertyChangedCallback(
                    delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
                    {
                        if (obj is PasswordBox)
                        {
                            PasswordBox target = obj as PasswordBox;
                            if (args.NewValue != null && args.NewValue is bool)
                            {
                                bool newValue = (bool)args.NewValue;
                                // Removing first keeps exactly one subscription when the property
                                // is toggled off and on again.
                                target.PasswordChanged -= Target_PasswordChangedEventHandler;

                                if (newValue)
                                {

                                    // The tooltip sits to the right of the box and stays closed
                                    // until IsError changes to true.
                                    ToolTip toolTip = new ToolTip();
                                    toolTip.PlacementTarget = target;
                                    toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;

                                    TextBlock tbx = new TextBlock();
                                    // The description is copied once, here, so RegexMatchDesc must
                                    // already be set when RequireRegexMatch turns true; later
                                    // changes to RegexMatchDesc do not reach this text.
                                    tbx.Text = GetRegexMatchDesc(target);
                                    // FindResource throws if the application defines no resource
                                    // under this key; the as-cast yields null if the resource is
                                    // not a Brush.
                                    tbx.Foreground = Application.Current.FindResource("ValidationError_FontBrushKey") as Brush;

                                    // 设置控件属性
                                    SetErrorTextBlock(target, tbx);

                                    // 添加文本
                                    toolTip.Content = tbx;

                                    // 设置控件属性
                                    SetErrorToolTip(target, toolTip);
                                    // Subscribed only on true, so a box with the flag off gets no
                                    // regex checks.
                                    target.PasswordChanged += Target_PasswordChangedEventHandler;
                                }
                            }
                        }
                    }
                    ))
            );

        /// <summary>
        /// Unlike the other getters this one accepts null and returns false for it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [AttachedPropertyBrowsableForType(typeof(PasswordBox))]
        public static bool GetRequireRegexMatch(PasswordBox passwordBox)
        {
            if (passwordBox != null)
            {
                return (bool)passwordBox.GetValue(RequireRegexMatchProperty);
            }

            return false;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetRequireRegexMatch(PasswordBox passwordBox, bool value)
        {
            if (passwordBox != null)
            {
                passwordBox.SetValue(RequireRegexMatchProperty, value);
            }
        }

        /// <summary>
        /// Handler for every box with RequireRegexMatch on; it turns the current password into the
        /// pair IsError and ReadyToUpdate, and opening the tooltip follows from the IsError change
        /// callback.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void Target_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (sender != null && sender is PasswordBox)
            {
                PasswordBox pwdbox = sender as PasswordBox;
                // Read again so the handler leaves the flags alone on a box whose flag reads
                // false.
                if (PasswordBoxValidateService.GetRequireRegexMatch(pwdbox))
                {
                    // An empty box is handled separately so a cleared field shows no error.
                    if (!string.IsNullOrEmpty(pwdbox.Password))
                    {
                        // Regex.IsMatch finds a match anywhere in the password unless the pattern
                        // is anchored with ^ and $; for example the pattern \d{6} accepts
                        // "ab123456". A null pattern or one that does not parse throws from inside
                        // this event handler.
                        if (Regex.IsMatch(pwdbox.Password, PasswordBoxValidateService.GetRegex(pwdbox)))
                        {
                            // Match: error cleared and the box marked ready.
                            PasswordBoxValidateService.SetIsError(pwdbox, false);
                            PasswordBoxValidateService.SetReadyToUpdate(pwdbox, true);
                        }
                        else
                        {
                            // No match: error shown and the box marked not ready.
                            PasswordBoxValidateService.SetIsError(pwdbox, true);
                            PasswordBoxValidateService.SetReadyToUpdate(pwdbox, false);
                        }
                    }
                    else
                    {
                        // Empty password: no error shown, yet still not ready, so an empty field
                        // never counts as valid input.
                        PasswordBoxValidateService.SetIsError(pwdbox, false);
                        PasswordBoxValidateService.SetReadyToUpdate(pwdbox, false);
                    }
                }
            }
        }
        #endregion

        #region 正则匹配(String)

        /// <summary>
        /// Pattern text, default empty; its callback keeps nothing, and the handler reads the value
        /// afresh on each edit, so a new pattern applies from the next keystroke.
        /// </summary>
        public static readonly DependencyProperty RegexProperty = DependencyProperty.RegisterAttached(
             "Regex",
            typeof(string),
            typeof(PasswordBox),
            new FrameworkPropertyMetadata(string.Empty,
                new PropertyChangedCallback(
                    delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
                    {
                        if (obj is PasswordBox)
                        {
                            PasswordBox target = obj as PasswordBox;
                            if (args.NewValue != null && args.NewValue is string)
                            {
                                string newValue = args.NewValue as string;
                            }
                        }
                    }
                    ))
            );

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [AttachedPropertyBrowsableForType(typeof(PasswordBox))]
        public static string GetRegex(PasswordBox parent)
        {
            // The as-cast yields null for a non-string value; a null box throws because GetValue
            // is called on it directly.
            return parent.GetValue(RegexProperty) as string;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetRegex(PasswordBox parent, string value)
        {
            parent.SetValue(RegexProperty, value);
        }
        #endregion

        #region 正则描述(String)

        /// <summary>
        /// Text for the regex error tooltip, read only at the moment RequireRegexMatch changes to
        /// true.
        /// </summary>
        public static readonly DependencyProperty RegexMatchDescProperty = DependencyProperty.RegisterAttached(
            "RegexMatchDesc",
            typeof(string),
            typeof(PasswordBox),
            new FrameworkPropertyMetadata(string.Empty,
                new PropertyChangedCallback(
                    delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
                    {
                        if (obj is PasswordBox)
                        {
                            PasswordBox target = obj as PasswordBox;
                            if (args.NewValue != null && args.NewValue is string)
                            {
                                string newValue = args.NewValue as string;
                            }
                        }
                    }
                    ))
            );

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [AttachedPropertyBrowsableForType(typeof(PasswordBox))]
        public static string GetRegexMatchDesc(PasswordBox parent)
        {
            return parent.GetValue(RegexMatchDescProperty) as string;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetRegexMatchDesc(PasswordBox parent, string value)
        {
            parent.SetValue(RegexMatchDescProperty, value);
        }
        #endregion

        #region IsError（Bool）

        /// <summary>
        /// Attached bool, default false, whose callback drives the regex error tooltip: true opens
        /// it, false closes it. The callback runs only when the value actually changes.
        /// </summary>
        public static readonly DependencyProperty IsErrorProperty = DependencyProperty.RegisterAttached(
            "IsError",
            typeof(bool),
            typeof(PasswordBox),
            new FrameworkPropertyMetadata(false,
                new PropertyChangedCallback(
                    delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
                    {
                        if (obj is PasswordBox)
                        {
                            PasswordBox target = obj as PasswordBox;
                            if (args.NewValue != null && args.NewValue is bool)
                            {
                                bool newValue = (bool)args.NewValue;
                                // If no ErrorToolTip was stored, GetErrorToolTip returns null and
                                // the failing IsOpen access is caught, so IsError can still be set
                                // on a box that never enabled RequireRegexMatch.
                                try
                                {
                                    if (newValue)
                                    {
                                        GetErrorToolTip(target).IsOpen = true;
                                    }
                                    else
                                    {
                                        GetErrorToolTip(target).IsOpen = false;
                                    }
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                    }
                    ))
            );

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [AttachedPropertyBrowsableForType(typeof(PasswordBox))]
        public static bool GetIsError(PasswordBox parent)
        {
            // Unboxes the stored bool; throws on a null box.
            return (bool)parent.GetValue(IsErrorProperty);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetIsError(PasswordBox parent, bool value)
        {
            parent.SetValue(IsErrorProperty, value);
        }

        #endregion

        #region ReadyToUpdate（Bool）

        /// <summary>
        /// Attached bool, default false, with no effect of its own; callers read it to learn
        /// whether the box's current input passed the check that last wrote it. The regex handler
        /// sets it true only for a non-empty match, the confirmation handler only for non-empty
        /// equal passwords. On a box using both features, whichever handler ran last decides.
        /// </summary>
        public static readonly DependencyProperty ReadyToUpdateProperty = DependencyProperty.RegisterAttached(
            "ReadyToUpdate",
            typeof(bool),
            typeof(PasswordBox),
            new FrameworkPropertyMetadata(false,
                new PropertyChangedCallback(
                    delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
                    {
                        if (obj is PasswordBox)
                        {
                            PasswordBox target = obj as PasswordBox;
                            if (args.NewValue != null && args.NewValue is bool)
                            {
                                bool newValue = (bool)args.NewValue;
                            }
                        }
                    }
                    ))
            );

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [AttachedPropertyBrowsableForType(typeof(PasswordBox))]
        public static bool GetReadyToUpdate(PasswordBox parent)
        {
            return (bool)parent.GetValue(ReadyToUpdateProperty);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetReadyToUpdate(PasswordBox parent, bool value)
        {
            parent.SetValue(ReadyToUpdateProperty, value);
        }

        #endregion

        #region ErrorToolTip（ToolTip）

        /// <summary>
        /// Holds the tooltip built by the RequireRegexMatch callback; the IsError callback reads it
        /// to open and close it.
        /// </summary>
        public static readonly DependencyProperty ErrorToolTipProperty = DependencyProperty.RegisterAttached(
        "ErrorToolTip",
        typeof(ToolTip),
        typeof(PasswordBox),
        new FrameworkPropertyMetadata(null,
            new PropertyChangedCallback(
                delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
                {
                    if (obj is PasswordBox)
                    {
                        PasswordBox target = obj as PasswordBox;
                        if (args.NewValue != null && args.NewValue is ToolTip)
                        {
                            ToolTip toolTip = args.NewValue as ToolTip;
                        }
                    }
                }
                ))
        );

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ToolTip GetErrorToolTip(PasswordBox parent)
        {
            // The as-cast returns null when nothing was stored.
            return parent.GetValue(ErrorToolTipProperty) as ToolTip;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetErrorToolTip(PasswordBox parent, ToolTip value)
        {
            parent.SetValue(ErrorToolTipProperty, value);
        }

        #endregion

        #region ErrorTextBlock（TextBlock）

        /// <summary>
        /// Holds the same TextBlock that serves as Content of the regex error tooltip.
        /// </summary>
        public static readonly DependencyProperty ErrorTextBlockProperty = DependencyProperty.RegisterAttached(
            "ErrorTextBlock",
            typeof(TextBlock),
            typeof(PasswordBox),
            new FrameworkPropertyMetadata(null,
                new PropertyChangedCallback(
                    delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
                    {
                        if (obj is PasswordBox)
                        {
                            PasswordBox target = obj as PasswordBox;
                            if (args.NewValue != null && args.NewValue is TextBlock)
                            {
                                TextBlock errorTbx = args.NewValue as TextBlock;
                            }
                        }
                    }
                    ))
            );

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static TextBlock GetErrorTextBlock(PasswordBox parent)
        {
            return parent.GetValue(ErrorTextBlockProperty) as TextBlock;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetErrorTextBlock(PasswordBox parent, TextBlock value)
        {
            parent.SetValue(ErrorTextBlockProperty, value);
        }

        #endregion

        #region ConfirmTarget(String)

        /// <summary>
        /// Subscribed on the confirmation box, the one carrying ConfirmTarget.
        /// </summary>
        private static RoutedEventHandler ConfirmTarget_PasswordChangedEventHandler = new RoutedEventHandler(ConfirmTarget_PasswordChanged);
        /// <summary>
        /// Subscribed on the named box once an edit in the confirmation box has resolved it.
        /// </summary>
        private static RoutedEventHandler ConfirmSource_PasswordChangedEventHandler = new RoutedEventHandler(ConfirmSource_PasswordChanged);
        /// <summary>
        /// Maps each named box to its confirmation box; keys are held weakly, so an entry lives
        /// only as long as the named box does.
        /// </summary>
        private static System.Runtime.CompilerServices.ConditionalWeakTable<PasswordBox, PasswordBox> ConfirmSources = new System.Runtime.CompilerServices.ConditionalWeakTable<PasswordBox, PasswordBox>();
        /// <summary>
        /// Name of the PasswordBox holding the password to repeat, set on the confirmation box. A
        /// non-null value builds the mismatch tooltip and subscribes the confirmation handler; the
        /// name itself is resolved only later, on each edit of the confirmation box.
        /// </summary>
        public static readonly DependencyProperty ConfirmTargetProperty = DependencyProperty.RegisterAttached(
            "ConfirmTarget",
            typeof(string),
            typeof(PasswordBox),
            new FrameworkPropertyMetadata(null,
                new PropertyChangedCallback(
                    delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
                    {
                        if (obj is PasswordBox)
                        {
                            PasswordBox target = obj as PasswordBox;
                            if (args.NewValue != null && args.NewValue is string)
                            {
                                string newValue = args.NewValue as string;
                                // Removing before adding keeps a single subscription when
                                // ConfirmTarget is assigned more than once.
                                target.PasswordChanged -= ConfirmTarget_PasswordChangedEventHandler;

                                // 创建提示控
                                ToolTip toolTip = new ToolTip();
                                // 定位
                                toolTip.PlacementTarget = target;
                                toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;

                                // 错误信息
                                TextBlock tbx = new TextBlock();
                                // Fixed mismatch text; unlike the regex tooltip it does not come
                                // from an attached property.
                                tbx.Text = "两次密码输入的值不相同！";
                                tbx.Foreground = Application.Current.FindResource("ValidationError_FontBrushKey") as Brush;

                                // 添加文本
                                toolTip.Content = tbx;
                                // 设置控件属性
                                SetConfirmErrorToolTip(target, toolTip);
                                // From here on every edit in the confirmation box runs the
                                // comparison.
                                target.PasswordChanged += ConfirmTarget_PasswordChangedEventHandler;
                            }
                        }
                    }
                    ))
            );

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [AttachedPropertyBrowsableForType(typeof(PasswordBox))]
        public static string GetConfirmTarget(PasswordBox parent)
        {
            return parent.GetValue(ConfirmTargetProperty) as string;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetConfirmTarget(PasswordBox parent, string value)
        {
            parent.SetValue(ConfirmTargetProperty, value);
        }

        /// <summary>
        /// Runs on the named box; it finds the confirmation box in the weak table and reruns the
        /// comparison with that box as sender, so the flags land on the confirmation box. A box not
        /// yet in the table is ignored.
        /// </summary>
        private static void ConfirmSource_PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox confirmBox;
            if (sender is PasswordBox && ConfirmSources.TryGetValue(sender as PasswordBox, out confirmBox))
            {
                ConfirmTarget_PasswordChanged(confirmBox, e);
            }
        }

        /// <summary>
        /// This handler is attached to the box that has ConfirmTarget. Once the named box has been
        /// resolved, edits to it re-check the pair on the confirmation box as well.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ConfirmTarget_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (sender != null && sender is PasswordBox)
            {
                PasswordBox currTarget = sender as PasswordBox;

                // The name is looked up through the box's direct Parent, so it is found only in
                // that parent's name scope; with no FrameworkElement parent, or no PasswordBox
                // under that name, the flags stay as they were.
                if (currTarget.Parent != null && currTarget.Parent is FrameworkElement)
                {
                    object obj = (currTarget.Parent as FrameworkElement).FindName(PasswordBoxValidateService.GetConfirmTarget(currTarget));
                    if (obj != null && obj is PasswordBox)
                    {
                        PasswordBox confirmTarget = obj as PasswordBox;
                        // Wiring is repeated on every edit; removing first keeps the named box at
                        // one subscription.
                        confirmTarget.PasswordChanged -= ConfirmSource_PasswordChangedEventHandler;
                        confirmTarget.PasswordChanged += ConfirmSource_PasswordChangedEventHandler;
                        // ConditionalWeakTable.Add throws for an existing key, so the old entry is
                        // removed first; this also moves the link when another confirmation box
                        // now names the same box. Example: after typing in box B with
                        // ConfirmTarget "pwd", box pwd maps to B and edits in pwd re-check B.
                        ConfirmSources.Remove(confirmTarget);
                        ConfirmSources.Add(confirmTarget, currTarget);
                        // The result depends only on the confirmation box being non-empty and on
                        // the two passwords being equal.
                        if (!string.IsNullOrEmpty(currTarget.Password))
                        {
                            // In both branches string.Compare without options compares under the
                            // current culture, and a result of 0 counts as equal.
                            if (PasswordBoxValidateService.GetRequireRegexMatch(confirmTarget) && PasswordBoxValidateService.GetReadyToUpdate(confirmTarget))
                            {
                                if (string.Compare(currTarget.Password, confirmTarget.Password) == 0)
                                {
                                    // Equal passwords: IsConfirmed true closes the mismatch
                                    // tooltip and the box is marked ready.
                                    PasswordBoxValidateService.SetIsConfirmed(currTarget, true);
                                    PasswordBoxValidateService.SetReadyToUpdate(currTarget, true);
                                }
                                else
                                {
                                    // Different passwords, e.g. "abc" against "abd": IsConfirmed
                                    // false opens the tooltip and the box is marked not ready.
                                    PasswordBoxValidateService.SetIsConfirmed(currTarget, false);
                                    PasswordBoxValidateService.SetReadyToUpdate(currTarget, false);
                                }
                            }
                            else
                            {
                                if (string.Compare(currTarget.Password, confirmTarget.Password) == 0)
                                {
                                    PasswordBoxValidateService.SetIsConfirmed(currTarget, true);
                                    PasswordBoxValidateService.SetReadyToUpdate(currTarget, true);
                                }
                                else
                                {
                                    PasswordBoxValidateService.SetIsConfirmed(currTarget, false);
                                    PasswordBoxValidateService.SetReadyToUpdate(currTarget, false);
                                }
                            }
                        }
                        else
                        {
                            // Empty confirmation: counted as confirmed so no mismatch is shown,
                            // but not ready, so nothing can be submitted with an empty field.
                            PasswordBoxValidateService.SetIsConfirmed(currTarget, true);
                            PasswordBoxValidateService.SetReadyToUpdate(currTarget, false);
                        }
                    }
                }
            }
        }

        #endregion

        #region ConfirmErrorToolTip（ToolTip）

        /// <summary>
        /// Holds the mismatch tooltip built by the ConfirmTarget callback; the IsConfirmed callback
        /// reads it.
        /// </summary>
        public static readonly DependencyProperty ConfirmErrorToolTipProperty = DependencyProperty.RegisterAttached(
        "ConfirmErrorToolTip",
        typeof(ToolTip),
        typeof(PasswordBox),
        new FrameworkPropertyMetadata(null,
            new PropertyChangedCallback(
                delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
                {
                    if (obj is PasswordBox)
                    {
                        PasswordBox target = obj as PasswordBox;
                        if (args.NewValue != null && args.NewValue is ToolTip)
                        {
                            ToolTip toolTip = (ToolTip)args.NewValue;
                        }
                    }
                }
                ))
        );

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ToolTip GetConfirmErrorToolTip(PasswordBox parent)
        {
            // Direct cast: null stays null, while a stored value of another type throws
            // InvalidCastException.
            return (ToolTip)parent.GetValue(ConfirmErrorToolTipProperty);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetConfirmErrorToolTip(PasswordBox parent, ToolTip value)
        {
            parent.SetValue(ConfirmErrorToolTipProperty, value);
        }

        #endregion

        #region IsConfirmed（Bool）

        /// <summary>
        /// Attached bool, default false, the inverse of IsError: true closes the mismatch tooltip
        /// and false opens it. The callback runs only when the value actually changes.
        /// </summary>
        public static readonly DependencyProperty IsConfirmedProperty = DependencyProperty.RegisterAttached(
            "IsConfirmed",
            typeof(bool),
            typeof(PasswordBox),
            new FrameworkPropertyMetadata(false,
                new PropertyChangedCallback(
                    delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
                    {
                        if (obj is PasswordBox)
                        {
                            PasswordBox target = obj as PasswordBox;
                            if (args.NewValue != null && args.NewValue is bool)
                            {
                                bool newValue = (bool)args.NewValue;
                                // A box without a stored ConfirmErrorToolTip yields null here, and
                                // the exception from IsOpen is caught so setting the flag still
                                // succeeds.
                                try
                                {
                                    if (newValue)
                                    {
                                        // 关闭
                                        GetConfirmErrorToolTip(target).IsOpen = false;
                                    }
                                    else
                                    {
                                        // 开启
                                        GetConfirmErrorToolTip(target).IsOpen = true;
                                    }
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                    }
                    ))
            );

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [AttachedPropertyBrowsableForType(typeof(PasswordBox))]
        public static bool GetIsConfirmed(PasswordBox parent)
        {
            // Unboxes the stored bool; throws on a null box.
            return (bool)parent.GetValue(IsConfirmedProperty);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetIsConfirmed(PasswordBox parent, bool value)
        {
            parent.SetValue(IsConfirmedProperty, value);
        }

        #endregion
    }
}
