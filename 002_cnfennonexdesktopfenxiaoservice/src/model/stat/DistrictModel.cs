namespace cn.fennonex.desktop.fenxiao.service.model.stat
{
    /// <summary>
    /// 区县及其邮政编码
    /// </summary>
    public class DistrictModel
    {
        /// <summary>区县名称</summary>
        public string Name { get; set; }

        /// <summary>邮政编码</summary>
        public string Zip { get; set; }
    }
}
