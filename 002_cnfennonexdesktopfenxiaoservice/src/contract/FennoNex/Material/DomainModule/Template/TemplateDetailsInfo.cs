/*
 * One freight rule row; the quantities are kept as strings, while the fees are decimals.
 */
namespace FennoNex.Material.DomainModule.Template
{
    /// <summary>
    /// 运费模板的一行：运送方式、目的地、首件（重）与续件（重）的数量和费用
    /// </summary>
    public class TemplateDetailsInfo
    {
        public string Tid { get; set; }

        /// <summary>
        /// Holds a PostTypeEnum number as text, for example "2" for Express.
        /// </summary>
        public string Service_type { get; set; }

        public string Destination { get; set; }

        public string Start_standard { get; set; }

        public decimal Start_fee { get; set; }

        public string Add_standard { get; set; }

        public decimal Add_fee { get; set; }
    }
}
