/*
 * Sign reply read from XML under softinfo; GetStatusCode casts the base Status value to
 * SoftResponseStatusCode.
 */
using System;
using System.Xml.Serialization;

using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.soft
{
	[Serializable]
	[XmlRoot("softinfo")]
	public class SignResponse : MireVoResponse<SoftResponseStatusCode>
	{
		public override SoftResponseStatusCode GetStatusCode()
		{
			return (SoftResponseStatusCode)Status;
		}
	}
}
