namespace cn.fennonex.desktop.fenxiao.service.business.block
{
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using System;
    
/**
 * 业务块
 */
    public class BusinessBlockAttribute : Attribute
    {
        /**
         * 获取或设置块名称
         */
        
        public string Name { set; get; }

        /**
         * 获取或设置块权限
         */
        public UserLevel UserLevel { set; get; }

        /**
         * 获取或设置块描述
         */
        public string Description { set; get; }
    }
}
