/*
 * One shipping-fee rule as XML: binding goes by the snake_case XmlElement names, not the property
 * names, so renaming a property leaves the XML unchanged. Both standards stay strings, while both
 * fees deserialize as decimal.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.shop
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// 运费模板的一条运费：运送方式（pst 平邮、ems、kd 快递）、地区（0 为全国默认，否则为逗号分隔的地区编号）、
    /// 首件（首重）与续件（续重）及其运费
    /// </summary>
    [Serializable]
    public class TemplateInfo
    {
        [XmlElement("service_type")]
        public string Service_type { get; set; }

        [XmlElement("destination")]
        public string Destination { get; set; }

        [XmlElement("start_standard")]
        public string StartStandardString { get; set; }

        [XmlElement("start_fee")]
        public decimal Staret_fee { get; set; }

        [XmlElement("add_standard")]
        public string AddStandardString { get; set; }

        [XmlElement("add_fee")]
        public decimal Add_fee { get; set; }
    }
}
