/*
 * A WPF user control that shows one broadcast notice. Dependency properties carry the notice text,
 * a link address and a highlight setting. Their change callbacks push each new value straight into
 * the XAML elements textBlockContent and visualStateButtonOpenUrl. The link button's enabled state
 * follows non-empty strings. A click opens the address only if it parses as an absolute http or
 * https URI. Highlighting paints the text with HLightForeground, and the flag and the brush may be
 * set in either order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Diagnostics;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// BroadcastItemControl.xaml 的交互逻辑
    /// </summary>
    public partial class BroadcastItemControl : UserControl
    {
        /// <summary>
        /// Setting the content writes it into textBlockContent and enables the link button when the
        /// text is non-empty. A null value is ignored, so the previous text stays on screen.
        /// </summary>
        public static DependencyProperty NoticeContentProperty =
            DependencyProperty.Register("NoticeContent", typeof(string), typeof(BroadcastItemControl), new PropertyMetadata(null,
                new PropertyChangedCallback(delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
                {
                    if (obj is BroadcastItemControl)
                    {
                        var target = obj as BroadcastItemControl;
                        if (args.NewValue != null && args.NewValue is string)
                        {
                            var tempArg = (string)args.NewValue;
                            target.textBlockContent.Text = tempArg;
                            // NoticeUrl's callback writes the same IsEnabled flag, so the button
                            // reflects whichever of the two properties changed last. For example,
                            // content "Sale" followed by an empty URL leaves the button disabled.
                            target.visualStateButtonOpenUrl.IsEnabled = !String.IsNullOrEmpty(tempArg);
                        }
                    }
                }))
            );

        public static DependencyProperty IsHiLightProperty =
          DependencyProperty.Register("IsHiLight", typeof(bool), typeof(BroadcastItemControl), new PropertyMetadata(false,
              new PropertyChangedCallback(delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
              {
                  if (obj is BroadcastItemControl)
                  {
                      var target = obj as BroadcastItemControl;
                      if (args.NewValue != null && args.NewValue is bool)
                      {
                          var tempArg = (bool)args.NewValue;
                          // Only a change to true is handled here, and it copies the current
                          // HLightForeground. If the brush arrives after the flag,
                          // HLightForegroundProperty's callback applies it then.
                          if (tempArg)
                          {
                              target.textBlockContent.Foreground = target.HLightForeground;
                          }
                      }
                  }
              }))
          );

        public static DependencyProperty HasUrlProperty =
         DependencyProperty.Register("HasUrl", typeof(bool), typeof(BroadcastItemControl), new PropertyMetadata(false,
             new PropertyChangedCallback(delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
             {
                 if (obj is BroadcastItemControl)
                 {
                     var target = obj as BroadcastItemControl;
                     if (args.NewValue != null && args.NewValue is bool)
                     {
                         var tempArg = (bool)args.NewValue;
                     }
                 }
             }))
         );

        /// <summary>
        /// A non-empty address enables the link button and an empty one disables it. Null is
        /// ignored and leaves the button as it was. The address is not validated here; that check
        /// happens on click.
        /// </summary>
        public static DependencyProperty NoticeUrlProperty =
            DependencyProperty.Register("NoticeUrl", typeof(string), typeof(BroadcastItemControl), new PropertyMetadata(null,
                new PropertyChangedCallback(delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
                {
                    if (obj is BroadcastItemControl)
                    {
                        var target = obj as BroadcastItemControl;
                        if (args.NewValue != null && args.NewValue is string)
                        {
                            var tempArg = args.NewValue as string;
                            target.visualStateButtonOpenUrl.IsEnabled = !string.IsNullOrEmpty(tempArg);
                        }
                    }
                }))
            );

        /// <summary>
        /// Covers the opposite order from IsHiLight: a brush that arrives while the control is
        /// already highlighted is applied at once. Either assignment order therefore ends with the
        /// highlighted text coloured.
        /// </summary>
        public static DependencyProperty HLightForegroundProperty =
           DependencyProperty.Register("HLightForeground", typeof(Brush), typeof(BroadcastItemControl), new PropertyMetadata(null,
               new PropertyChangedCallback(delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
               {
                   if (obj is BroadcastItemControl)
                   {
                       var target = obj as BroadcastItemControl;
                       if (args.NewValue != null && args.NewValue is Brush)
                       {
                           var tempArg = args.NewValue as Brush;
                           if (target.IsHiLight)
                           {
                               target.textBlockContent.Foreground = target.HLightForeground;
                           }
                       }
                   }
               }))
           );

        /// <summary>
        /// These CLR wrappers only forward to GetValue and SetValue. All reaction to changes lives
        /// in the registered callbacks, so XAML bindings that bypass the setters still update the
        /// visuals.
        /// </summary>
        public string NoticeContent
        {
            get { return GetValue(NoticeContentProperty) as string; }
            set { SetValue(NoticeContentProperty, value); }
        }

        public bool IsHiLight
        {
            get { return (bool)GetValue(IsHiLightProperty); }
            set { SetValue(IsHiLightProperty, value); }
        }

        public bool HasUrl
        {
            get { return (bool)GetValue(HasUrlProperty); }
            set { SetValue(HasUrlProperty, value); }
        }

        public string NoticeUrl
        {
            get { return GetValue(NoticeUrlProperty) as string; }
            set { SetValue(NoticeUrlProperty, value); }
        }

        public Brush HLightForeground
        {
            get { return GetValue(HLightForegroundProperty) as Brush; }
            set { SetValue(HLightForegroundProperty, value); }
        }

        public BroadcastItemControl()
        {
            InitializeComponent();
        }

        private void visualStateButtonOpenUrl_Click(object sender, RoutedEventArgs e)
        {
            Uri uri;
            if (!String.IsNullOrEmpty(this.NoticeUrl)
                && Uri.TryCreate(this.NoticeUrl, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(uri.AbsoluteUri);
            }
        }
    }
}
