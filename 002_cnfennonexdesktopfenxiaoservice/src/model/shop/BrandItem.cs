/*
 * One entry of a list field in a service response, read under the shoplist root element. It
 * carries company, image and user name as strings, mapped to the keys company, image and username.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.shop {
    using System;
    using System.Xml.Serialization;
    using cn.fennonex.desktop.fenxiao.service.protocol.response;

    [Serializable()]
    [XmlRoot(ElementName = "shoplist")]
    public class BrandItem : IMireVoResponseListFieldItem {

        private string company;

        /// <summary>
        /// All three fields set NeedUrlDecode in their MireVoResponseField attribute.
        /// </summary>
        [MireVoResponseField("company", typeof(string), NeedUrlDecode = true)]
        public string Company {
            get { return this.company; }
            set { this.company = value; }
        }

        private string image;

        [MireVoResponseField("image", typeof(string), NeedUrlDecode = true)]
        public string Image {
            get { return this.image; }
            set { this.image = value; }
        }

        private string userName;

        [MireVoResponseField("username", typeof(string), NeedUrlDecode = true)]
        public string UserName {
            get { return this.userName; }
            set { this.userName = value; }
        }
    }
}
