/*
 * Shows one recommended brand as a clickable item. Assigning ShopBrand runs OnShopBrandChanged,
 * which copies the brand's Company into the text block and stores its UserName in BrandOwner.
 * Clicking the button raises BrandItemNavigated with a BrandItemNavigateEventArgs that carries
 * that stored owner name, so subscribers get the owner without reading the bound object again.
 */
using FennoNex.Material.DomainModule.Wares;
using System;
using System.Windows;
using System.Windows.Controls;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// RecommendBrandItemControl.xaml 的交互逻辑
    /// </summary>
    public partial class RecommendBrandItemControl : UserControl
    {
        public RecommendBrandItemControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Backing field for BrandOwner. It is set from the brand's UserName whenever a non-null
        /// ShopBrand is assigned, and it stays null until then.
        /// </summary>
        private string _itemUserName;

        public string BrandOwner
        {
            get { return _itemUserName; }
            set { _itemUserName = value; }
        }

        /// <summary>
        /// Brand：在创品牌搜索后推荐的品牌浏览控件
        /// </summary>
        public static readonly DependencyProperty ShopBrandProperty =
            DependencyProperty.Register("ShopBrand", typeof(BrandRecommandInfo), typeof(RecommendBrandItemControl),
                                         new PropertyMetadata((BrandRecommandInfo)null, OnShopBrandChanged));

        /// <summary>
        /// 设置属性获取器
        /// </summary>
        public BrandRecommandInfo ShopBrand
        {
            get
            {
                // The registered default is null, so this returns null until a brand is assigned.
                return GetValue(ShopBrandProperty) as BrandRecommandInfo;
            }
            set
            {
                SetValue(ShopBrandProperty, value);
            }
        }

        //品牌推荐类通知事件
        public event EventHandler<BrandItemNavigateEventArgs> BrandItemNavigated;

        //品牌推荐类通知
        protected virtual void OnBrandItemNavigated()
        {
            // Raising is skipped when there are no subscribers. The payload is BrandOwner, which
            // is still null if no ShopBrand was ever set.
            if (this.BrandItemNavigated != null)
            {
                this.BrandItemNavigated(this, new BrandItemNavigateEventArgs(this.BrandOwner));
            }
        }

        /// <summary>
        /// 品牌推荐按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonActive_Click(object sender, RoutedEventArgs e)
        {
            OnBrandItemNavigated();
        }

        /// <summary>
        /// 改变回调事件
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        static void OnShopBrandChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is RecommendBrandItemControl)
            {
                RecommendBrandItemControl itemControl = obj as RecommendBrandItemControl;
                // Assigning null leaves the previous text and owner in place, so clearing
                // ShopBrand does not blank the item.
                if (args.NewValue != null && args.NewValue is BrandRecommandInfo)
                {
                    BrandRecommandInfo newInfo = args.NewValue as BrandRecommandInfo;
                    itemControl.textBlock.Text = newInfo.Company;
                    itemControl.BrandOwner = newInfo.UserName;
                }
            }
        }
    }
    /// <summary>
    /// Event payload that carries the owner name given to the constructor.
    /// </summary>
    public class BrandItemNavigateEventArgs : EventArgs
    {
        public BrandItemNavigateEventArgs(string _name)
        {
            this.BrandOwner = _name;
        }

        public string BrandOwner
        {
            get;
            set;
        }
    }
}
