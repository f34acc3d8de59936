/*
 * Shows one brand's image, with the brand's user name as its tooltip, and raises a navigation
 * event when the image is clicked. Assigning the ShopBrand dependency property runs a static
 * change callback. That callback copies the tooltip and turns the brand's Image string into an
 * image source, using a converter created in the constructor. Clicking raises BrandItemNavigated
 * carrying BrandOwner, which the shown code never fills from the brand, so callers set it
 * themselves.
 */
using cn.fennonex.desktop.fenxiao.service.model.shop;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// HotStuffShopBrandControl.xaml 的交互逻辑
    /// </summary>
    public partial class HotStuffShopBrandControl : UserControl
    {
        public System.Windows.Media.ImageSourceConverter _InnerImageSourceConverter;

        public HotStuffShopBrandControl()
        {
            // Built before InitializeComponent so the converter already exists whenever a
            // ShopBrand change reaches the callback.
            _InnerImageSourceConverter = new System.Windows.Media.ImageSourceConverter();
            InitializeComponent();
        }

        /// <summary>
        /// 供应商编号
        /// </summary>
        public String Waresid { get; set; }

        /// <summary>
        /// 供应商姓名
        /// </summary>
        public String BrandOwner { get; set; }



        /// <summary>
        /// 声明名/值对 依赖属性 ShopBrand, 其属性值为 BrandItem.
        /// </summary>
        public static DependencyProperty ShopBrandProperty = DependencyProperty.Register(
            "ShopBrand", // 名/值对属性的名字.
            typeof(BrandItem), // 关联值的类型.
            typeof(HotStuffShopBrandControl), // 所有者, 通常是DependencyObject 的子类.
            new PropertyMetadata
            (
                null, // 设置默认值.
                new PropertyChangedCallback(OnShopBrandPropertyChanged) // 属性值改变回调方法.
            ));

        /// <summary>
        /// 属性值改变回调方法.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        private static void OnShopBrandPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Static callback shared by every instance; the instance is recovered from obj.
            if (obj is HotStuffShopBrandControl)
            {
                HotStuffShopBrandControl cc = obj as HotStuffShopBrandControl;
                // Setting ShopBrand to null skips all updates, so the previous tooltip and image
                // stay on screen.
                if (args.NewValue != null && args.NewValue is BrandItem)
                {
                    BrandItem bitem = args.NewValue as BrandItem;

                    cc.imageBrand.ToolTip = bitem.UserName;                    
                    try
                    {
                        // ConvertFromString parses the string as an image URI; if it throws,
                        // Source is left unchanged, and a non-ImageSource result becomes null
                        // through the as-cast.
                        cc.imageBrand.Source = cc._InnerImageSourceConverter.ConvertFromString(bitem.Image) as System.Windows.Media.ImageSource;
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 商品品牌实体
        /// </summary>
        public BrandItem ShopBrand
        {
            get
            {
                // Returns null for the default value or any non-BrandItem stored in the property.
                if (this.GetValue(ShopBrandProperty) is BrandItem)
                {
                    return this.GetValue(ShopBrandProperty) as BrandItem;
                }
                return null;
            }
            set
            {
                this.SetValue(ShopBrandProperty, value);
            }
        }

        private void imageBrand_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnBrandItemNavigated();
        }

        /// <summary>
        /// 专柜店铺导航事件
        /// </summary>
        public event EventHandler<BrandItemNavigateEventArgs> BrandItemNavigated;

        /// <summary>
        /// 引发专柜店铺导航事件
        /// </summary>
        protected virtual void OnBrandItemNavigated()
        {
            // With no subscribers the click does nothing.
            if (BrandItemNavigated != null)
            {
                // The argument carries BrandOwner only, not Waresid or the ShopBrand item.
                BrandItemNavigated(this, new BrandItemNavigateEventArgs(this.BrandOwner));
            }
        }
    }
}
