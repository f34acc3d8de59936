// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): a
// file sent with a request (a picture upload), held in memory.
namespace Top.Api.Util
{
    public class FileItem
    {
        private readonly string fileName;
        private readonly byte[] content;

        public FileItem(string fileName, byte[] content)
        {
            this.fileName = fileName;
            this.content = content;
        }

        public string GetFileName()
        {
            return fileName;
        }

        public byte[] GetContent()
        {
            return content;
        }
    }
}
