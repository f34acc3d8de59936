// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): taobao.picture.upload.
using System;
using System.Collections.Generic;
using Top.Api.Response;
using Top.Api.Util;

namespace Top.Api.Request
{
    /// <summary>
    /// Without Validate, this stub lets a null Img through; the SDK checks it before sending.
    /// </summary>
    public class PictureUploadRequest : ITopUploadRequest<PictureUploadResponse>
    {
        public Nullable<long> PictureCategoryId { get; set; }

        public FileItem Img { get; set; }

        public string ImageInputTitle { get; set; }

        public string Title { get; set; }

        public string GetApiName()
        {
            return "taobao.picture.upload";
        }

        public IDictionary<string, string> GetParameters()
        {
            var parameters = new TopDictionary();
            parameters.Add("picture_category_id", PictureCategoryId);
            parameters.Add("image_input_title", ImageInputTitle);
            parameters.Add("title", Title);
            return parameters;
        }

        public IDictionary<string, FileItem> GetFileParameters()
        {
            return new Dictionary<string, FileItem> { { "img", Img } };
        }
    }
}
