namespace cn.fennonex.desktop.fenxiao.service.model.shop
{
    /// <summary>
    /// 运费模板的一行：运送方式、目的地、首件与续件的数量（文字）和费用
    /// </summary>
    public class TemplateInfo
    {
        public string Service_type { get; set; }

        public string Destination { get; set; }

        public string StartStandardString { get; set; }

        public decimal Staret_fee { get; set; }

        public string AddStandardString { get; set; }

        public decimal Add_fee { get; set; }
    }
}
