/*
 * Shows a WinForms WebBrowser inside a separate borderless Form with no taskbar entry, and keeps
 * that form aligned over the area this WPF Border occupies in its window. The constructor builds
 * the form and browser and hooks the browser's events. Loaded then attaches to the owning Window,
 * copies its opacity, topmost and visibility, watches them for changes, and shows the form as an
 * owned window once the owner has a window handle. Moves, resizes and visibility changes all go
 * through Reposition and ResetLocation, which map WPF units to screen pixels. The dependency
 * properties push settings into the inner browser, and the browser's events are forwarded as the
 * Browser* events.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Interop;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// WPF包装System.Windows.Forms.WebBrowser控件。
    /// </summary>
    public class WebBrowser : Border
    {
        #region POINT
        /// <summary>
        /// 点结构。
        /// </summary>
        public struct POINT
        {
            /// <summary>
            /// Two ints, X then Y, in the order the Win32 POINT has. Struct layout is sequential by
            /// default, so this can be passed by ref to ClientToScreen.
            /// </summary>
            public int X;
            public int Y;
            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }
            /// <summary>
            /// Convert.ToInt32 rounds to nearest, with ties to even, instead of truncating: 10.6
            /// becomes 11, 10.5 becomes 10 and 11.5 becomes 12. ResetLocation uses this for both
            /// the screen position and the size.
            /// </summary>
            public POINT(Point pt)
            {
                this.X = Convert.ToInt32(pt.X);
                this.Y = Convert.ToInt32(pt.Y);
            }
        }
        #endregion
        #region API
        /// <summary>
        /// Maps a point from the owner window's client area to screen coordinates in place.
        /// ResetLocation needs it because the hosting form is a top-level window, so MoveWindow
        /// positions it in screen coordinates.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal extern static bool ClientToScreen(IntPtr hWnd, ref POINT lpPoint);
        /// <summary>
        /// Sets the hosting form's position and size in device pixels in one call and asks for a
        /// repaint.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal extern static bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);
        #endregion
        #region 字段
        /// <summary>
        /// Each handler delegate is created once in the constructor and kept here, so Loaded can
        /// detach exactly what it attached when the control is loaded again.
        /// </summary>
        private HtmlElementEventHandler _BrowserContentMenuEventHandler;
        private EventHandler _LocationChangedEventHandler;
        private EventHandler _SourceInitializedEventHandler;
        private SizeChangedEventHandler _SizeChangedEventHandler;
        /// <summary>
        /// Property descriptors give change notification through AddValueChanged for properties on
        /// objects this control does not own: the owner window's Opacity, Topmost and Visibility,
        /// and this control's own Visibility.
        /// </summary>
        private System.ComponentModel.DependencyPropertyDescriptor _OpacityPropertyDescriptor;
        private EventHandler _OpacityPropertyEventHandler;
        private System.ComponentModel.DependencyPropertyDescriptor _TopMostPropertyDescriptor;
        private EventHandler _TopMostPropertyEventHandler;
        private System.ComponentModel.DependencyPropertyDescriptor _VisibilityPropertyDescriptor;
        private EventHandler _VisibilityPropertyEventHandler;
        /// <summary>
        /// Only assigned in design mode, where it is the Border's child instead of the browser.
        /// </summary>
        private System.Windows.Controls.Label _DesignModeLabel;
        /// <summary>
        /// The window the control was last loaded into. It stays null until the first Loaded and is
        /// replaced on each later Loaded that finds a window.
        /// </summary>
        private Window _OwnerWindow;
        /// <summary>
        /// The top-level form that actually displays the browser. InitialShow shows it as owned by
        /// _OwnerWindow, and Unloaded only hides it, so it is reused if the control loads again.
        /// </summary>
        private Form _VisualOwnerForm;
        private System.Windows.Forms.WebBrowser _InnerWebBrowser;
        /// <summary>
        /// Order number taken from the current URL in Navigating and appended to the delayed
        /// redirect target. It keeps its last value across navigations until that branch runs
        /// again.
        /// </summary>
        private string orderid = "";
        /// <summary>
        /// Set once the delayed redirect has been scheduled and never reset in this class, so each
        /// control instance schedules at most one redirect.
        /// </summary>
        private bool sign = false;
        #endregion
        #region 构造
        /// <summary>
        /// 内部的WinForms浏览器控件。
        /// </summary>
        public System.Windows.Forms.WebBrowser InnerWebBrowser
        {
            get { return _InnerWebBrowser; }
        }

        /// <summary>
        /// 构造函数。设计模式下只显示一个标签，运行时创建承载浏览器的无边框窗体。
        /// </summary>
        public WebBrowser()
        {
            // In the designer no form or browser is created, so _InnerWebBrowser stays null. That
            // is why every property callback checks design mode before it touches the browser.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                _DesignModeLabel = new System.Windows.Controls.Label();
                _DesignModeLabel.Content = "";
                this.Child = _DesignModeLabel;
            }
            else
            {
                // The runtime path creates the form and browser at once, but the form stays hidden
                // until InitialShow gives it an owner.
                this.Loaded += new RoutedEventHandler(WebBrowser_Loaded);
                this.Unloaded += new RoutedEventHandler(WebBrowser_Unloaded);
                _BrowserContentMenuEventHandler = new HtmlElementEventHandler(Document_ContextMenuShowing);
                _LocationChangedEventHandler = new EventHandler(LocationChanged);
                // Owner-window moves and control resizes share one method, because both only need
                // Reposition.
                _SizeChangedEventHandler = new SizeChangedEventHandler(LocationChanged);
                _SourceInitializedEventHandler = new EventHandler(OwnerWindow_SourceInitialized);
                _OpacityPropertyDescriptor = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(UIElement.OpacityProperty, typeof(UIElement));
                _OpacityPropertyEventHandler = new EventHandler(OpacityPropertyEventHandler);
                _TopMostPropertyDescriptor = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(Window.TopmostProperty, typeof(Window));
                _TopMostPropertyEventHandler = new EventHandler(TopMostPropertyEventHandler);
                _VisibilityPropertyDescriptor = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(UIElement.VisibilityProperty, typeof(UIElement));
                _VisibilityPropertyEventHandler = new EventHandler(VisibilityPropertyEventHandler);
                _VisualOwnerForm = new Form();
                // With no border and no taskbar button the form reads as part of the WPF window.
                // Dock.Fill below makes the browser fill the form's client area, so the size given
                // to MoveWindow is the browser's size.
                _VisualOwnerForm.ShowInTaskbar = false;
                _VisualOwnerForm.FormBorderStyle = FormBorderStyle.None;
                _InnerWebBrowser = new System.Windows.Forms.WebBrowser();
                _InnerWebBrowser.Dock = DockStyle.Fill;
                _VisualOwnerForm.Controls.Add(_InnerWebBrowser);
                // Browser events are wired before any navigation can start, because the URL
                // callback may call Navigate as soon as the property is set.
                _InnerWebBrowser.NewWindow += new System.ComponentModel.CancelEventHandler(InnerWebBrowser_NewWindow);
                _InnerWebBrowser.Navigating += new WebBrowserNavigatingEventHandler(InnerWebBrowser_Navigating);
                _InnerWebBrowser.Navigated += new WebBrowserNavigatedEventHandler(InnerWebBrowser_Navigated);
                _InnerWebBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(InnerWebBrowser_DocumentCompleted);
            }
        }
        #endregion
        #region 属性
        /// <summary>
        /// 地址属性。
        /// </summary>
        public static DependencyProperty URLProperty = DependencyProperty.Register(
            "URL",                                                                          //属性的名字
            typeof(Uri),                                                                    //属性的数据类型，属性绑定的数据类型
            typeof(WebBrowser),                                                             //属性绑定的类型
            new PropertyMetadata(
                new PropertyChangedCallback((obj, args) =>
                {
                    // A dependency property change callback only runs when the value actually
                    // changes. Setting the same Uri again does not navigate again, and a null
                    // value is ignored, which leaves the current page in place.
                    if (obj is WebBrowser)
                    {
                        WebBrowser browser = obj as WebBrowser;
                        if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(browser) == false)
                        {
                            if (args.NewValue != null && args.NewValue is Uri)
                            {
                                if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(browser) == false)
                                {
                                    // AbsoluteUri is read, so the Uri has to be absolute. For a
                                    // relative Uri that property throws.
                                    browser._InnerWebBrowser.Navigate((args.NewValue as Uri).AbsoluteUri);
                                }
                            }
                        }
                    }
                }))); //元数据（可以对属性做一些外部操作配置）

        /// <summary>
        /// 正文属性。
        /// </summary>
        public static DependencyProperty DocumentProperty = DependencyProperty.Register(
            "Document",                                                                     //属性的名字
            typeof(string),                                                                 //属性的数据类型，属性绑定的数据类型
            typeof(WebBrowser),                                                             //属性绑定的类型
            new PropertyMetadata(
                new PropertyChangedCallback((obj, args) =>
                {
                    if (obj is WebBrowser)
                    {
                        WebBrowser browser = obj as WebBrowser;
                        // A null value is ignored. Assigning DocumentText loads the string as the
                        // page, and any exception is swallowed, which leaves the previous page
                        // showing.
                        if (args.NewValue != null && args.NewValue is string)
                        {
                            string htmlContent = args.NewValue as string;
                            try
                            {
                                if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(browser) == false)
                                {
                                    browser._InnerWebBrowser.DocumentText = htmlContent;
                                }
                            }
                            catch (Exception e) { }
                        }
                    }
                }))); //元数据（可以对属性做一些外部操作配置）

        /// <summary>
        /// 允许导航属性。true为允许用户导航，为false则禁止用户导航。
        /// </summary>
        public static DependencyProperty AllowNavigationProperty = DependencyProperty.Register(
            "AllowNavigation",                                                              //属性的名字
            typeof(bool),                                                                   //属性的数据类型，属性绑定的数据类型
            typeof(WebBrowser),                                                             //属性绑定的类型
            new PropertyMetadata(
                true, //初始属性值
                new PropertyChangedCallback((obj, args) =>
                {
                    // The default of true is never pushed into the inner browser, because no
                    // change callback runs for a default value. The WinForms control's own default
                    // for AllowNavigation is also true, so both sides start the same. The next two
                    // properties work the same way.
                    if (obj is WebBrowser)
                    {
                        WebBrowser browser = obj as WebBrowser;
                        if (args.NewValue != null && args.NewValue is bool)
                        {
                            bool newValue = (bool)args.NewValue;
                            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(browser) == false)
                            {
                                browser._InnerWebBrowser.AllowNavigation = newValue;
                            }
                        }
                    }
                }))); //元数据（可以对属性做一些外部操作配置）

        /// <summary>
        /// 允许用户拖拉属性。
        /// </summary>
        public static DependencyProperty AllowWebBrowserDropProperty = DependencyProperty.Register(
            "AllowWebBrowserDrop",                                                          //属性的名字
            typeof(bool),                                                                   //属性的数据类型，属性绑定的数据类型
            typeof(WebBrowser),                                                             //属性绑定的类型
            new PropertyMetadata(
                true, //初始属性值
                new PropertyChangedCallback((obj, args) =>
                {
                    if (obj is WebBrowser)
                    {
                        WebBrowser browser = obj as WebBrowser;
                        if (args.NewValue != null && args.NewValue is bool)
                        {
                            bool newValue = (bool)args.NewValue;
                            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(browser) == false)
                            {
                                // Controls whether files dropped on the browser are opened in it.
                                browser._InnerWebBrowser.AllowWebBrowserDrop = newValue;
                            }
                        }
                    }
                }))); //元数据（可以对属性做一些外部操作配置）

        /// <summary>
        /// 是否显示滚动条属性。
        /// </summary>
        public static DependencyProperty IsScrollBarEnableProperty = DependencyProperty.Register(
            "IsScrollBarEnable",                                                            //属性的名字
            typeof(bool),                                                                   //属性的数据类型，属性绑定的数据类型
            typeof(WebBrowser),                                                             //属性绑定的类型
            new PropertyMetadata(
                true, //初始属性值
                new PropertyChangedCallback((obj, args) =>
                {
                    if (obj is WebBrowser)
                    {
                        WebBrowser browser = obj as WebBrowser;
                        if (args.NewValue != null && args.NewValue is bool)
                        {
                            bool newValue = (bool)args.NewValue;
                            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(browser) == false)
                            {
                                // Maps to the WinForms ScrollBarsEnabled property.
                                browser._InnerWebBrowser.ScrollBarsEnabled = newValue;
                            }
                        }
                    }
                }))); //元数据（可以对属性做一些外部操作配置）
        /// <summary>
        /// 地址。
        /// </summary>
        public Uri URL
        {
            // Returns the last value set, not the page on screen. Links the user follows inside
            // the browser never write back here.
            get { return (Uri)this.GetValue(WebBrowser.URLProperty); }
            set { this.SetValue(WebBrowser.URLProperty, value); }
        }

        /// <summary>
        /// 正文。
        /// </summary>
        public string Document
        {
            // Likewise returns the last HTML string set, not the current page content.
            get { return this.GetValue(WebBrowser.DocumentProperty) as string; }
            set { this.SetValue(WebBrowser.DocumentProperty, value); }
        }

        /// <summary>
        /// 允许导航。true为允许用户导航，为false则禁止用户导航。
        /// </summary>
        public bool AllowNavigation
        {
            get { return (bool)this.GetValue(WebBrowser.AllowNavigationProperty); }
            set { this.SetValue(WebBrowser.AllowNavigationProperty, value); }
        }

        /// <summary>
        /// 允许用户拖拉。
        /// </summary>
        public bool AllowWebBrowserDrop
        {
            get { return (bool)this.GetValue(WebBrowser.AllowWebBrowserDropProperty); }
            set { this.SetValue(WebBrowser.AllowWebBrowserDropProperty, value); }
        }

        /// <summary>
        /// 是否显示滚动条。
        /// </summary>
        public bool IsScrollBarEnable
        {
            get { return (bool)this.GetValue(WebBrowser.IsScrollBarEnableProperty); }
            set { this.SetValue(WebBrowser.IsScrollBarEnableProperty, value); }
        }
        #endregion
        #region 事件
        /// <summary>
        /// 浏览器显示右键菜单时触发。
        /// </summary>
        public event EventHandler<HtmlElementEventArgs> BrowserContextMenuShowing;

        /// <summary>
        /// 浏览器导航完成时触发。
        /// </summary>
        public event EventHandler<WebBrowserNavigatedEventArgs> BrowserNavigated;

        /// <summary>
        /// 浏览器开始导航时触发。
        /// </summary>
        public event EventHandler<WebBrowserNavigatingEventArgs> BrowserNavigating;

        /// <summary>
        /// 浏览器打开新窗口时触发。
        /// </summary>
        public event EventHandler<System.ComponentModel.CancelEventArgs> BrowserNewWindow;

        /// <summary>
        /// 浏览器文档加载完成时触发。
        /// </summary>
        public event EventHandler<WebBrowserDocumentCompletedEventArgs> BrowserDocumentCompleted;
        #endregion
        #region 事件处理方法
        /// <summary>
        /// 控件加载后，挂接所属窗口并同步显示状态。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WebBrowser_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once, for example when the control is moved in the tree.
            // On later loads the handlers from the previous owner are removed first, so they are
            // never attached twice.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this) == false)
            {
                // If there is no Window ancestor, nothing is attached and the form stays hidden.
                if (Window.GetWindow(this) != null)
                {
                    if (_OwnerWindow != null)
                    {
                        this.SizeChanged -= _SizeChangedEventHandler;
                        _OwnerWindow.LocationChanged -= _LocationChangedEventHandler;
                        _OwnerWindow.SourceInitialized -= _SourceInitializedEventHandler;
                        _OpacityPropertyDescriptor.RemoveValueChanged(_OwnerWindow, _OpacityPropertyEventHandler);
                        _TopMostPropertyDescriptor.RemoveValueChanged(_OwnerWindow, _TopMostPropertyEventHandler);
                        _VisibilityPropertyDescriptor.RemoveValueChanged(_OwnerWindow, _VisibilityPropertyEventHandler);
                        _VisibilityPropertyDescriptor.RemoveValueChanged(this, _VisibilityPropertyEventHandler);
                    }
                    _OwnerWindow = Window.GetWindow(this);
                    // These values are copied now because the descriptors only report later
                    // changes.
                    _VisualOwnerForm.Opacity = _OwnerWindow.Opacity;
                    _VisualOwnerForm.TopMost = _OwnerWindow.Topmost;
                    _VisualOwnerForm.Visible = this.IsVisible;
                    _OpacityPropertyDescriptor.AddValueChanged(_OwnerWindow, _OpacityPropertyEventHandler);
                    _TopMostPropertyDescriptor.AddValueChanged(_OwnerWindow, _TopMostPropertyEventHandler);
                    _VisibilityPropertyDescriptor.AddValueChanged(_OwnerWindow, _VisibilityPropertyEventHandler);
                    // Visibility is watched on both the window and this control. The handler reads
                    // this.IsVisible, which is false whenever either one is hidden.
                    _VisibilityPropertyDescriptor.AddValueChanged(this, _VisibilityPropertyEventHandler);
                    this.SizeChanged += _SizeChangedEventHandler;
                    _OwnerWindow.LocationChanged += _LocationChangedEventHandler;
                    // Reposition does nothing while the control is not visible. In that case the
                    // first placement comes from InitialShow or the visibility handler.
                    Reposition();
                    // InitialShow needs the owner's HwndSource. A visible window already has one,
                    // and a window not yet shown gets one when SourceInitialized fires.
                    if (_OwnerWindow.IsVisible)
                    {
                        InitialShow();
                    }
                    else
                    {
                        _OwnerWindow.SourceInitialized += _SourceInitializedEventHandler;
                    }
                }
            }
        }

        /// <summary>
        /// 控件卸载后隐藏承载窗体。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WebBrowser_Unloaded(object sender, RoutedEventArgs e)
        {
            // Hide is used instead of disposal, so a later Loaded can show the same form and
            // browser again.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this) == false)
            {
                if (_VisualOwnerForm != null)
                {
                    _VisualOwnerForm.Hide();
                }
            }
        }

        /// <summary>
        /// 转发右键菜单事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Document_ContextMenuShowing(object sender, HtmlElementEventArgs e)
        {
            // The sender passed on is the object the browser raised the event from, not this WPF
            // control. The same holds for every forwarded event below.
            if (BrowserContextMenuShowing != null)
            {
                BrowserContextMenuShowing(sender, e);
            }
        }

        /// <summary>
        /// 导航完成后挂接右键菜单事件并转发导航完成事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InnerWebBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Script error dialogs are suppressed on each navigation event.
            _InnerWebBrowser.ScriptErrorsSuppressed = true;
            System.Diagnostics.Debug.WriteLine(string.Format("", e.Url));
            // Each page gets a new Document. The handler is removed and then added, so it stays
            // attached exactly once even though both Navigating and Navigated attach it to the
            // same document.
            if (_InnerWebBrowser.Document != null)
            {
                _InnerWebBrowser.Document.ContextMenuShowing -= _BrowserContentMenuEventHandler;
                _InnerWebBrowser.Document.ContextMenuShowing += _BrowserContentMenuEventHandler;
            }
            if (BrowserNavigated != null)
            {
                BrowserNavigated(sender, e);
            }
        }

        /// <summary>
        /// 开始导航时记录订单号，并在需要时跳转到订单页面。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InnerWebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            _InnerWebBrowser.ScriptErrorsSuppressed = true;
            // The marker strings (of the order page here, of the page to rewrite in
            // DocumentCompleted) are absent, so empty: each branch runs only while its marker is
            // not empty.
            if ("".Length > 0 && _InnerWebBrowser.Url != null && _InnerWebBrowser.Url.AbsoluteUri.Contains(""))
            {
                string currentUrl = _InnerWebBrowser.Url.AbsoluteUri;
                // The substring runs from the first occurrence of the marker, plus a fixed offset,
                // up to its last occurrence in the current URL.
                orderid = currentUrl.Substring(currentUrl.IndexOf("") + 13, currentUrl.LastIndexOf("") - currentUrl.IndexOf("") - 13);
            }
            if (_InnerWebBrowser.Document != null)
            {
                _InnerWebBrowser.Document.ContextMenuShowing -= _BrowserContentMenuEventHandler;
                _InnerWebBrowser.Document.ContextMenuShowing += _BrowserContentMenuEventHandler;
            }
            // Subscribers see the event before the redirect check below runs.
            if (BrowserNavigating != null)
            {
                BrowserNavigating(sender, e);
            }
            if ("".Length > 0 && !sign && _InnerWebBrowser.Url != null && _InnerWebBrowser.Url.AbsoluteUri.Contains(""))
            {
                // targetUrl captures orderid now, so changes to orderid before the timer fires do
                // not affect this redirect.
                string targetUrl = "" + orderid;
                sign = true;
                // A WinForms Timer ticks on the UI thread, so Navigate runs on the thread that
                // owns the browser. The interval of 10000 ms means one navigation 10 seconds
                // later. The timer stops and disposes itself on its first tick, so it fires only
                // once, and the null frame name targets the browser's own window.
                System.Windows.Forms.Timer delayTimer = new System.Windows.Forms.Timer();
                delayTimer.Interval = 10000;
                delayTimer.Tick += (s, a) =>
                {
                    delayTimer.Stop();
                    delayTimer.Dispose();
                    _InnerWebBrowser.Navigate(targetUrl, (string)null);
                };
                delayTimer.Start();
            }
        }

        /// <summary>
        /// 转发新窗口事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InnerWebBrowser_NewWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (BrowserNewWindow != null)
            {
                BrowserNewWindow(sender, e);
            }
        }

        /// <summary>
        /// 文档加载完成后转发事件，并按需替换页面内容。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InnerWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Subscribers get the event before any rewrite below, so they see the page as it was
            // loaded.
            if (BrowserDocumentCompleted != null)
            {
                BrowserDocumentCompleted(sender, e);
            }
            if ("".Length > 0 && _InnerWebBrowser.Url.AbsoluteUri.Contains(""))
            {
                // The loaded page is read back through DocumentStream using the page's declared
                // encoding. The edited text is encoded with the same encoding, so its characters
                // come back unchanged.
                Encoding encoding = Encoding.GetEncoding(_InnerWebBrowser.Document.Encoding);
                System.IO.StreamReader reader = new System.IO.StreamReader(_InnerWebBrowser.DocumentStream, encoding);
                string content = reader.ReadToEnd();
                if ("".Length > 0 && content.Contains(""))
                {
                    byte[] buffer = encoding.GetBytes(content.Replace("", "").Replace("", "").Replace("", ""));
                    System.IO.Stream stream = new System.IO.MemoryStream(buffer);
                    // Assigning DocumentStream loads the edited bytes as a new document in place
                    // of the current one.
                    _InnerWebBrowser.DocumentStream = stream;
                }
            }
        }

        /// <summary>
        /// 所属窗口初始化后显示承载窗体。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OwnerWindow_SourceInitialized(object sender, EventArgs e)
        {
            // Covers the case where Loaded ran before the owner window had a handle. This handler
            // stays attached until the next Loaded removes it.
            InitialShow();
        }

        /// <summary>
        /// 位置或大小变化时重新定位承载窗体。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LocationChanged(object sender, EventArgs e)
        {
            // Shared by owner-window moves and control resizes.
            Reposition();
        }

        /// <summary>
        /// 所属窗口透明度变化时同步承载窗体的透明度。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpacityPropertyEventHandler(object sender, EventArgs e)
        {
            try
            {
                // Any exception is swallowed, which leaves the form at its previous opacity. The
                // next handler works the same way for Topmost.
                _VisualOwnerForm.Opacity = _OwnerWindow.Opacity;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 所属窗口置顶状态变化时同步承载窗体。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TopMostPropertyEventHandler(object sender, EventArgs e)
        {
            try
            {
                _VisualOwnerForm.TopMost = _OwnerWindow.Topmost;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 可见性变化时同步承载窗体的可见性并重新定位。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VisibilityPropertyEventHandler(object sender, EventArgs e)
        {
            try
            {
                // The form follows this.IsVisible no matter whether the window or the control
                // raised the change. It is then repositioned, because Reposition skipped any
                // changes made while the control was hidden.
                _VisualOwnerForm.Visible = this.IsVisible;
                Reposition();
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region 定位
        /// <summary>
        /// 以所属窗口为父窗口显示承载窗体。
        /// </summary>
        private void InitialShow()
        {
            try
            {
                // NativeWindow wraps the owner's HWND as an IWin32Window, so Show makes the form
                // an owned window of the WPF window. An owned window stays above its owner.
                NativeWindow ownerHandle = new NativeWindow();
                ownerHandle.AssignHandle(((HwndSource)PresentationSource.FromVisual(_OwnerWindow)).Handle);
                // The form may already be visible, because Loaded copies IsVisible into it. It is
                // hidden first so Show with an owner starts from a hidden form.
                if (_VisualOwnerForm.Visible)
                {
                    _VisualOwnerForm.Visible = false;
                }
                _VisualOwnerForm.Show(ownerHandle);
                // Show always makes the form visible, so it is hidden again here when the control
                // is not visible, keeping it in step with IsVisible.
                if (!this.IsVisible)
                {
                    _VisualOwnerForm.Hide();
                }
                // ReleaseHandle only detaches the wrapper and leaves the owner window alone. The
                // ownership link set by Show is kept by Windows.
                ownerHandle.ReleaseHandle();
                // Places the form over the control now that it has been shown. Any exception in
                // this method is swallowed, which leaves the form unshown.
                Reposition();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 根据控件当前位置和大小计算承载窗体的位置。
        /// </summary>
        private void Reposition()
        {
            // While the control is hidden the form keeps its last position. The visibility handler
            // repositions it when the control becomes visible again.
            if (this.IsVisible)
            {
                // The top-left point is taken inside the border, plus one more unit, and
                // translated into the owner window's client coordinates. With a left and top
                // border of 1, the point (2, 2) in the control is translated.
                Point offset = this.TranslatePoint(new Point(this.BorderThickness.Left + 1, this.BorderThickness.Top + 1), _OwnerWindow);
                // Width is ActualWidth minus both side borders minus 2. For 300 wide with borders
                // of 1, that gives 300 - (1 + 1 + 2) = 296 before the screen mapping. The size stays
                // in element units and is scaled to device pixels in ResetLocation.
                Point size = new Point(this.ActualWidth - (this.BorderThickness.Left + this.BorderThickness.Right + 2), this.ActualHeight - (this.BorderThickness.Top + this.BorderThickness.Bottom + 2));
                ResetLocation(offset, size);
            }
        }

        /// <summary>
        /// 将承载窗体移动到指定的位置和大小。
        /// </summary>
        /// <param name="offset">相对所属窗口的偏移。</param>
        /// <param name="size">大小。</param>
        private void ResetLocation(Point offset, Point size)
        {
            try
            {
                // TransformToDevice scales element units to device pixels using the owner window's
                // DPI. At 150% scaling, an offset of (100, 50) becomes (150, 75) and a width of
                // 296 becomes 444. ClientToScreen then adds the client area's screen origin.
                HwndSource source = (HwndSource)PresentationSource.FromVisual(_OwnerWindow);
                System.Windows.Media.CompositionTarget target = source.CompositionTarget;
                offset = target.TransformToDevice.Transform(offset);
                size = target.TransformToDevice.Transform(size);
                POINT screenPoint = new POINT(offset);
                ClientToScreen(source.Handle, ref screenPoint);
                POINT screenSize = new POINT(size);
                // A negative size is clamped to 0. For a control 3 units wide with borders of 1,
                // the width is 3 - 4 = -1, so MoveWindow gets a width of 0. If the owner has no
                // HwndSource yet, the cast or the read fails and the exception is swallowed, so
                // the form is not moved.
                MoveWindow(_VisualOwnerForm.Handle, screenPoint.X, screenPoint.Y, Math.Max(screenSize.X, 0), Math.Max(screenSize.Y, 0), true);
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
