// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): a
// request names its API and hands over its parameters; T is the class its answer is read into.
using System.Collections.Generic;

namespace Top.Api.Request
{
    public interface ITopRequest<T> where T : TopResponse
    {
        string GetApiName();

        IDictionary<string, string> GetParameters();
    }
}
