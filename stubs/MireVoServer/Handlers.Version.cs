// Stand-in for the platform server (the MireVo API), which can't be had: the client version check.
// The current version is the one this server was set up with; a client on another version is
// told where the new package lies on this machine.
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;

namespace MireVoServer
{
    internal partial class Handlers
    {
        /// <summary>The version that the client is asked to run.</summary>
        public const string ClientVersion = "1.0.0";

        private CurrentVersionResponse CurrentVersion(Form f)
        {
            var r = new CurrentVersionResponse { VersionNo = ClientVersion };
            if (f["version"] != ClientVersion)
            {
                r.DownloadURL = Enc(S.BaseUrl + "/download/" + ClientVersion);
            }
            return Set(r, UserResponseStatusCode.REQUEST_SUCCESS);
        }
    }
}
