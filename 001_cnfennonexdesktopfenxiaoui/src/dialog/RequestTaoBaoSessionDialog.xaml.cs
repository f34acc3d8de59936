/*
 * Lets the user authorise a Taobao account inside an embedded browser and records the resulting
 * seller profile. Construction loads the session URL into the browser. Each finished navigation is
 * checked against the fallback URL prefix. On a valid fallback, the query and decoded top
 * parameters are stored and the dialog result is set to true. The seller profile is then fetched
 * through the TOP client with the session key, turned into compact HTML-encoded XML and sent to
 * the business engine for the current user. A failed validation sets the result to false, and the
 * dialog closes in both cases. Callers read the Top_* properties after ShowDialog returns.
 */
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.utils;
using FennoNex.Common.SOA;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.ServiceDataContract.User;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Top.Api;
using Top.Api.Request;
using Top.Api.Response;
namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// RequestTaoBaoSessionDialog.xaml 的交互逻辑
    /// </summary>
    public partial class RequestTaoBaoSessionDialog : Window
    {

        GlobalHelper helper = new GlobalHelper();
        /// <summary>
        /// NavigateToStart reads this flag, so the constructor must assign it before calling
        /// NavigateToStart.
        /// </summary>
        public bool NeedLogout = false;
        /// <summary>
        /// 重新向淘宝发起登录授权重写(需先退出登录,即改变token)
        /// </summary>
        public RequestTaoBaoSessionDialog()
        {
            InitializeComponent();
            NavigateToStart();
        }

        public RequestTaoBaoSessionDialog(bool needLogout)
        {
            InitializeComponent();
            NeedLogout = needLogout;
            NavigateToStart();
        }
        private void NavigateToStart()
        {
            if (NeedLogout)
            {
                cn.fennonex.desktop.fenxiao.ui.control.WebBrowser _webBrowser = new cn.fennonex.desktop.fenxiao.ui.control.WebBrowser();
                _webBrowser.URL = new Uri(GlobalParameters.TAOBAO_LOGOUT_URL);
            }
            // The dialog's own browser starts at the session URL, and every later page is checked
            // in webBrowser_BrowserNavigated.
            webBrowser.URL = new Uri(GlobalParameters.TAOBAO_GETSESSION_URL);
        }
        /// <summary>
        /// 授权回掉Url(即浏览器跳转淘宝发起授权后,淘宝再转回指定Url)
        /// </summary>
        private Uri _TaoBaoFallbackUrl = null;
        /// <summary>
        /// Stays null until a navigation starts with the fallback prefix; it is set even if
        /// validation then fails.
        /// </summary>
        public Uri TaoBaoFallbackUrl
        {
            get { return _TaoBaoFallbackUrl; }
        }

        /// <summary>
        /// Query parameters of the validated fallback URL, such as top_session and top_appkey; null
        /// until validation succeeds.
        /// </summary>
        public Dictionary<string, string> _FallbackUrlParameters;
        /// <summary>
        /// Decoded top parameters holding visitor_id and visitor_nick; filled at the same moment as
        /// the query parameters.
        /// </summary>
        private Dictionary<string, string> _FallbackTopParameters;

        /// <summary>
        /// 授权回掉Url中头中的sessionKey
        /// </summary>
        public string Top_Session
        {
            get
            {
                try
                {
                    // Returns an empty string when the key is absent, and null while the
                    // dictionary is still unset, because ContainsKey then throws and the catch
                    // answers.
                    return _FallbackUrlParameters.ContainsKey("top_session") ? _FallbackUrlParameters["top_session"] : string.Empty;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 授权回掉Url中头中的appkey
        /// </summary>
        public string Top_AppKey
        {
            get
            {
                return _FallbackUrlParameters.ContainsKey("top_appkey") ? _FallbackUrlParameters["top_appkey"] : string.Empty;
            }
        }
        /// <summary>
        /// 授权回掉Url中头中的visitor_id(淘宝会员Id)
        /// </summary>
        public string Top_VisitorId
        {
            get
            {
                return _FallbackTopParameters.ContainsKey("visitor_id") ? _FallbackTopParameters["visitor_id"] : string.Empty;
            }
        }
        /// <summary>
        /// 授权回掉Url中头中的Nick(淘宝会员名--非淘宝店铺名称)
        /// </summary>
        public string Top_VisitorNick
        {
            get
            {
                return _FallbackTopParameters.ContainsKey("visitor_nick") ? _FallbackTopParameters["visitor_nick"] : string.Empty;
            }
        }
        /// <summary>
        /// 关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 阻止浏览器弹出右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webBrowser_BrowserContextMenuShowing(object sender, HtmlElementEventArgs e)
        {
            // Setting ReturnValue to false suppresses the browser's context menu.
            e.ReturnValue = false;
        }

        /// <summary>
        /// 浏览器跳转完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webBrowser_BrowserNavigated(object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e)
        {
            if (e.Url.AbsoluteUri.ToUpper().StartsWith(GlobalParameters.TAOBAO_FALLBACK_URL_HEAD.ToUpper()))
            {
                _TaoBaoFallbackUrl = e.Url;
                if (MireVoWebUtils.ValidateFallbackUrl(_TaoBaoFallbackUrl))
                {
                    _FallbackUrlParameters = MireVoWebUtils.GetQueryParametersFromUri(_TaoBaoFallbackUrl);
                    _FallbackTopParameters = MireVoWebUtils.DecodeTopParameters(_TaoBaoFallbackUrl);
                    // The result is set before the profile request, so a failure in the later
                    // service call does not change what the caller receives.
                    this.DialogResult = true; //true

                    ITopClient client = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET");
                    UserSellerGetRequest req = new UserSellerGetRequest();
                    // A comma-separated list of the seller fields the response should fill.
                    req.Fields = "user_id,nick,sex,seller_credit,type,has_more_pic,item_img_num,item_img_size,prop_img_num,prop_img_size,"
       + "auto_repost,promoted_type,status,alipay_bind,consumer_protection,avatar,liangpin,sign_food_seller_promise,has_shop,is_lightning_consignment,"
     + "has_sub_stock,is_golden_seller,vip_info,magazine_subscribe,vertical_market,online_gaming";
                    // Without a top_session parameter no profile is requested, but the dialog
                    // still closes with result true.
                    if (_FallbackUrlParameters != null && _FallbackUrlParameters.ContainsKey("top_session"))
                    {
                        // The session key is passed as the second argument and authorises the call
                        // for that seller.
                        UserSellerGetResponse rsp = client.Execute(req, _FallbackUrlParameters["top_session"]);
                        if (rsp.User != null)
                        {
                            // Strips the XML declaration, every CRLF and every space character
                            // wherever it appears, so the XML becomes a single compact line.
                            string msg = XMLSerializer.Serialize(rsp.User).Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "")
                                .Replace("\r\n", "")
                                 .Replace(" ", "");
                            AddUserTaobaoInfoRequest addTaobaoUser = new AddUserTaobaoInfoRequest();
                            // Token and UserName come from the engine's current context, so a user
                            // must already be logged in.
                            addTaobaoUser.Token = BusinessEngine.Default.CurrentContext.Token;
                            addTaobaoUser.UserName = cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.User.UserName;
                            // The XML markup is HTML-encoded before it is sent, so "<" travels as
                            // "&lt;".
                            addTaobaoUser.UserDetail = HttpUtility.HtmlEncode(msg);
                            try
                            {
                                // The request travels under the SERVICE_INPUT key; an exception
                                // here only shows a message, and the dialog still closes.
                                BusinessEngine.Default.Execute("USER", "ADDTAOBAOINFO", new Dictionary<string, object> { { BusinessFactor.SERVICE_INPUT, addTaobaoUser } });
                            }
                            catch (Exception exp)
                            {
                                helper.showMsg("请求处理出错Ex。", "错误：" + exp.Message);
                            }
                        }
                    }
                }
                else
                {
                    // Validation failed, so no parameters are parsed and the caller receives
                    // false.
                    this.DialogResult = false;//false
                }
                this.Close();
            }
        }
        /// <summary>
        /// 阻止浏览器弹出新窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webBrowser_BrowserNewWindow(object sender, CancelEventArgs e)
        {
            // Cancelling stops pop-ups from opening in a separate window outside the dialog.
            e.Cancel = true;
        }
        /// <summary>
        /// 由于窗体无标题栏，使用此功能拖动窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dialogInnerFrameControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
            // Marking the event handled keeps the mouse-down from reaching other handlers once the
            // drag has finished.
            e.Handled = true;
        }
    }
}
