namespace cn.fennonex.desktop.fenxiao.service.business.block
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    using cn.fennonex.desktop.fenxiao.service.business;
    using cn.fennonex.desktop.fenxiao.service.business.module;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol;
    using cn.fennonex.desktop.fenxiao.service.protocol.request;

    /// <summary>
    /// 业务功能块. 
    /// Business block.
    /// </summary>
    public abstract class BusinessBlock : BusinessPart
    {
        /// <summary>
        /// 模块池.
        /// Modules pool.
        /// </summary>
        private IDictionary<string, BusinessModule> modulesPool;

        /// <summary>
        /// Initializes a new instance of the BusinessBlock class.
        /// 初始化 BusinessBlock 类 的新实例.
        /// </summary>
        internal BusinessBlock()
        {
            // The pool starts empty, so lookups throw until the modules are registered through the
            // indexer or the setter.
            ModulesPool = new Dictionary<string, BusinessModule>();
        }

        /// <summary>
        /// Gets or sets 模块池.
        /// Modules pool.
        /// </summary>
        public IDictionary<string, BusinessModule> ModulesPool
        {
            get { return modulesPool; }
            set { modulesPool = value; }
        }

        /// <summary>
        /// 模块池的索引器 [按模块名].
        /// Indexer of modules pool [by module name].
        /// </summary>
        /// <param name="index">
        /// 索引名.
        /// Index name.
        /// </param>
        /// <returns>
        /// 业务模块.
        /// Business module.
        /// </returns>
        public BusinessModule this[string index]
        {
            // A missing name is reported through OnException before the exception is thrown, so
            // callers see both the report and the throw.
            get
            {
                if (ModulesPool.ContainsKey(index))
                {
                    return ModulesPool[index];
                }
                else
                {
                    // The exception is a NullReferenceException, not a KeyNotFoundException, so
                    // catch blocks must match that type.
                    Exception e = new NullReferenceException(string.Format("Business Module {0} not found", index));
                    this.OnException(e, e.Message, this);
                    throw e;
                }
            }

            // Assigning to an existing name replaces its module, and duplicates never throw. A
            // null value is stored as it is.
            set
            {
                if (ModulesPool.ContainsKey(index))
                {
                    ModulesPool.Remove(index);
                }

                ModulesPool.Add(index, value);
            }
        }

        /// <summary>
        /// Gets a business block attribute.
        /// </summary>
        public BusinessBlockAttribute BlockInfo
        {
            get
            {
                // This reads attributes from the runtime type, so a subclass reports its own
                // BusinessBlockAttribute, for example "SHOP" for ShopBlock.
                Type blockType = this.GetType();
                foreach (object attribute in Attribute.GetCustomAttributes(blockType))
                {
                    if (attribute is BusinessBlockAttribute)
                    {
                        return attribute as BusinessBlockAttribute;
                    }
                }
                // This is null when the concrete block has no BusinessBlockAttribute, so callers
                // must check for it.
                return null;
            }
        }                
    }

    /// <summary>
    /// 商品相关业务功能模块功能块.
    /// Shop operation related module block.
    /// </summary>
    [BusinessBlockAttribute(Name = "SHOP", UserLevel = UserLevel.LOGON, Description = "商品业务块")]
    public class ShopBlock : BusinessBlock
    {
    }
}
