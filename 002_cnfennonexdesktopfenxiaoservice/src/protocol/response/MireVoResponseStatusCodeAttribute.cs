/*
 * Attaches to a field an error flag, a numeric status code, a description and a TokenReset flag,
 * with at most one such attribute per field.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response {
    using System;

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class MireVoResponseStatusCodeAttribute : Attribute {

        private bool isError;

        public bool IsError {
            get { return this.isError; }
            set { this.isError = value; }
        }

        private string description;

        public string Description {
            get { return this.description; }
            set { this.description = value; }
        }

        private int statusCode;

        public int StatusCode {
            get { return this.statusCode; }
            set { this.statusCode = value; }
        }

        /// <summary>
        /// Backs TokenReset. The constructor sets it to false, so only the named property in an
        /// attribute usage can make it true.
        /// </summary>
        private bool tokenRest;

        public bool TokenReset {
            get { return this.tokenRest; }
            set { this.tokenRest = value; }
        }

        /// <summary>
        /// The positional arguments are isError, statusCode and description, in that order.
        /// </summary>
        public MireVoResponseStatusCodeAttribute(Boolean isError, int statusCode, string description) {
            IsError = isError;
            StatusCode = statusCode;
            Description = description;
            TokenReset = false;
        }
    }
}
