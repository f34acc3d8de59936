/*
 * Marks a response property as a list field by extending XmlArrayAttribute. FieldKey and AllowNull
 * are views over ElementName and IsNullable, so XmlSerializer sees them, while SkipOutput is a
 * plain flag of its own.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response {
    using System;
    using System.Xml.Serialization;

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class MireVoResponseListFieldAttribute : XmlArrayAttribute {

        public String FieldKey {
            get { return ElementName; }
            set { ElementName = value; }
        }

        public Boolean AllowNull {
            get { return IsNullable; }
            set { IsNullable = value; }
        }

        private Boolean skipOutput;
        public Boolean SkipOutput {
            get { return this.skipOutput; }
            set { this.skipOutput = value; }
        }

        /// <summary>
        /// allowNull and skipOutput default to false, so only the key is required.
        /// </summary>
        public MireVoResponseListFieldAttribute(String fieldKey, Boolean allowNull = false, Boolean skipOutput = false) {
            this.FieldKey = fieldKey;
            this.AllowNull = allowNull;
            this.SkipOutput = skipOutput;
        }
    }
}
