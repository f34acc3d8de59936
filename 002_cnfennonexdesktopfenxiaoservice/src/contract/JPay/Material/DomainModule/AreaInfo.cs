/*
 * Plain records for area lookups: provinces and cities carry an int ID and a name, and districts
 * add a postal code held as a string.
 */
namespace JPay.Material.DomainModule
{
    /// <summary>省份</summary>
    public class ProvinceInfo
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>城市</summary>
    public class CityInfo
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>区县及其邮政编码</summary>
    public class DistrictInfo
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Zip { get; set; }
    }
}
