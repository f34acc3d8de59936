/*
 * One item-update call is described here: the class attribute supplies the service name used to
 * build the URL, and each public property maps to one posted form key with its expected type and
 * format string. MireVoRequest.Parameters reads these attributes by reflection when the request
 * executes. The properties are plain wrappers over backing fields, so all checking happens at send
 * time. The reply is parsed into ItemupdateResponse, with ShopResponseStatusCode as its status
 * type.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.shop
{
  /// <summary>
  /// ServiceName matches only this exact attribute type; without it, Execute throws
  /// TypeLoadException before anything is posted.
  /// </summary>
  [MireVoRequest("cn.fennonex.api.itemupdate", "更新单个商品信息")]
  public class ItemUpdateRequest : MireVoRequest<ItemupdateResponse, ShopResponseStatusCode>
  {
    /// <summary>
    /// Numeric fields default to zero, so an int or decimal that is never assigned is still posted
    /// as "0", unless an int equals its attribute's Int32Null value.
    /// </summary>
    private string userid;
    private string token;
    private string wid;
    private string owner;
    private string title;
    private decimal inprice;
    private decimal outprice;
    private int num;
    private string desc;
    private int cid;
    private string image;
    private string province;
    private string city;
    private string postfee;
    private string color;
    private string size;
    private string scontact;
    private int subClass;
    private int postType;
    private string tempName;
    private int tempType;

    [MireVoRequestParameter("userid", typeof (string), 1, 7, "{0}")]
    public string UserId
    {
      get { return userid; }
      set { userid = value; }
    }

    [MireVoRequestParameter("token", typeof (string), 32, 32, "{0}")]
    public string Token
    {
      get { return token; }
      set { token = value; }
    }

    [MireVoRequestParameter("wid", typeof (string), 17, 25, "{0}")]
    public string WId
    {
      get { return wid; }
      set { wid = value; }
    }

    /// <summary>
    ///   如果当前是采购商表示货主userid; 如果当前是货主表示店铺名称
    /// </summary>
    [MireVoRequestParameter("owner", typeof (string), 2, 16, "{0}", AllowNull = true)]
    public string Owner
    {
      // AllowNull on this property's attribute lets a null Owner pass the null check in
      // Parameters, and the key is then posted as an empty string unless the attribute also skips
      // nulls.
      get { return owner; }
      set { owner = value; }
    }

    /// <summary>
    ///   必须字段
    /// </summary>
    [MireVoRequestParameter("title", typeof (string), 5, 30, "{0}")]
    public string Title
    {
      get { return title; }
      set { title = value; }
    }

    /// <summary>
    ///   成本价(采购商必填)；如果是货主，表示货主价格,资金流向
    /// </summary>
    [MireVoRequestParameter("inprice", typeof (decimal), 1, 32, "{0}")]
    public decimal InPrice
    {
      // Being a decimal, this value is not subject to the Int32Null skip in Parameters; the
      // invariant "{0}" format gives text such as "99.9", and an unset price is sent as "0".
      get { return inprice; }
      set { inprice = value; }
    }

    /// <summary>
    ///   终端价(采购商必填);如果是货主，表示采购商代理价格
    /// </summary>
    [MireVoRequestParameter("outprice", typeof (decimal), 1, 32, "{0}")]
    public decimal OutPrice
    {
      get { return outprice; }
      set { outprice = value; }
    }

    /// <summary>
    ///   商品数量(1-10000)
    /// </summary>
    [MireVoRequestParameter("num", typeof (int), 1, 10000, "{0}")]
    public int Num
    {
      get { return num; }
      set { num = value; }
    }

    /// <summary>
    ///   详细描述
    /// </summary>
    [MireVoRequestParameter("desc", typeof (string), 10, 1000, "{0}")]
    public string Desc
    {
      get { return desc; }
      set { desc = value; }
    }

    /// <summary>
    ///   类型： 1：推送到产品库 2：共享到采购商，3只属于店铺 如果传统方式只传一个店铺，其他的字段都传0
    /// </summary>
    [MireVoRequestParameter("cid", typeof (int), 1, 1, "{0}")]
    public int Cid
    {
      get { return cid; }
      set { cid = value; }
    }

    /// <summary>
    ///   图片路劲
    /// </summary>
    [MireVoRequestParameter("image", typeof (string), 5, 100, "{0}")]
    public string Image
    {
      get { return image; }
      set { image = value; }
    }

    /// <summary>
    ///   省份
    /// </summary>
    [MireVoRequestParameter("province", typeof (string), 2, 3, "{0}")]
    public string Province
    {
      get { return province; }
      set { province = value; }
    }

    /// <summary>
    ///   市
    /// </summary>
    [MireVoRequestParameter("city", typeof (string), 2, 10, "{0}")]
    public string City
    {
      get { return city; }
      set { city = value; }
    }

    /// <summary>
    ///   邮费
    /// </summary>
    [MireVoRequestParameter("post_fee", typeof (string), 1, 32, "{0}")]
    public string PostFee
    {
      // PostFee is carried as a string, so no numeric formatting applies and the text is posted
      // exactly as set after the length and pattern checks.
      get { return postfee; }
      set { postfee = value; }
    }

    /// <summary>
    ///   颜色
    /// </summary>
    [MireVoRequestParameter("color", typeof (string), 1, 20, "{0}")]
    public string Color
    {
      get { return color; }
      set { color = value; }
    }

    /// <summary>
    ///   规格
    /// </summary>
    [MireVoRequestParameter("size", typeof (string), 1, 20, "{0}")]
    public string Size
    {
      get { return size; }
      set { size = value; }
    }

    /// <summary>
    ///   商品联系
    /// </summary>
    [MireVoRequestParameter("scontact", typeof (string), 2, 40, "{0}")]
    public string SContact
    {
      get { return scontact; }
      set { scontact = value; }
    }

    /// <summary>
    ///   子分类
    /// </summary>
    [MireVoRequestParameter("subclass", typeof (int), 1, 2, "{0}")]
    public int SubClass
    {
      get { return subClass; }
      set { subClass = value; }
    }

    /// <summary>
    ///   商品规格类型1089/普通类型0
    /// </summary>
    [MireVoRequestParameter("posttype", typeof (int), 1, 2, "{0}")]
    public int PostType
    {
      get { return postType; }
      set { postType = value; }
    }

    /// <summary>
    ///   运费模板名称
    /// </summary>
    [MireVoRequestParameter("tempname", typeof (string), 0, 10, "{0}")]
    public string TempName
    {
      // TempName is a string, so a null value follows the attribute's null rules in Parameters;
      // the Int32Null check applies only to int parameters.
      get { return tempName; }
      set { tempName = value; }
    }

    /// <summary>
    ///   1自提，2快送
    /// </summary>
    [MireVoRequestParameter("temptype", typeof (int), 1, 2, "{0}")]
    public int TempType
    {
      get { return tempType; }
      set { tempType = value; }
    }
  }
}
