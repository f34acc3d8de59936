/*
 * A WPF bar for one shop-item category. Setting ShopItemClass looks the category up in
 * StaticFieldsFactory.ShopItemInfoInstance, shows its name and rebuilds a row of sub-category
 * buttons. On load, the control takes a recommendation response that is fetched once through
 * IndexModule.getClassShop and kept in GlobalHelper.data. It fills one panel with product widgets
 * and another with brand widgets whose Mtype equals the category. Brand clicks from the child
 * controls are re-raised through the bar's own BrandItemNavigated event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using cn.fennonex.desktop.fenxiao.common;
using FennoNex.Material.DomainModule.Wares;
using FennoNex.Material.ServiceDataContract.Wares;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;
using cn.fennonex.desktop.fenxiao.service.business;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// HotStuffBarControl.xaml 的交互逻辑
    /// </summary>
    public partial class HotStuffBarControl : UserControl, IBusinessEventHandler
    {
        /// <summary>
        /// The default of 1 does not run this callback. The header and sub-classes are built only
        /// when a different value is assigned.
        /// </summary>
        public static DependencyProperty ShopItemClassProperty =
           DependencyProperty.Register("ShopItemClass", typeof(int), typeof(HotStuffBarControl), new PropertyMetadata(1,
               new PropertyChangedCallback(delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
               {
                   if (obj is HotStuffBarControl)
                   {
                       var target = obj as HotStuffBarControl;
                       if (args.NewValue != null && args.NewValue is int)
                       {
                           var tempArg = (int)args.NewValue;
                           // First throws InvalidOperationException when no level matches. This
                           // includes the value -1, since rows with ID -1 are excluded.
                           var classRow = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevel.Where(row => row.ID == tempArg && row.ID != -1).First();
                           target.textBlockShopItemClass.Text = classRow.Name;

                           // Clearing first keeps repeated assignments from stacking old sub-class
                           // buttons.
                           target.stackPanelSubClass.Children.Clear();
                           bool needPrefix = false;
                           // Rows with ID -1 are skipped without setting needPrefix. A separator
                           // TextBlock styled by StyleTextHeading2Sub goes before every button
                           // except the first one shown, so sub-classes A, -1, B, C become A,
                           // separator, B, separator, C.
                           foreach (var item in classRow.GetShopItemSubClassRows())
                           {
                               if (item.ID == -1)
                               {
                                   continue;
                               }
                               if (needPrefix)
                               {
                                   var seprator = new TextBlock();
                                   seprator.SetResourceReference(StyleProperty, "StyleTextHeading2Sub");
                                   target.stackPanelSubClass.Children.Add(seprator);
                               }
                               var button = new VisualStateButton()
                               {
                                   Content = item.Name
                               };
                               button.Click += new RoutedEventHandler(delegate(object target2, RoutedEventArgs arg)
                               {
                               });
                               button.SetResourceReference(StyleProperty, "StyleVisualStateTextButtonMinimal");
                               target.stackPanelSubClass.Children.Add(button);
                               needPrefix = true;
                           }

                       }
                   }
               }))
           );
        public int ShopItemClass
        {
            get { return (int)GetValue(ShopItemClassProperty); }
            set { SetValue(ShopItemClassProperty, value); }
        }

        /// <summary>
        /// Raised when any brand widget built by bindIndexData reports a navigation, with this bar
        /// as sender.
        /// </summary>
        public event EventHandler<BrandItemNavigateEventArgs> BrandItemNavigated;

        protected virtual void OnBrandItemNavigated(BrandItemNavigateEventArgs arg)
        {
            if (BrandItemNavigated != null)
            {
                BrandItemNavigated(this, arg);
            }
        }

        public HotStuffBarControl()
        {
            InitializeComponent();
            // Every instance registers with BusinessEngine.Default here. DeatchHandlers undoes it
            // by passing the same instance to AutoDetachHandler.
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // GlobalHelper.sign is static state shared by all bars. Only the first Loaded of any
            // bar sends the request. Every later load, of this or another instance, reuses
            // GlobalHelper.data without refetching.
            if (!GlobalHelper.sign) //解决进入首页数据刷新问题
            {
                GlobalHelper.sign = true;


                // The request uses MType 0 with the current session token and user name. The same
                // cached response serves every category, because bindIndexData filters it by
                // Mtype.
                QueryRecommandInfoListRequest request = new QueryRecommandInfoListRequest();
                Dictionary<string, object> paraDictionary = new Dictionary<string, object>();
                request.MType = 0;
                request.Token = BusinessEngine.Default.CurrentContext.Token;
                request.UserName = BusinessEngine.Default.CurrentContext.UserName;

                GlobalHelper.data = cn.fennonex.desktop.fenxiao.service.business.module.shop.IndexModule.getClassShop(request);

            }


            // Binding runs on every load, not only the first, so a reloaded bar is rebuilt from
            // the cached response.
            QueryRecommandInfoListResponse response = GlobalHelper.data as QueryRecommandInfoListResponse;

            bindIndexData(this.ShopItemClass, response);
        }

        /// <summary>
        /// Both panels are cleared before filling, so each load rebuilds them rather than
        /// appending. Products and brands are filtered separately by Mtype == shopItemClass; for
        /// class 2, only entries with Mtype 2 appear, in list order.
        /// </summary>
        void bindIndexData(int shopItemClass, QueryRecommandInfoListResponse response)
        {
            stackPanelShopItems.Children.Clear();
            wrapPanelShops.Children.Clear();

            foreach (WaresRecommandInfo item in response.WaresRecommandInfoList.FindAll(item => item.Mtype == shopItemClass))
            {
                var shopItem = new ShopItemInfoWidgetSimpleControl();
                shopItem.waresid = item.WaresId;
                try
                {
                    // Each image address is converted twice, once for the main image and once for
                    // the tooltip. An exception stops at the first failing conversion, but the
                    // title is still set and the widget is still added.
                    shopItem.imageShopItem.Source = shopItem._InnerImageSourceConverter.ConvertFromString(item.ImageUrl) as ImageSource;
                    shopItem.imageToolTip.Source = shopItem._InnerImageSourceConverter.ConvertFromString(item.ImageUrl) as ImageSource;
                }
                catch (Exception)
                {
                    // An image address that cannot be read leaves the image empty.
                }
                shopItem.textBlockShopItemInfo.Text = item.Title;
                stackPanelShopItems.Children.Add(shopItem);
            }

            foreach (BrandRecommandInfo item2 in response.BrandRecommandInfoList.FindAll(item => item.Mtype == shopItemClass))
            {
                var shopBrand = new HotStuffShopBrandControl();
                shopBrand.BrandOwner = item2.UserName;
                shopBrand.imageBrand.ToolTip = item2.UserName;
                try
                {
                    shopBrand.imageBrand.Source = shopBrand._InnerImageSourceConverter.ConvertFromString(item2.ImageUrl) as ImageSource;
                }
                catch (Exception)
                {
                    // An image address that cannot be read leaves the image empty.
                }
                // The child's args are forwarded unchanged through OnBrandItemNavigated.
                // Subscribers to this bar therefore see the bar as sender, not the brand control.
                shopBrand.BrandItemNavigated += new EventHandler<BrandItemNavigateEventArgs>(delegate (object tar, BrandItemNavigateEventArgs tarArg)
                {
                    OnBrandItemNavigated(tarArg);
                });
                wrapPanelShops.Children.Add(shopBrand);
            }
        }
    }
}
