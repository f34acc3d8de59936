// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): a
// request that also sends files.
using System.Collections.Generic;
using Top.Api.Util;

namespace Top.Api.Request
{
    public interface ITopUploadRequest<T> : ITopRequest<T> where T : TopResponse
    {
        IDictionary<string, FileItem> GetFileParameters();
    }
}
