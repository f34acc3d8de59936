// Stand-in for the Taobao open-platform SDK's FileItem (outside code, not served by any registry here).
namespace Top.Api.Util
{
    /// <summary>A file sent with a call: its name and bytes.</summary>
    public class FileItem
    {
        public FileItem(string fileName, byte[] content)
        {
            FileName = fileName;
            Content = content;
        }

        public string FileName { get; private set; }

        public byte[] Content { get; private set; }
    }
}
