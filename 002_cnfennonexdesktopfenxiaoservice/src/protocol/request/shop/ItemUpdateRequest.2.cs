/*
 * Describes the request that changes one existing item, bound to the itemupdate service name. It
 * pairs ItemupdateResponse with shop status codes, and ItemUpdateModule sends it. Compared with
 * ItemAddRequest it adds Pid and drops scontact, subclass, posttype, tempname and temptype. Many
 * of its minimums are 0, and no property sets NeedUrlEncode.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.shop
{
    /// <summary>
    /// 更新商品信息的Request 请求分类更新的时候
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.itemupdate", "更新单个商品信息")]
    public class ItemUpdateRequest : MireVoRequest<cn.fennonex.desktop.fenxiao.service.protocol.response.shop.ItemupdateResponse, cn.fennonex.desktop.fenxiao.service.protocol.response.status.ShopResponseStatusCode>
    {

        /// <summary>
        /// Backing fields, 18 of them, one per request parameter.
        /// </summary>
        private string _userid;
        private string _token;
        private int _pid;
        private string _title;
        private decimal _inprice;
        private decimal _outprice;
        private int _num;
        private string _desc;
        private int _cid;
        private string _image;
        private string _province;
        private string _city;
        private decimal _post_fee;
        private string _color;
        private string _size;
        private string _tb_cid;
        private string _impprops;
        private string _saleprops;



        [MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}")]
        public string UserId
        {
            get { return _userid; }
            set { _userid = value; }
        }

        [MireVoRequestParameter("token", typeof(string), 32, 32, "{0}")]
        public string Token
        {
            get { return _token; }
            set { _token = value; }
        }

        /// <summary>
        /// Pid is the only key here that ItemAddRequest lacks, and it records limits of 1 to
        /// int.MaxValue.
        /// </summary>
        [MireVoRequestParameter("pid", typeof(int), 1, int.MaxValue, "{0}")]
        public int Pid
        {
            get { return _pid; }
            set { _pid = value; }
        }

        /// <summary>
        /// Title records limits of 1 to 30, against 5 to 30 with URL encoding in ItemAddRequest.
        /// </summary>
        [MireVoRequestParameter("title", typeof(string), 1, 30, "{0}")]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// InPrice, OutPrice and PostFee record a minimum of 0 here, where the add request records
        /// 1.
        /// </summary>
        [MireVoRequestParameter("inprice", typeof(decimal),  0, 32, "{0}")]
        public decimal InPrice
        {
            get { return _inprice; }
            set { _inprice = value; }
        }

        [MireVoRequestParameter("outprice", typeof(decimal),  0, 32, "{0}")]
        public decimal OutPrice
        {
            get { return _outprice; }
            set { _outprice = value; }
        }

        /// <summary>
        /// Num and Cid both record 0 to int.MaxValue.
        /// </summary>
        [MireVoRequestParameter("num", typeof(int), 0, int.MaxValue, "{0}")]
        public int Num
        {
            get { return _num; }
            set { _num = value; }
        }

        /// <summary>
        /// Desc keeps limits of 10 to 1000 but leaves NeedUrlEncode at its default of false.
        /// </summary>
        [MireVoRequestParameter("desc", typeof(string), 10, 1000, "{0}")]
        public string Desc
        {
            get { return _desc; }
            set { _desc = value; }
        }

        [MireVoRequestParameter("cid", typeof(int), 0, int.MaxValue, "{0}")]
        public int Cid
        {
            get { return _cid; }
            set { _cid = value; }
        }

        /// <summary>
        /// Image, Province and City keep the same limits as in ItemAddRequest.
        /// </summary>
        [MireVoRequestParameter("image", typeof(string), 5, 100, "{0}")]
        public string Image
        {
            get { return _image; }
            set { _image = value; }
        }

        [MireVoRequestParameter("province", typeof(string), 2, 3, "{0}")]
        public string Province
        {
            get { return _province; }
            set { _province = value; }
        }

        [MireVoRequestParameter("city", typeof(string), 2, 10, "{0}")]
        public string City
        {
            get { return _city; }
            set { _city = value; }
        }

        [MireVoRequestParameter("post_fee", typeof(decimal), 0, 32, "{0}")]
        public decimal PostFee
        {
            get { return _post_fee; }
            set { _post_fee = value; }
        }

        /// <summary>
        /// Color, Size, TbCid, Impprops and Saleprops each record limits of 0 to 20.
        /// </summary>
        [MireVoRequestParameter("color", typeof(string), 0, 20,"{0}")]
        public string Color
        {
            get { return _color; }
            set { _color = value; }
        }

        [MireVoRequestParameter("size", typeof(string), 0, 20, "{0}")]
        public string Size
        {
            get { return _size; }
            set { _size = value; }
        }

        [MireVoRequestParameter("tb_cid", typeof(string), 0, 20, "{0}")]
        public string TbCid
        {
            get { return _tb_cid; }
            set { _tb_cid = value; }
        }

        [MireVoRequestParameter("impprops", typeof(string), 0, 20, "{0}")]
        public string Impprops
        {
            get { return _impprops; }
            set { _impprops = value; }
        }

        [MireVoRequestParameter("saleprops", typeof(string), 0, 20, "{0}")]
        public string Saleprops
        {
            get { return _saleprops; }
            set { _saleprops = value; }
        }
    }

}
