using System;

using cn.fennonex.desktop.fenxiao.service.model.user;

namespace cn.fennonex.desktop.fenxiao.service.business.module
{
	/// <summary>
	/// 业务模块特性
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class BusinessModuleAttribute : Attribute
    {
		/// <summary>
		/// 获取或设置执行该操作所需的用户级别
		/// </summary>
		public UserLevel UserLevel { get; set; }
		/// <summary>
		/// 获取或设置所属源区域
		/// </summary>
        public Type BlockType { get; set; }
		/// <summary>
		/// 获取或设置该功能可执行的名称
		/// </summary>
		public String Name { get; set; }
        /// <summary>
        /// 获取或设置功能描述
        /// </summary>
        public String Description { get; set; }
        /// <summary>
        /// 是否允许多重实例存在
        /// </summary>
        public Boolean AllowMultipleInstance { get; set; }
    }


}
