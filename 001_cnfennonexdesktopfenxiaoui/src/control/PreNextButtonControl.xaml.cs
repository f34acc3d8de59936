/*
 * Paging bar with a first/search button plus previous and next buttons whose visibility follows
 * the CurrentPage, PageSize and TotalSize dependency properties. Only the TotalSize and
 * CurrentPage change callbacks recompute which buttons show. Each click handler first changes
 * CurrentPage or TotalSize, letting those callbacks refresh the buttons, and only then raises
 * Click. Click carries an empty RoutedEventArgs, so handlers read the already-updated CurrentPage
 * and PageSize from the control itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// PreNextButtonControl.xaml 的交互逻辑
    /// </summary>
    public partial class PreNextButtonControl : UserControl
    {
        /// <summary>
        /// Rows per page, default 1. A value of zero or less is replaced by 1 from inside its own
        /// callback, which re-enters the callback once with 1. Changing it does not recompute
        /// button visibility.
        /// </summary>
        public static DependencyProperty PageSizeProperty =
    DependencyProperty.Register("PageSize", typeof(int), typeof(PreNextButtonControl),
    new PropertyMetadata(1, (obj, args) =>
    {
        
        if (obj is PreNextButtonControl)
        {
            var usercontrol = obj as PreNextButtonControl;

            if (args.NewValue != null && args.NewValue is int)
            {
                int v = (int)args.NewValue;
                if (v <= 0) usercontrol.PageSize = 1;
            }

        }
    })
);

        public int PageSize
        {
            get { return (int)GetValue(PageSizeProperty); }
            set { SetValue(PageSizeProperty, value); }
        }

        /// <summary>
        /// Total number of items, default -1. Any value of zero or less means there is no result
        /// set: the page goes back to 1 and both previous and next are hidden.
        /// </summary>
        public static DependencyProperty TotalSizeProperty =
    DependencyProperty.Register("TotalSize", typeof(int), typeof(PreNextButtonControl),
    new PropertyMetadata((int)-1, (obj, args) =>
    {


        if (obj is PreNextButtonControl)
        {
            var usercontrol = obj as PreNextButtonControl;
           
            if (args.NewValue != null && args.NewValue is int)
            {
                int v = (int)args.NewValue;
                if (v <= 0)
                {
                    // Setting CurrentPage runs its callback first; the explicit hide that follows
                    // then overrides whatever that callback chose.
                    usercontrol.CurrentPage = 1;
                    usercontrol.visualStateButtonPreSearch.Visibility =
                        usercontrol.visualStateButtonNextSearch.Visibility = Visibility.Hidden;
                }
                else
                {
                    // Example: PageSize 20, TotalSize 45, page 2 gives 40 < 45, so next shows; on
                    // page 3, 60 >= 45 hides it.
                    if (usercontrol.CurrentPage * usercontrol.PageSize >= usercontrol.TotalSize)
                    {
                        usercontrol.visualStateButtonNextSearch.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        usercontrol.visualStateButtonNextSearch.Visibility = Visibility.Visible;
                    }
                    // TotalSize is positive in this branch, so the product is positive exactly
                    // when CurrentPage is above 1.
                    if ((usercontrol.CurrentPage
                        - 1) * usercontrol.TotalSize > 0)
                    {
                        usercontrol.visualStateButtonPreSearch.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        usercontrol.visualStateButtonPreSearch.Visibility = Visibility.Hidden;

                    }
                }

            }
        }
    })
);

        public int TotalSize
        {
            get { return (int)GetValue(TotalSizeProperty); }
            set
            {         
                    SetValue(TotalSizeProperty, value);             
            }
        }


        public static DependencyProperty CurrentPageProperty =
DependencyProperty.Register("CurrentPage", typeof(int), typeof(PreNextButtonControl),
new PropertyMetadata(1, (obj, args) =>
{



    if (obj is PreNextButtonControl)
    {
        var usercontrol = obj as PreNextButtonControl;

        if (args.NewValue != null && args.NewValue is int)
        {
            int v = (int)args.NewValue;
            // Next hides once the items up to this page reach the total; with the default
            // TotalSize of -1, any page of 0 or more hides it.
            if (v * usercontrol.PageSize >= usercontrol.TotalSize)
            {
                usercontrol.visualStateButtonNextSearch.Visibility = Visibility.Hidden;
            }
            else
            {
                usercontrol.visualStateButtonNextSearch.Visibility = Visibility.Visible;
            }
            // For a positive TotalSize this shows previous exactly when the page is above 1, e.g.
            // page 2 with total 45 gives 45 > 0.
            if ((v
                - 1) * usercontrol.TotalSize > 0)
            {
                usercontrol.visualStateButtonPreSearch.Visibility = Visibility.Visible;
            }
            else
            {
                usercontrol.visualStateButtonPreSearch.Visibility = Visibility.Hidden;

            }
        }
    }
})
);

        public int CurrentPage
        {
            get { return (int)GetValue(CurrentPageProperty); }
            set { SetValue(CurrentPageProperty, value); }
        }

        /// <summary>
        /// Text of the first/search button. A null value is ignored, so the button keeps its
        /// earlier content.
        /// </summary>
        public static DependencyProperty ButtonContentProperty =
            DependencyProperty.Register("ButtonContent", typeof(string), typeof(PreNextButtonControl),
            new PropertyMetadata(null,
                (obj, args) =>
                {
                    if (obj is PreNextButtonControl)
                    {
                        var usercontrol = obj as PreNextButtonControl;

                        if (args.NewValue != null && args.NewValue is string)
                        {
                            string val = args.NewValue as string;

                            usercontrol.visualStateButtonFirstSearch.Content = val;
                        }
                    }
                }
                ));

        public string ButtonContent
        {
            get { return GetValue(ButtonContentProperty) as string; }
            set { SetValue(ButtonContentProperty, value); }
        }

        public PreNextButtonControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 第一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonFirstSearch_Click(object sender, RoutedEventArgs e)
        {
            // When the total was not already -1, its callback resets CurrentPage to 1 and hides
            // previous and next before listeners are told to search.
            TotalSize = -1;
            OnClick();
        }

        /// <summary>
        /// click事件
        /// </summary>
        public event EventHandler<RoutedEventArgs> Click;

        /// <summary>
        /// 事件触发
        /// </summary>
        protected virtual void OnClick()
        {
            if (Click != null)
            {
                Click(this, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// 上一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonPreSearch_Click(object sender, RoutedEventArgs e)
        {
            // There is no lower bound here; previous is hidden on page 1, so it can't be clicked
            // there.
            this.CurrentPage -= 1;
            OnClick();
        }

        /// <summary>
        /// 下一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonNextSearch_Click(object sender, RoutedEventArgs e)
        {
            this.CurrentPage += 1;
            OnClick();
        }
    }
}
