/*
 * Shows a grid of stock items for a category in a WPF user control, with filtering by keyword,
 * seller, area and price, plus sorting and paging. User actions update private filter fields and
 * the shared pager, then Search builds a condition request and hands it to BusinessEngine.Default
 * under SHOP/SEARCH, passing this control as executor. Results come back through attribute-marked
 * handlers that marshal onto the UI thread, rebuild wrapPanelItems from the returned items and
 * re-append the pager. Setting ShopItemClass clears the panel and retargets the brand and ad child
 * controls; ResetModule then loads page one for that category or, with no category, shows five
 * category bars. Title and item-id search instead calls IndexModule synchronously and fills the
 * panel itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.business.module.shop;


namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// HotStuffControl.xaml 的交互逻辑
    /// </summary>
    public partial class HotStuffControl : UserControl,IBusinessEventHandler
    {
        #region 成员与属性

        #region Public Dependency 属性

        /// <summary>
        /// Registered with a null default, so the callback does not run for the initial value; it
        /// runs on each later change, and only a non-null int does any work.
        /// </summary>
        public static readonly DependencyProperty ShopItemClassProperty
            = DependencyProperty.Register("ShopItemClass", typeof(int?), typeof(HotStuffControl),
            new PropertyMetadata(null, (o, args) =>
            {
                //所属库存等级
                if (o is HotStuffControl)
                {
                    HotStuffControl _HotStuffControl = o as HotStuffControl;
                    // A null new value skips everything, so the panel and the brand and ad
                    // controls keep what they showed.
                    if (args.NewValue != null && args.NewValue is int)
                    {
                        #region 打开导航

                        int? npar = (int?)args.NewValue;
                        // Each engine-aware child is detached before the panel is cleared, so
                        // dropped widgets no longer take part in business events.
                        foreach (var element in _HotStuffControl.wrapPanelItems.Children)
                        {
                            if (element is IBusinessEventHandler)
                            {
                                BusinessEngine.Default.AutoDetachHandler(element as IBusinessEventHandler);
                            }
                        }
                        _HotStuffControl.wrapPanelItems.Children.Clear();
                        // BrandClass is the absolute class value plus six: class 3 gives 9, and
                        // class -2 gives 8.
                        _HotStuffControl.recommendBrandControl.BrandClass = Math.Abs(npar ?? 0) + 6;
                        // The callback only clears and retargets; loading items for the new class
                        // happens when ResetModule is called.
                        _HotStuffControl.imageAdControl.ShopItemClass = npar ?? 0;

                        #endregion
                    }
                }

            }));

        public int? ShopItemClass
        {
            get
            {
                return (int?)GetValue(ShopItemClassProperty);
            }
            set
            {
                SetValue(ShopItemClassProperty, value);
            }
        }

        #endregion


        /// <summary>
        /// helper shows the error and notice messages used throughout this control.
        /// </summary>
        GlobalHelper helper = new GlobalHelper();
        ImageSourceConverter _InnerImageSourceConverter;
        /// <summary>
        /// The pager is created in code, not in XAML, and lives inside wrapPanelItems after the
        /// result items. Each clearing of the panel therefore removes it, and each result handler
        /// adds it back. Its CurrentPage and PageSize feed every Search request.
        /// </summary>
        PagerControl pagerControlCompanySearch = new PagerControl();
        /// <summary>
        /// orderbyrule holds the sort key sent as OrderBy: empty for default, "asc" or "desc" from
        /// the price button, "salevolum" or "charm" from the other two buttons.
        /// </summary>
        string orderbyrule = string.Empty;
        string titleKeywords = string.Empty;
        /// <summary>
        /// ownerKeywords goes into OwnerUserName on each Search; titleKeywords is written by the
        /// title search and only decides where that search places the pager.
        /// </summary>
        string ownerKeywords = string.Empty;
        /// <summary>
        /// city and province are set only by the area combo box, and at most one of them is
        /// non-empty at a time.
        /// </summary>
        string city = "";
        string province = "";
        #endregion

        #region 创建与销毁


        public HotStuffControl()
        {
            this.InitializeComponent();
            // Attaches this instance to the engine, which the attribute-marked handlers below
            // depend on; DeatchHandlers reverses it.
            BusinessEngine.Default.AutoAttachHandler(this);
            _InnerImageSourceConverter = new ImageSourceConverter();
            // TotalSize stays 0 until a result handler sets it from a returned RecordCount.
            pagerControlCompanySearch.TotalSize = 0;
            // Every pager and sort button ends in Search, so each click sends a fresh request
            // carrying all current filters.
            pagerControlCompanySearch.visualStateButtonFirst.Click +=new RoutedEventHandler(visualStateButtonFirst_CompanySearch_Click);
            pagerControlCompanySearch.visualStateButtonPre.Click+=new RoutedEventHandler(visualStateButtonPre_CompanySearch_Click);
            pagerControlCompanySearch.visualStateButtonNext.Click += new RoutedEventHandler(visualStateButtonNext_CompanySearch_Click);
            pagerControlCompanySearch.visualStateButtonLast.Click += new RoutedEventHandler(visualStateButtonLast_CompanySearch_Click);
            pagerControlCompanySearch.visualStateButtonGoTo.Click += new RoutedEventHandler(visualStateButtonGoTo_CompanySearch_Click);
            shopOrderByControl1.btnOrderByDefault.Click+=new RoutedEventHandler(btnOrderByDefault_Click);
            shopOrderByControl1.btnOrderByRenqi.Click+=new RoutedEventHandler(btnOrderByRenqi_Click);
            shopOrderByControl1.btnOrderByVolume.Click+=new RoutedEventHandler(btnOrderByVolume_Click);
            shopOrderByControl1.btnOrderByPrice.Click+=new RoutedEventHandler(btnOrderByPrice_Click);
            shopOrderByControl1.btnFilterByPrice.Click+=new RoutedEventHandler(btnFilterByPrice_Click);
            shopOrderByControl1.cmboxArea.SelectionChanged+=new SelectionChangedEventHandler(cmboxArea_SelectionChanged);
        }

        /// <summary>
        /// Resets paging, input boxes and the sort and keyword fields before ResetModule loads
        /// data.
        /// </summary>
        void InitCtrlAndData()
        {
            pagerControlCompanySearch.CurrentPage = 1;
            visualStateTextBoxSearchText.Text = "";
            visualStateTextBoxSellerSearch.Text = "";
            shopOrderByControl1.txtMinPrice.Text = "";
            shopOrderByControl1.txtMaxPrice.Text = "";
            // If the index was not already 0, this raises SelectionChanged, whose handler clears
            // city and province and calls Search before the three fields below are cleared.
            // Nothing else here resets city or province.
            shopOrderByControl1.cmboxArea.SelectedIndex = 0;
            orderbyrule = string.Empty;
            titleKeywords = string.Empty;
            ownerKeywords = string.Empty;
        }

        /// <summary>
        /// Index 0 clears the city and province filters. Indices 1 to 31 are taken as city names and 32 upward as
        /// province names. For example, index 31 sets city and index 32 sets province.
        /// </summary>
        void cmboxArea_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int index = shopOrderByControl1.cmboxArea.SelectedIndex;
            // The selected item must be a ComboBoxItem; its Content text becomes the city or
            // province value.
            string areaString = (shopOrderByControl1.cmboxArea.SelectedItem as ComboBoxItem).Content.ToString();
            if (0 == index)
                this.city = this.province = string.Empty;
            else if (32 > index)
            {
                this.city = areaString;
                this.province = string.Empty;
            }
            else if (32 <= index)
            {
                this.province = areaString;
                this.city = string.Empty;
            }
            // The current page is kept, so changing area while on page 3 requests page 3 of the
            // new result.
            Search();
        }

        void btnFilterByPrice_Click(object sender, RoutedEventArgs e)
        {
            // Search reads the min and max price boxes itself, so this button only triggers a
            // request.
            Search();
        }

        void btnOrderByPrice_Click(object sender, RoutedEventArgs e)
        {       
            // Tag holds the current direction and must be non-null at the first click. "down"
            // switches to "asc" and sets Tag to "up"; any other Tag, including "up", switches to
            // "desc" and sets Tag to "down".
            if(shopOrderByControl1.btnOrderByPrice.Tag.ToString()=="down")
            {
                shopOrderByControl1.btnOrderByPrice.Tag = "up";
                shopOrderByControl1.btnOrderByPrice.ToolTip="按库存降序排序";
                orderbyrule = "asc";
                Search();
            }
            else
            {
                shopOrderByControl1.btnOrderByPrice.Tag = "down";
                shopOrderByControl1.btnOrderByPrice.ToolTip = "按库存升序排序";
                orderbyrule = "desc";
                Search();
            }
        }

        void btnOrderByVolume_Click(object sender, RoutedEventArgs e)
        {
            // This key and "charm" share orderbyrule with the price button's "asc" and "desc", so
            // only one sort applies at a time.
            orderbyrule="salevolum";
            Search();
        }

        void btnOrderByRenqi_Click(object sender, RoutedEventArgs e)
        {
            orderbyrule = "charm";
            Search();
        }

        void btnOrderByDefault_Click(object sender, RoutedEventArgs e)
        {
            // An empty rule makes Search leave request.OrderBy unset.
            orderbyrule = "";
            Search();
        }

        void visualStateButtonGoTo_CompanySearch_Click(object sender, RoutedEventArgs e)
        {
            int pageIndex = 1;
            //解析并校验输入的分页数字
            int.TryParse(pagerControlCompanySearch.visualStateTextBoxPageNum.Text,out pageIndex);
            // The value is capped only from above: with TotalPage 5, typing 9 gives 5, while 0 or
            // a negative number is passed through as is.
            pagerControlCompanySearch.CurrentPage = (pageIndex > pagerControlCompanySearch.TotalPage ? pagerControlCompanySearch.TotalPage : pageIndex);
            Search();
        }

        void visualStateButtonLast_CompanySearch_Click(object sender, RoutedEventArgs e)
        {
            pagerControlCompanySearch.CurrentPage = pagerControlCompanySearch.TotalPage;
            Search();
        }

        void visualStateButtonNext_CompanySearch_Click(object sender, RoutedEventArgs e)
        {
            // Next and Pre change the page by one without checking TotalPage or 1 here.
            pagerControlCompanySearch.CurrentPage += 1;
            Search();
        }

        void visualStateButtonPre_CompanySearch_Click(object sender, RoutedEventArgs e)
        {
            pagerControlCompanySearch.CurrentPage-=1;
            Search();
        }

        void visualStateButtonFirst_CompanySearch_Click(object sender, RoutedEventArgs e)
        {
            pagerControlCompanySearch.CurrentPage = 1;
            Search();
        }

        #endregion

        #region 处理搜索信息


        #region HandleSearchTask

        /// <summary>
        /// The attribute binds this method to exceptions from the SHOP/SEARCH module. The body is
        /// queued on the Dispatcher so the control is touched only on the UI thread.
        /// </summary>
        [BusinessEventHandler("SHOP", "SEARCH", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOP_ITEMSEARCH_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                // Only runs started with this control as executor are handled; Search and
                // ResetModule pass this to Execute, so runs by other instances are ignored.
                // Re-enabling undoes the disabling done by the start handler.
                if (arg.CurrentExecutor == this)
                {
                    this.helper.showMsg("库存列表服务器繁忙，请重新尝试",  "错误：" + arg.TraceException.Message,this.progressCycle);
                    this.IsEnabled = true;
                }
            }), sender, args);
        }

        [BusinessEventHandler("SHOP", "SEARCH", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SHOP_ITEMSEARCH_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    // Old widgets are detached from the engine before the panel is cleared;
                    // GC.Collect then forces a collection once they are dropped.
                    foreach (var element in this.wrapPanelItems.Children)
                    {
                        if (element is IBusinessEventHandler)
                        {
                            BusinessEngine.Default.AutoDetachHandler(element as IBusinessEventHandler);
                        }
                    }
                    this.wrapPanelItems.Children.Clear();
                    GC.Collect();

                    // Results are keyed by name; this handler reads the category-list response and
                    // walks its WaresList.
                    var waresResponse = arg.Results["QueryWaresListByCategoryResponse"] as FennoNex.Material.ServiceDataContract.Wares.QueryWaresListByCategoryResponse;
                    foreach (var waresInfo in waresResponse.WaresList)
                    {
                        // Each widget gets the item id, the same image for the grid and its
                        // tooltip, the title and both prices.
                        ShopItemInfoWidgetControl item = new ShopItemInfoWidgetControl();
                        item.waresid = waresInfo.WaresId;
                        try
                        {
                            item.imageShopItem.Source = item._InnerImageSourceConverter.ConvertFromString(waresInfo.ImageUrl) as ImageSource;
                            item.imageToolTip.Source = item._InnerImageSourceConverter.ConvertFromString(waresInfo.ImageUrl) as ImageSource;
                        }
                        catch (Exception)
                        {
                            // An image address that cannot be read leaves the image empty.
                        }
                        item.textBlockShopItemInfo.Text = waresInfo.Title;
                        item.textBlockShopItemInPrice.Text = string.Format("批发价：{0}元", waresInfo.InPrice);
                        item.textBlockShopItemOutPrice.Text = string.Format("零售价：{0}元", waresInfo.OutPrice);
                        wrapPanelItems.Children.Add(item);
                    }
                    // The pager is appended after the items so it sits at the end of the grid.
                    wrapPanelItems.Children.Add(pagerControlCompanySearch);
                    pagerControlCompanySearch.Margin = new Thickness(185, 5, 0, 0);
                    // Every returned item carries the total RecordCount; the first item's value is
                    // used, and an empty list gives 0.
                    pagerControlCompanySearch.TotalSize = waresResponse.WaresList.Any() ? waresResponse.WaresList.First().RecordCount : 0;
                    this.IsEnabled = true;
                    // Re-enabling and closing the progress display end the busy state entered in
                    // the start handler.
                    this.progressCycle.Close();
                }
            }), sender, args);
        }

        [BusinessEventHandler("SHOP", "SEARCH", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOP_ITEMSEARCH_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    // Input is disabled and progress shown while the request runs; the executed or
                    // exception handler undoes both.
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }
            }), sender, args);
        }

        #endregion

        #region HandlePreNextButtonClick

        /// <summary>
        /// Searches by title or item id with a direct IndexModule call instead of the engine, so no
        /// SHOP handlers or progress display take part and the reply is awaited on the UI thread.
        /// </summary>
        void preNextButtonTitleSearch_Click(object sender, RoutedEventArgs e)
        {
            Dictionary<string, object> parms = new Dictionary<string, object>();
            // CategoryId is -1 when the class is null or 0, otherwise the class value; the page is
            // always 1 regardless of the pager.
            FennoNex.Material.ServiceDataContract.Wares.QueryWarseByConditionListRequest request = new FennoNex.Material.ServiceDataContract.Wares.QueryWarseByConditionListRequest()
            {
                CategoryId = (ShopItemClass == null || ShopItemClass == 0 ? -1 : (int)ShopItemClass),
                Examine = 2,
                PageNo = 1,
                ShelvesStatus = 1,
                PageSize = pagerControlCompanySearch.PageSize,
                UserName = BusinessEngine.Default.CurrentContext.UserName,
                Token = BusinessEngine.Default.CurrentContext.Token
            };

            // The search type comes from the selected item's Tag, "title" or "goodsID"; with any
            // other Tag neither field is set and the request carries only category and status
            // filters.
            if ((comboBoxSearchType.SelectedItem as ComboBoxItem).Tag.ToString().Equals("title"))
            {
                this.titleKeywords = this.visualStateTextBoxSearchText.Text.Trim();
                request.TitleKeyWords = this.titleKeywords;
            }

            if ((comboBoxSearchType.SelectedItem as ComboBoxItem).Tag.ToString().Equals("goodsID"))
            {
                // The trimmed id must be 14 to 32 characters long; for example, 10 characters
                // shows the error and returns without querying.
                int len = this.visualStateTextBoxSearchText.Text.Trim().Length;
                if (len < 14 || len > 32)
                {
                    helper.showMsg("请输入6-32位英数字", "错误");
                    return;
                }
                request.WaresId = this.visualStateTextBoxSearchText.Text.Trim();
            }

            FennoNex.Material.ServiceDataContract.Wares.QueryWarseByConditionListResponse response = IndexModule.QueryByIdOrName(request);
            // An empty result leaves the current grid untouched and only shows a notice.
            if (response.WaresInfoList.Count > 0)
            {
                foreach (var element in this.wrapPanelItems.Children)
                {
                    if (element is IBusinessEventHandler)
                    {
                        BusinessEngine.Default.AutoDetachHandler(element as IBusinessEventHandler);
                    }
                }
                this.wrapPanelItems.Children.Clear();
                GC.Collect();

                for (int i = 0; i < response.WaresInfoList.Count; i++)
                {
                    ShopItemInfoWidgetControl item = new ShopItemInfoWidgetControl();
                    item.waresid = response.WaresInfoList[i].WaresId;
                    try
                    {
                        item.imageShopItem.Source = item._InnerImageSourceConverter.ConvertFromString(response.WaresInfoList[i].ImageUrl) as ImageSource;
                        item.imageToolTip.Source = item._InnerImageSourceConverter.ConvertFromString(response.WaresInfoList[i].ImageUrl) as ImageSource;
                    }
                    catch (Exception)
                    {
                        // An image address that cannot be read leaves the image empty.
                    }
                    item.textBlockShopItemInfo.Text = response.WaresInfoList[i].Title;
                    item.textBlockShopItemInPrice.Text = string.Format("批发价：{0}元", response.WaresInfoList[i].InPrice);
                    item.textBlockShopItemOutPrice.Text = string.Format("零售价：{0}元", response.WaresInfoList[i].OutPrice);
                    this.wrapPanelItems.Children.Add(item);
                    // The Contains checks keep the pager from being added twice. With
                    // titleKeywords empty it is added during the first iteration, right after the
                    // first item; otherwise the check after the loop appends it at the end.
                    if (String.IsNullOrEmpty(titleKeywords) && !this.wrapPanelItems.Children.Contains(this.pagerControlCompanySearch))
                    {
                        this.wrapPanelItems.Children.Add(pagerControlCompanySearch);
                    }
                }
                if (response.WaresInfoList.Count > 0 && !this.wrapPanelItems.Children.Contains(this.pagerControlCompanySearch))
                {
                    this.wrapPanelItems.Children.Add(pagerControlCompanySearch);
                }
                pagerControlCompanySearch.Margin = new Thickness(200, 5, 0, 0);
                // Paging totals come from the first item, and unlike the result handlers this path
                // sets TotalPage as well as TotalSize.
                pagerControlCompanySearch.TotalPage = response.WaresInfoList[0].PageCount;
                pagerControlCompanySearch.TotalSize = response.WaresInfoList[0].RecordCount;
                this.pagerControlCompanySearch.Visibility = Visibility.Visible;
            }
            else
            {
                helper.showMsg("未找到匹配的库存", "提示", this.progressCycle);
            }
        }

        void preNextButtonCompanySearch_Click(object sender, RoutedEventArgs e)
        {
                // Only the seller keyword is taken here; title, price, area and sort come from
                // their current values inside Search, and the page is not reset.
                this.ownerKeywords = this.visualStateTextBoxSellerSearch.Text.Trim();
                this.Search();
        }

        /// <summary>
        /// Both navigation handlers do the same work: show the sort bar, copy the brand owner into
        /// the seller box and field, and search by that owner.
        /// </summary>
        void RecommendBrandItemNavigated(object sender, BrandItemNavigateEventArgs e)
        {
            shopOrderByControl1.Visibility = Visibility.Visible; 
            this.visualStateTextBoxSellerSearch.Text = e.BrandOwner;
            this.ownerKeywords = e.BrandOwner;
            this.Search();
        }

        /// <summary>
        /// ResetModule subscribes this handler to each category bar it creates.
        /// </summary>
        void BrandItemNavigated(object sender, BrandItemNavigateEventArgs e)
        {
            shopOrderByControl1.Visibility = Visibility.Visible;
            this.visualStateTextBoxSellerSearch.Text = e.BrandOwner;
            this.ownerKeywords = e.BrandOwner;
            this.Search();
        }

        #endregion

        /// <summary>
        /// Builds a condition request from all current filters and runs SHOP/SEARCH through the
        /// engine; results arrive in the SHOP/SEARCH handlers.
        /// </summary>
        void Search()
        {
            decimal minvalue;
            decimal maxvalue;

            try
            {
                // Empty price boxes count as 0. Convert.ToDecimal throws on non-numeric text, and
                // the catch turns that into the same error shown for a negative price.
                minvalue = String.IsNullOrEmpty(shopOrderByControl1.txtMinPrice.Text.Trim()) == true ? 0 : Convert.ToDecimal(shopOrderByControl1.txtMinPrice.Text.Trim());
                maxvalue =String.IsNullOrEmpty( shopOrderByControl1.txtMaxPrice.Text.Trim())==true?0:Convert.ToDecimal(shopOrderByControl1.txtMaxPrice.Text.Trim());
                if (maxvalue < 0 || minvalue < 0)
                {
                    this.helper.showMsg("价格筛选输入不正确", "错误",this.progressCycle);
                    return;
                }
                // A max of 0 means no upper limit and skips the range check: min 50 with max 20 is
                // rejected, while min 50 with max 0 passes.
                if (maxvalue != 0)
                {
                    if (maxvalue < minvalue)
                    {
                        this.helper.showMsg("请检查筛选的价格区间，筛选的最后价格不能小于最小价格", "错误", this.progressCycle);
                        return;
                    }
                }
            }
            catch
            {
                this.helper.showMsg("价格筛选输入不正确", "错误", this.progressCycle);
                return;
            }

            Dictionary<string, object> parms = new Dictionary<string, object>();
            // TitleKeyWords is read from the text box directly, not from titleKeywords. CategoryId
            // is -1 only when ShopItemClass is null, so a class of 0 is sent as 0.
            FennoNex.Material.ServiceDataContract.Wares.QueryWarseByConditionListRequest request =
                new FennoNex.Material.ServiceDataContract.Wares.QueryWarseByConditionListRequest()
                {
                    Examine = 2,
                    OwnerUserName = ownerKeywords,
                    PageNo = pagerControlCompanySearch.CurrentPage,
                    PageSize = pagerControlCompanySearch.PageSize,
                    ShelvesStatus = 1,
                    Token = BusinessEngine.Default.CurrentContext.Token,
                    UserName = BusinessEngine.Default.CurrentContext.UserName,
                    Province = province,
                    City = city,
                    MinPrice = minvalue,
                    MaxPrice = maxvalue,
                    TitleKeyWords = this.visualStateTextBoxSearchText.Text.Trim(),
                    CategoryId = !ShopItemClass.HasValue ? -1 : ShopItemClass.Value
                };
            // OrderBy stays unset for the default sort.
            if (!string.IsNullOrEmpty(orderbyrule)) request.OrderBy = orderbyrule;
            parms.Add("QueryWarseByConditionListRequest", request);
            // Passing this as executor is what lets the handlers above tell their own runs apart.
            BusinessEngine.Default.Execute("SHOP", "SEARCH", parms, this);
        }
        #endregion

        #region 重置

        /// <summary>
        /// Resets inputs, then either loads page one of the current category or, with no category,
        /// shows category bars.
        /// </summary>
        public void ResetModule()
        {
            InitCtrlAndData();
            if (ShopItemClass.HasValue)
            {
                shopOrderByControl1.Visibility = Visibility.Visible;
                Dictionary<string, object> parms = new Dictionary<string, object>();
                // The category request sends only category, paging and credentials; price, area
                // and sort filters are not part of it.
                FennoNex.Material.ServiceDataContract.Wares.QueryWaresListByCategoryRequest request =
                    new FennoNex.Material.ServiceDataContract.Wares.QueryWaresListByCategoryRequest()
                    {
                        CategoryId = ShopItemClass.Value,
                        PageNo = 1,
                        PageSize = pagerControlCompanySearch.PageSize,
                        Token = BusinessEngine.Default.CurrentContext.Token,
                        UserName = BusinessEngine.Default.CurrentContext.UserName,
                    };
                parms.Add("QueryWaresListByCategoryRequest", request);
                BusinessEngine.Default.Execute("SHOP", "SEARCH", parms, this);
            }
            else
            {
                shopOrderByControl1.Visibility = Visibility.Collapsed; 
                // Here children detach themselves through DeatchHandlers, while the result
                // handlers detach them through the engine's AutoDetachHandler.
                foreach (var element in this.wrapPanelItems.Children)
                { 
                    if (element is IBusinessEventHandler)
                    {
                        (element as IBusinessEventHandler).DeatchHandlers();
                    }
                }
                this.wrapPanelItems.Children.Clear();
                GC.Collect();

                // Five bars are created for classes 1 to 5, each wired to BrandItemNavigated so
                // that choosing a brand runs a seller search.
                for (int i = 1; i <= 5; i++)
                {
                    HotStuffBarControl item = new HotStuffBarControl();
                    item.BrandItemNavigated += new EventHandler<BrandItemNavigateEventArgs>(BrandItemNavigated);
                    item.ShopItemClass = i;
                    this.wrapPanelItems.Children.Add(item);
                }
            }
        }
        #endregion

        #region 资源与事件的释放
         /// <summary>
         /// Releases engine attachments in order: the brand control first, then each engine-aware
         /// child in the panel, then this control itself.
         /// </summary>
         public void DeatchHandlers()
        {
            this.recommendBrandControl.DeatchHandlers();
            foreach (var element in this.wrapPanelItems.Children)
            {
                if (element is IBusinessEventHandler)
                {
                    (element as IBusinessEventHandler).DeatchHandlers();
                }
            }
            BusinessEngine.Default.AutoDetachHandler(this);
        }

         void comboBoxSearchType_SelectionChanged(object sender, SelectionChangedEventArgs e)
         {
             // The null check covers the event firing while the XAML is still loading, before the
             // text box field is assigned.
             if (this.visualStateTextBoxSearchText != null)
                this.visualStateTextBoxSearchText.Text = "";
         }
        #endregion
#region 供应商信息加载

        #region HandleLoadTask

        /// <summary>
        /// Follows the same pattern as the SHOP/SEARCH handlers, but is bound to the
        /// SHOP/QUERYBYCANDITION module and handles only runs whose executor is this control.
        /// </summary>
        [BusinessEventHandler("SHOP", "QUERYBYCANDITION", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void QUERYBYCANDITION_SEARCH_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.helper.showMsg("库存列表服务器繁忙，请重新尝试", "错误：" + arg.TraceException.Message, this.progressCycle);
                    this.IsEnabled = true;
                }
            }), sender, args);
        }

        [BusinessEventHandler("SHOP", "QUERYBYCANDITION", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void QUERYBYCANDITION_ITEMSEARCH_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    foreach (var element in this.wrapPanelItems.Children)
                    {
                        if (element is IBusinessEventHandler)
                        {
                            BusinessEngine.Default.AutoDetachHandler(element as IBusinessEventHandler);
                        }
                    }
                    this.wrapPanelItems.Children.Clear();
                    GC.Collect();

                    // This module's results are read under the condition-list response key, and
                    // its items come from WaresInfoList.
                    var waresResponse = arg.Results["QueryWarseByConditionListResponse"] as FennoNex.Material.ServiceDataContract.Wares.QueryWarseByConditionListResponse;
                    foreach (var waresInfo in waresResponse.WaresInfoList)
                    {
                        ShopItemInfoWidgetControl item = new ShopItemInfoWidgetControl();
                        item.waresid = waresInfo.WaresId;
                        try
                        {
                            item.imageShopItem.Source = item._InnerImageSourceConverter.ConvertFromString(waresInfo.ImageUrl) as ImageSource;
                            item.imageToolTip.Source = item._InnerImageSourceConverter.ConvertFromString(waresInfo.ImageUrl) as ImageSource;
                        }
                        catch (Exception)
                        {
                            // An image address that cannot be read leaves the image empty.
                        }
                        item.textBlockShopItemInfo.Text = waresInfo.Title;
                        item.textBlockShopItemInPrice.Text = string.Format("批发价：{0}元", waresInfo.InPrice);
                        item.textBlockShopItemOutPrice.Text = string.Format("零售价：{0}元", waresInfo.OutPrice);
                        wrapPanelItems.Children.Add(item);
                    }
                    wrapPanelItems.Children.Add(pagerControlCompanySearch);
                    pagerControlCompanySearch.Margin = new Thickness(185, 5, 0, 0);
                    if (waresResponse.WaresInfoList.Count > 0)
                    {
                        pagerControlCompanySearch.TotalSize = waresResponse.WaresInfoList[0].RecordCount;
                    }
                    else
                    {
                        // An empty list clears the panel again, removing the pager just appended,
                        // so nothing is shown.
                        this.wrapPanelItems.Children.Clear();
                        pagerControlCompanySearch.TotalSize = 0;
                    }
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                }
            }), sender, args);
        }

        [BusinessEventHandler("SHOP", "QUERYBYCANDITION", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void QUERYBYCANDITION_ITEMSEARCH_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Disables the control and shows progress until one of the two handlers above ends the
            // run.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }
            }), sender, args);
        }

        #endregion 
        #endregion
    }
}
