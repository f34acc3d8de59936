// Stand-in for the Taobao open-platform SDK's client interfaces (outside code, not served by any registry here).
using System.Collections.Generic;
using Top.Api.Util;

namespace Top.Api
{
    public interface ITopClient
    {
        T Execute<T>(ITopRequest<T> request, string session) where T : TopResponse, new();
    }

    /// <summary>One call of the open platform: its method name and its text parameters.</summary>
    public interface ITopRequest<T> where T : TopResponse
    {
        string GetApiName();

        IDictionary<string, string> GetParameters();
    }

    /// <summary>A call that also sends files.</summary>
    public interface ITopUploadRequest<T> : ITopRequest<T> where T : TopResponse
    {
        IDictionary<string, FileItem> GetFileParameters();
    }
}
