/*
 * Request and reply pairs for walking the area hierarchy one level at a time. Provinces come
 * first, then the cities of a chosen ProvinceID, then the districts of a chosen ProvinceID and
 * CityID. Each request carries Token and UserName. The reply lists have no initializer, so they
 * stay null until the service fills them.
 */
using System.Collections.Generic;
using JPay.Material.DomainModule;

namespace JPay.Material.ServiceDataContract
{
    /// <summary>省份列表请求</summary>
    public class GetProvinceListRequest
    {
        public string Token { get; set; }
        public string UserName { get; set; }
    }

    /// <summary>省份列表应答</summary>
    public class GetProvinceListResponse
    {
        public List<ProvinceInfo> ProvinceList { get; set; }
    }

    /// <summary>一个省份的城市列表请求</summary>
    public class GetCityListRequest
    {
        public int ProvinceID { get; set; }
        public string Token { get; set; }
        public string UserName { get; set; }
    }

    /// <summary>城市列表应答</summary>
    public class GetCityListResponse
    {
        public List<CityInfo> CityList { get; set; }
    }

    /// <summary>一个城市的区县列表请求</summary>
    public class GetDistrictListRequest
    {
        public int ProvinceID { get; set; }
        public int CityID { get; set; }
        public string Token { get; set; }
        public string UserName { get; set; }
    }

    /// <summary>区县列表应答</summary>
    public class GetDistrictListResponse
    {
        public List<DistrictInfo> DistrictList { get; set; }
    }
}
