// Stand-in for the Taobao open-platform SDK's picture upload call (outside code, not served by any registry here).
using System.Collections.Generic;
using Top.Api.Response;
using Top.Api.Util;

namespace Top.Api.Request
{
    /// <summary>taobao.picture.upload: puts a picture into the shop's picture space.</summary>
    public class PictureUploadRequest : ITopUploadRequest<PictureUploadResponse>
    {
        public long? PictureCategoryId { get; set; }

        public FileItem Img { get; set; }

        public string Title { get; set; }

        public string ImageInputTitle { get; set; }

        public string GetApiName()
        {
            return "taobao.picture.upload";
        }

        public IDictionary<string, string> GetParameters()
        {
            return new Dictionary<string, string>
            {
                { "picture_category_id", PictureCategoryId.HasValue ? PictureCategoryId.Value.ToString() : null },
                { "title", Title },
                { "image_input_title", ImageInputTitle }
            };
        }

        public IDictionary<string, FileItem> GetFileParameters()
        {
            return new Dictionary<string, FileItem> { { "img", Img } };
        }
    }
}
