/*
 * A WPF paging bar that keeps a page size, a total record count and a current page as dependency
 * properties, and keeps its navigation buttons and summary label in step with them. Each
 * property's change callback is registered in the static constructor. It decides which of the
 * first, previous, next, last and go-to controls are enabled, then calls RefreshInfo, which
 * recomputes the page count and rewrites the label. The next-button checks read the page size from
 * the setpagesize combo box's selected item. That combo therefore needs a selection whose content
 * converts to an integer before TotalSize or CurrentPage change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// 分页控件
    /// </summary>
    public partial class PagerControl : UserControl
    {
        /// <summary>
        /// 每页展示的条数
        /// </summary>
        public static DependencyProperty PageSizeProperty;
        /// <summary>
        /// 总数
        /// </summary>
        public static DependencyProperty TotalSizeProperty;
        /// <summary>
        /// 当前如第几页
        /// </summary>
        public static DependencyProperty CurrentPageProperty;
        /// <summary>
        /// 总页数
        /// </summary>
        private int totalPage = 0;
        /// <summary>
        /// 总页数 
        /// </summary>
        public int TotalPage
        {
            get
            {
                // Plain field storage with no change notification. RefreshInfo overwrites it on
                // each refresh, so a value set from outside lasts only until the next property
                // change.
                return totalPage;
            }
            set
            {
                totalPage = value;
            }
        }
        /// <summary>
        /// 每页的大小
        /// </summary>
        public int PageSize
        {
            get
            {
                return (int)GetValue(PageSizeProperty);
            }
            set
            {
                this.SetValue(PageSizeProperty, value);
            }
        }
        /// <summary>
        /// 总数
        /// </summary>
        public int TotalSize
        {
            get
            {
                return (int)GetValue(TotalSizeProperty);
            }
            set
            {
                this.SetValue(TotalSizeProperty, value);
            }
        }
        /// <summary>
        /// 当前是第几页
        /// </summary>
        public int CurrentPage
        {
            get
            {
                return (int)GetValue(CurrentPageProperty);
            }

            set
            {

                this.SetValue(CurrentPageProperty, value);
            }
        }
        /// <summary>
        /// Registers the three dependency properties one after another, reusing the same locals for
        /// each registration's name, type, owner, default and callback.
        /// </summary>
        static PagerControl()
        {
            string propertyName = "PageSize";
            Type propertyType = typeof(int);
            Type ownerClass = typeof(PagerControl);
            object defaultValue = 20;
            // A zero or negative page size is replaced with 1. That assignment re-enters this
            // callback with 1, which refreshes the label, and the outer call then refreshes it a
            // second time.
            PropertyChangedCallback propertyChangedCallback = delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
            {
                if (obj != null && obj is PagerControl)
                {
                    PagerControl control = obj as PagerControl;
                    if (args.NewValue != null && args.NewValue is int)
                    {
                        Int32 newValue = (int)args.NewValue;
                        if (newValue <= 0)
                        {
                            control.PageSize = 1;


                        }
                        control.RefreshInfo();
                    }
                }
            };
            PageSizeProperty = DependencyProperty.Register(propertyName, propertyType, ownerClass,
           new PropertyMetadata(defaultValue, propertyChangedCallback));
            propertyName = "TotalSize";
            propertyType = typeof(int);
            ownerClass = typeof(PagerControl);
            // A default total of -1 falls into the callback's zero-or-less branch, the same as
            // having no records.
            defaultValue = -1;
            propertyChangedCallback = delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
            {
                if (obj != null && obj is PagerControl)
                {
                    PagerControl control = obj as PagerControl;
                    if (args.NewValue != null && args.NewValue is int)
                    {
                        Int32 newValue = (int)args.NewValue;
                        // With no records, the page resets to 1 and every navigation control,
                        // including the page-number box, is disabled. Setting CurrentPage may run
                        // its own callback, which also leaves next and previous disabled.
                        if (newValue <= 0)
                        {
                            control.CurrentPage = 1;
                            //前一页
                            control.visualStateButtonPre.IsEnabled = false;
                            //下一页
                            control.visualStateButtonNext.IsEnabled = false;
                            //首页
                            control.visualStateButtonFirst.IsEnabled = false;
                            //尾页 
                            control.visualStateButtonLast.IsEnabled = false;
                            //跳转
                            control.visualStateButtonGoTo.IsEnabled = false;
                            control.visualStateTextBoxPageNum.IsEnabled = false;

                        }
                        else
                        {
                            //首页 
                            control.visualStateButtonFirst.IsEnabled = true;
                            //尾页 
                            control.visualStateButtonLast.IsEnabled = true;
                            //跳转
                            control.visualStateButtonGoTo.IsEnabled = true;
                            control.visualStateTextBoxPageNum.IsEnabled = true;
                            //如果当前是最后一页，则禁用前往下一页按钮
                            if ((control.CurrentPage) * Convert.ToInt32(((control.setpagesize.SelectedItem as ComboBoxItem)).Content) >= control.TotalSize)
                            {
                                //下一页
                                control.visualStateButtonNext.IsEnabled = false;
                            }
                            else
                            {
                                //下一页
                                control.visualStateButtonNext.IsEnabled = true;
                            }
                            //如果当前是第一页，则禁用前往前一页按钮
                            if ((control.CurrentPage - 1) * control.TotalSize <= 0)
                            {
                                //前一页
                                control.visualStateButtonPre.IsEnabled = false;
                            }
                            else
                            {
                                //前一页
                                control.visualStateButtonPre.IsEnabled = true;
                            }
                        }
                       
                        control.RefreshInfo();
                    }
                }
            };
            TotalSizeProperty = DependencyProperty.Register(propertyName, propertyType, ownerClass,
          new PropertyMetadata(defaultValue, propertyChangedCallback));
            propertyName = "CurrentPage";
            propertyType = typeof(int);
            ownerClass = typeof(PagerControl);
            defaultValue = 1;
            // Runs on every page change but updates only next and previous. First, last, go-to and
            // the text box keep whatever state the TotalSize callback left them in.
            propertyChangedCallback = delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
            {
                if (obj != null && obj is PagerControl)
                {
                    PagerControl control = obj as PagerControl;
                    if (args.NewValue != null && args.NewValue is int)
                    {
                        int currentPage = (int)args.NewValue;
                        if (((currentPage) * Convert.ToInt32(((control.setpagesize.SelectedItem as ComboBoxItem)).Content) >= control.TotalSize))
                        {
                            //下一页
                            control.visualStateButtonNext.IsEnabled = false;
                        }
                        else
                        {
                            //下一页
                            control.visualStateButtonNext.IsEnabled = true;
                        }
                        //如果当前是第一页，则禁用前往前一页按钮
                        if ((currentPage - 1) * control.TotalSize <= 0)
                        {
                            //前一页
                            control.visualStateButtonPre.IsEnabled = false;
                        }
                        else
                        {
                            //前一页
                            control.visualStateButtonPre.IsEnabled = true;
                        }
                        control.RefreshInfo();
                    }
                }
            };
            CurrentPageProperty = DependencyProperty.Register(propertyName, propertyType, ownerClass,
            new PropertyMetadata(defaultValue, propertyChangedCallback));
        }
        /// <summary>
        /// 初始化分页控件
        /// </summary>
        public PagerControl()
        {
            // Builds the named XAML elements (buttons, text box, combo box, label) that the
            // property callbacks and RefreshInfo touch.
            InitializeComponent();
        }

        /// <summary>
        /// 当输入的数字发生改变的时候
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateTextBoxPageNum_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Accepts only positive integers without a leading zero, such as 7 or 120; "0", "07",
            // "" and "-3" leave go-to disabled. The number is not compared with the page count
            // here.
            bool isNumStr = Regex.IsMatch(this.visualStateTextBoxPageNum.Text, @"^[1-9]\d*$");
            if (isNumStr)
                this.visualStateButtonGoTo.IsEnabled = true;
            else
                this.visualStateButtonGoTo.IsEnabled = false;
        }

        /// <summary>
        /// 刷新提示信息 
        /// </summary>
        private void RefreshInfo()
        {
            // Ceiling division of the total by the page size. For 45 records at 20 per page, 45 %
            // 20 = 5, so 45 / 20 + 1 = 3 pages; 40 records gives exactly 2. With the default total
            // of -1, -1 % 20 is -1, so the result is 0 + 1 = 1.
            this.TotalPage = (this.TotalSize % this.PageSize == 0 ? this.TotalSize / this.PageSize : this.TotalSize / this.PageSize + 1);
            // Clamps a negative page count to zero only in this local copy used by the label;
            // TotalPage keeps the unclamped value.
            int totalPage = this.TotalPage < 0 ? 0 : this.TotalPage;
            // When there are no pages, the label shows page 0 instead of the stored CurrentPage.
            int currentPage = totalPage == 0 ? 0 : this.CurrentPage; 
            //根据当前按钮更新当前分页情况
            this.lblinfo.Content = string.Format("共{0}条  第{1}页/共{2}页", this.TotalSize, currentPage, totalPage);
            
        }
    }
}
