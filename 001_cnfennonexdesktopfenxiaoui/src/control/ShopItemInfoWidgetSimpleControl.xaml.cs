/*
 * Displays a shop item as an image, a tooltip image and a title, and opens a details dialog when
 * its button is clicked. Assigning ShopItem goes through the dependency property, whose change
 * callback converts the item's Image string into image sources with the control's own converter
 * and copies its Title into the text block. The wares id handed to the dialog lives in a separate
 * plain property, so it must be set apart from ShopItem.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using System.Windows.Media;
using System.Diagnostics;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.DomainModule.Wares;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// ShopItemInfoWidgetSimpleControl.xaml 的交互逻辑
    /// </summary>
    public partial class ShopItemInfoWidgetSimpleControl : UserControl
    {
        /// <summary>
        /// 商品Model
        /// </summary>
        public static DependencyProperty ShopItemProperty = DependencyProperty.Register("ShopItem"
            , typeof(ShopItem), typeof(ShopItemInfoWidgetSimpleControl)
            , new PropertyMetadata(((obj, args) =>
            {
                // Runs on every ShopItem change; a null or non-ShopItem new value leaves the
                // current image, tooltip and title as they were.
                if (obj is ShopItemInfoWidgetSimpleControl)
                {
                    var control = obj as ShopItemInfoWidgetSimpleControl;
                    if (args.NewValue != null && args.NewValue is ShopItem)
                    {
                        var shopItem = args.NewValue as ShopItem;
                        try
                        {
                            Debug.WriteLine(string.Format("shopItem.WId:{0}, shopItem.Image:{1}", shopItem.WId, shopItem.Image));
                            // The image string is converted twice so the main image and the
                            // tooltip each get their own ImageSource; a string the converter
                            // rejects throws and lands in the catch.
                            control.imageShopItem.Source = control._InnerImageSourceConverter.ConvertFromString(shopItem.Image) as ImageSource;
                            control.imageToolTip.Source = control._InnerImageSourceConverter.ConvertFromString(shopItem.Image) as ImageSource;
                        }
                        catch (System.Exception)
                        {
                            // Only the main image is cleared here; the tooltip keeps its previous
                            // source.
                            control.imageShopItem.Source = null;
                        }
                        // Runs whether or not image conversion failed.
                        control.textBlockShopItemInfo.Text = shopItem.Title;
                        
                    }
                }

            }))
            );

        /// <summary>
        /// 商品Id,传入到详情
        /// </summary>
        private string _waresid;
        public string waresid
        {
            get
            {
                return _waresid;
            }
            set
            {
                _waresid = value;
            }
        }
        /// <summary>
        /// The getter returns null when the stored value is not a ShopItem.
        /// </summary>
        public ShopItem ShopItem
        {
            get
            {
                return GetValue(ShopItemProperty) as ShopItem;
            }
            set
            {
                // Setting through SetValue is what invokes the change callback above.
                SetValue(ShopItemProperty, value);
            }
        }

        #region [ loadImage 图片缓存相关必须的代码 ]
        /// <summary>
        /// 内部图片资源转换
        /// </summary>
        public ImageSourceConverter _InnerImageSourceConverter = new ImageSourceConverter();

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ShopItemInfoWidgetSimpleControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 显示商品详细信息
        /// </summary>
        private void visualStateButtonNavigate_Click(object sender, RoutedEventArgs e)
        {
            //显示商品详细信息
            ShopItemInformationDialog sfd = new ShopItemInformationDialog();
            // The dialog receives waresid, not ShopItem.WId; if waresid was never set it gets
            // null.
            sfd.ShopItemWId = waresid;
            sfd.Show();
        }
    }
}
