/*
 * Maps error codes to display text through one shared instance; the text is the code itself.
 */
namespace FennoNex.Common
{
    /// <summary>
    /// 错误码的说明文字
    /// </summary>
    public class ErrorCodeManager
    {
        /// <summary>
        /// Created when the type initializes, so Instance is never null.
        /// </summary>
        private static readonly ErrorCodeManager _Instance = new ErrorCodeManager();

        public static ErrorCodeManager Instance
        {
            get { return _Instance; }
        }

        /// <summary>
        /// 取得错误码的说明；客户端不带错误码表，说明即错误码本身（如 "JYT/T043"），供用户报给客服
        /// </summary>
        public string GetMsg(string code)
        {
            return code;
        }
    }
}
