/*
 * Describes the request that publishes a new item, bound to the itemadd service name. It pairs
 * ItemaddResponse with shop status codes. Each of its 22 properties carries a
 * MireVoRequestParameter attribute. That attribute records the parameter key, its declared type, a
 * minimum and a maximum, and the format "{0}". Named arguments override only the flags they set,
 * and every other flag keeps its constructor default.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.shop
{
    /// <summary>
    /// 商品上架的Request
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.itemadd", "发布一个新商品")]
    public class ItemAddRequest : MireVoRequest<cn.fennonex.desktop.fenxiao.service.protocol.response.shop.ItemaddResponse, cn.fennonex.desktop.fenxiao.service.protocol.response.status.ShopResponseStatusCode>
    {

        /// <summary>
        /// One backing field for each request parameter below, in the same order.
        /// </summary>
        private string _userid;
        private string _token;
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
        private string _scontact;
        private int _subclass;
        private int _posttype;
        private string _tempname;
        private int _temptype;

        /// <summary>
        /// Records the key userid, with 1 as the minimum and 7 as the maximum.
        /// </summary>
        [MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}")]
        public string UserId 
        { 
            get { return _userid;} 
            set { _userid = value;} 
        }

        /// <summary>
        /// Minimum and maximum are both 32.
        /// </summary>
        [MireVoRequestParameter("token", typeof(string), 32, 32, "{0}")]
        public string Token 
        { 
            get { return _token;} 
            set { _token = value;} 
        }

        /// <summary>
        /// Title records limits of 5 to 30 and sets NeedUrlEncode. Title and Desc are the only two
        /// parameters in this class with that flag.
        /// </summary>
        [MireVoRequestParameter("title", typeof(string), 5, 30, "{0}", NeedUrlEncode = true)]
        public string Title 
        { 
            get { return _title;} 
            set { _title = value;} 
        }

        /// <summary>
        /// InPrice, OutPrice and PostFee each record the decimal type with limits of 1 to 32.
        /// </summary>
        [MireVoRequestParameter("inprice", typeof(decimal), 1, 32, "{0}")]
        public decimal InPrice 
        { 
            get { return _inprice;} 
            set { _inprice = value;} 
        }

        [MireVoRequestParameter("outprice", typeof(decimal), 1, 32, "{0}")]
        public decimal OutPrice 
        { 
            get { return _outprice;} 
            set { _outprice = value;} 
        }

        /// <summary>
        /// For this int the recorded minimum and maximum are 1 and 10000.
        /// </summary>
        [MireVoRequestParameter("num", typeof(int), 1, 10000, "{0}")]
        public int Num 
        { 
            get { return _num;} 
            set { _num = value;} 
        }

        /// <summary>
        /// Desc records limits of 10 to 1000 and also asks for URL encoding.
        /// </summary>
        [MireVoRequestParameter("desc", typeof(string), 10, 1000, "{0}",NeedUrlEncode = true)]
        public string Desc 
        { 
            get { return _desc;} 
            set { _desc = value;} 
        }

        /// <summary>
        /// Cid records 1 as both its minimum and its maximum.
        /// </summary>
        [MireVoRequestParameter("cid", typeof(int), 1, 1, "{0}")]
        public int Cid 
        { 
            get { return _cid;} 
            set { _cid = value;} 
        }

        /// <summary>
        /// Image records limits of 5 to 100.
        /// </summary>
        [MireVoRequestParameter("image", typeof(string), 5, 100, "{0}")]
        public string Image 
        { 
            get { return _image;} 
            set { _image = value;} 
        }

        /// <summary>
        /// Province records limits of 2 to 3, and City records limits of 2 to 10.
        /// </summary>
        [MireVoRequestParameter("province", typeof(string), 2, 3, "{0}")]
        public string Province 
        { 
            get { return _province;} 
            set { _province = value;} 
        }

        [MireVoRequestParameter("city", typeof(string), 2, 10, "{0}")]
        public string City 
        { 
            get { return _city;} 
            set { _city = value;} 
        }
        
        [MireVoRequestParameter("post_fee", typeof(decimal), 1, 32, "{0}")]
        public decimal PostFee 
        { 
            get { return _post_fee;} 
            set { _post_fee = value;} 
        }

        /// <summary>
        /// Color, Size, TbCid, Impprops and Saleprops all record limits of 1 to 20.
        /// </summary>
        [MireVoRequestParameter("color", typeof(string), 1, 20, "{0}")]
        public string Color 
        { 
            get { return _color;} 
            set { _color = value;} 
        }

        [MireVoRequestParameter("size", typeof(string), 1, 20, "{0}")]
        public string Size 
        { 
            get { return _size;} 
            set { _size = value;} 
        }

        [MireVoRequestParameter("tb_cid", typeof(string), 1, 20, "{0}")]
        public string TbCid 
        { 
            get { return _tb_cid;} 
            set { _tb_cid = value;} 
        }
        
        [MireVoRequestParameter("impprops", typeof(string), 1, 20, "{0}")]
        public string Impprops 
        { 
            get { return _impprops;} 
            set { _impprops = value;} 
        }

        [MireVoRequestParameter("saleprops", typeof(string), 1, 20, "{0}")]
        public string Saleprops 
        { 
            get { return _saleprops;} 
            set { _saleprops = value;} 
        }

        /// <summary>
        /// SContact records limits of 2 to 40.
        /// </summary>
        [MireVoRequestParameter("scontact", typeof(string), 2, 40, "{0}")]
        public string SContact 
        { 
            get { return _scontact;} 
            set { _scontact = value;} 
        }

        /// <summary>
        /// SubClass, PostType and TempType each record the int type with limits of 1 to 2.
        /// </summary>
        [MireVoRequestParameter("subclass", typeof(int), 1, 2, "{0}")]
        public int SubClass 
        { 
            get { return _subclass;} 
            set { _subclass = value;} 
        }

        [MireVoRequestParameter("posttype", typeof(int), 1, 2, "{0}")]
        public int PostType 
        { 
            get { return _posttype;} 
            set { _posttype = value;} 
        }

        /// <summary>
        /// TempName is the only parameter in this class with a minimum of 0.
        /// </summary>
        [MireVoRequestParameter("tempname", typeof(string), 0, 10, "{0}")]
        public string TempName 
        { 
            get { return _tempname;} 
            set { _tempname = value;} 
        }

        [MireVoRequestParameter("temptype", typeof(int), 1, 2, "{0}")]
        public int TempType 
        { 
            get { return _temptype;} 
            set { _temptype = value;} 
        }

    }


}
