/*
 * A WPF user control that lets the user pick a coupon from a combo box whose list is loaded lazily
 * through the business engine. Focusing the combo box while it has no list submits a
 * USER/VIEWCOUPON request. The engine then raises start, finish and error events, which the three
 * attributed handlers run on the UI thread through Dispatcher.BeginInvoke. The start handler
 * disables the control, the finish handler re-enables it and fills the list, and the error handler
 * clears the list and sets a tooltip. Picking an item copies its coupon code into the text box.
 */
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using FennoNex.Material.DomainModule;
using FennoNex.Material.ServiceDataContract.User;
using FennoNex.Material.ServiceDataContract;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    public partial class ViewCouponControl : UserControl, IBusinessEventHandler
    {
        private GlobalHelper helper = new GlobalHelper();
        public ViewCouponControl()
        {
            InitializeComponent();
            // Registers this instance with the engine so the attributed handlers below receive
            // VIEWCOUPON events; DeatchHandlers reverses it.
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }
        [BusinessEventHandler("USER", "VIEWCOUPON", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void USER_UPDATEPWD_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            //参考：http://kb.cnblogs.com/page/156874/
            Dispatcher.BeginInvoke(
                  new BusinessExceptionDelegate(delegate(object obj, BusinessExceptionEventArgs arg)
                  {
                      // Events for requests whose executor is not this control are ignored.
                      if (object.Equals(arg.CurrentExecutor, this))
                      {
                          this.comboCouponCode.ToolTip = "查询失败，请刷新后重试";
                          // Clearing ItemsSource lets the next GotFocus run the query again,
                          // because the focus handler loads only while ItemsSource is null.
                          this.comboCouponCode.ItemsSource = null;
                          this.helper.showMsg("提示", arg.TraceException.Message);
                      }
                  }), sender, args);
        }
        [BusinessEventHandler("USER", "VIEWCOUPON", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void USER_UPDATEPWD_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            //参考：http://kb.cnblogs.com/page/156874/
            Dispatcher.BeginInvoke(
                  new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
                  {
                      // The engine returns the service reply in its results dictionary under the
                      // SERVICE_RESPONSE key.
                      GetCouponListResponse rsp = arg.Results[BusinessFieldName.SERVICE_RESPONSE] as GetCouponListResponse;
                      this.IsEnabled = true;
                      this.comboCouponCode.ToolTip = null;
                      // Wrapping the list in a new collection replaces any earlier items, and a
                      // non-null ItemsSource stops GotFocus from querying again.
                      this.comboCouponCode.ItemsSource = new ObservableCollection<CouponInfo>(rsp.CouponList);
                      // With this path, SelectedValue yields the chosen coupon's code, which the
                      // selection handler copies to the text box.
                      this.comboCouponCode.SelectedValuePath = "CouponCode";
                      this.comboCouponCode.DisplayMemberPath = "CouponDetails";
                  }), sender, args);
        }
        [BusinessEventHandler("USER", "VIEWCOUPON", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void USER_UPDATEPWD_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            //参考：http://kb.cnblogs.com/page/156874/
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(object obj, BusinessModuleExecuteEventArgs arg)
            {
                if (object.Equals(arg.CurrentExecutor, this))
                {
                    this.IsEnabled = false;
                }
            }), sender, args);
        }

        private void comboCouponCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedValue is null when the selection is cleared, for example after ItemsSource
            // is reset; the text box then keeps its last code.
            if (null != this.comboCouponCode.SelectedValue)
            {
                this.txtCouponCode.Text = this.comboCouponCode.SelectedValue.ToString();
            }
        }
        public class CurCouponItem
        {
            /// <summary>
            /// 优惠券码
            /// </summary>
            public string CouponCode { get; set; }
            /// <summary>
            /// 可使用对象详细信息
            /// </summary>
            public string CouponDetailsString { get; set; }
            /// <summary>
            /// 金额
            /// </summary>
            public string Amount { get; set; }
            /// <summary>
            /// 类型
            /// </summary>
            public int TypeInt { get; set; }
        }

        private void comboCouponCode_GotFocus(object sender, RoutedEventArgs e)
        {
            // The list is fetched once per load; later focus events reuse the filled ItemsSource.
            if (null == this.comboCouponCode.ItemsSource)
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                GetCouponListRequest req = new GetCouponListRequest();
                req.couponType = 4;
                req.Status = 0;
                // Page 1 with a page size of 65535 asks for the whole list in a single page.
                req.PageIndex = 1;
                req.PageSize = 65535;
                req.Token = BusinessEngine.Default.CurrentContext.Token;
                req.UserName = BusinessEngine.Default.CurrentContext.UserName;
                // The engine reads the request from the input dictionary under the SERVICE_INPUT
                // key.
                dic.Add(BusinessFactor.SERVICE_INPUT, req);
                //异步执行获取优惠券列表数据
                BusinessEngine.Default.Execute("USER", "VIEWCOUPON", dic, null);
            }
        }
    }
}
