/*
 * Marks an enum field with an integer type code and a text description. AttributeUsage restricts
 * it to fields, with at most one per field.
 */
using System;
namespace cn.fennonex.desktop.fenxiao.service.model.activecode
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class ActiveCodeTypeAttribute : Attribute
    {
        public String Description { get; set; }
        public int TypeCode { get; set; }
        public ActiveCodeTypeAttribute(int typeCode, String description)
        {
            this.TypeCode = typeCode;
            this.Description = description;
        }
    }
}
