// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the
// client interface the project's code holds its clients by.
namespace Top.Api
{
    public interface ITopClient
    {
        /// <summary>Sends the request with the seller's session and returns its parsed answer.</summary>
        T Execute<T>(Top.Api.Request.ITopRequest<T> request, string session) where T : TopResponse, new();
    }
}
