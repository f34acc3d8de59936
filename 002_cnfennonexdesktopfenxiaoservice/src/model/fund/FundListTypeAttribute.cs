/*
 * Tags a field, at most once, with a numeric type code and a description. The constructor fills
 * both, and both stay settable afterwards.
 */
using System;

namespace cn.fennonex.desktop.fenxiao.service.model.fund
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class FundListTypeAttribute:Attribute
    {
        #region ATTR

        private string _description;

        /// <summary>
        /// 资金明细对账类型 详细解释
        /// </summary>
        public string Description
        {
            get { return this._description; }
            set { this._description = value; }
        }

        private int _typecode;

        public int TypeCode
        {
            get { return this._typecode; }
            set { this._typecode = value; }
        }
        #endregion

        #region CTOR
        /// <summary>
        /// Both values are stored as given. Nothing rejects a null description or a code that
        /// another field also uses.
        /// </summary>
        public FundListTypeAttribute(int typeCode, string description)
        {
            TypeCode = typeCode;

            Description = description;
        }
        #endregion
    }
}
