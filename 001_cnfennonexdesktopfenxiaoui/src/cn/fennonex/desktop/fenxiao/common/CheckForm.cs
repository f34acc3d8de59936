/*
 * Static helpers for form input and item descriptions. They truncate text by display width, where
 * a character above code 255 counts as two units, and check digits, two-place decimals and trimmed
 * length with small tests. They also rewrite image links in an HTML description. GetImagePath
 * finds src attributes, uses GetFileItem to download each foreign picture, hands the bytes to
 * UploadImg to store them through the Taobao TOP picture API under the caller's session, and swaps
 * the old link for the returned path.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Top.Api;
using Top.Api.Response;
using Top.Api.Request;
using Top.Api.Util;

namespace cn.fennonex.desktop.fenxiao.common
{
    public class CheckForm
    {
        /// <summary>
        /// Walks the string one character at a time, adding 2 to a running width for a character
        /// above code 255 and 1 otherwise. It returns the prefix built so far as soon as the width
        /// would pass len, and returns a string that fits unchanged. For example, "ab中文" with len 4
        /// gives widths 1, 2, 4, 6 and returns "ab中". A null str throws.
        /// </summary>
        public static string checkStr(string str, int len)
        {
            int strlen = 0;
            string result = "";
            for (int i = 0; i < str.Length; i++)
            {
                if (Math.Abs(str.Substring(i, 1).ToCharArray()[0]) > 255)
                {
                    strlen += 2;
                }
                else
                {
                    strlen += 1;
                }

                if (strlen <= len)
                {
                    result = result + str.Substring(i, 1);
                }
                else
                {
                    return result;
                }
            }
            return str;
        }

        /// <summary>
        /// Uses the same width rule and gives the same result as the two-argument overload; the out
        /// parameter is set to len on both return paths.
        /// </summary>
        public static string checkStr(string str, int len, out int length)
        {
            int strlen = 0;
            string result = "";
            for (int i = 0; i < str.Length; i++)
            {
                if (Math.Abs(str.Substring(i, 1).ToCharArray()[0]) > 255)
                {
                    strlen += 2;
                }
                else
                {
                    strlen += 1;
                }

                if (strlen <= len)
                {
                    result = result + str.Substring(i, 1);
                }
                else
                {
                    length = len;
                    return result;
                }
            }
            length = len;
            return str;
        }

        public static string GetImagePath(string desc, String userid, String topsession, String title)
        {
            // Group 1 holds the text between the quotes of each src="..." attribute, matched
            // without regard to case.
            MatchCollection matches = Regex.Matches(desc, @"src=\""([^\""]*?)\""", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
            foreach (Match m in matches)
            {
                string url = m.Groups[1].Value;
                // Only links on img.taobao.com are considered; every other link stays as it is.
                if (url.Contains("img.taobao.com"))
                {
                    // Two owner tests follow. The first uses the second-to-last path segment when
                    // it is numeric. The second uses the text between the first underscore and
                    // ".jpg", so ".../pic_42.jpg" yields "42". A link whose owner differs from
                    // userid is downloaded and uploaded again.
                    Boolean isnumeric = GlobalHelper.IsNumeric(url.Split('/')[url.Split('/').Length - 2]);
                    String userid1 = "";
                    if (url.IndexOf('_') != -1 && url.IndexOf(".jpg") > url.IndexOf('_'))
                    {
                        userid1 = url.Substring(url.IndexOf('_') + 1, url.IndexOf(".jpg") - url.IndexOf('_') - 1);
                    }
                    if (isnumeric)
                    {
                        if (!url.Split('/')[url.Split('/').Length - 2].Equals(userid))
                        {
                            FileItem fileItem = GetFileItem(url);
                            if (fileItem != null)
                            {
                                // When the upload reports an error, UploadImg returns an empty
                                // string, so the link is removed, just as when the download fails.
                                String picturePath = UploadImg(3693111010, fileItem, title, url.Substring(url.LastIndexOf('/') + 1), topsession);
                                desc = desc.Replace(url, picturePath);
                            }
                            else
                            {
                                desc = desc.Replace(url, "");
                            }
                        }
                    }

                    if (!String.IsNullOrEmpty(userid1))
                    {
                        if (!userid1.Equals(userid))
                        {
                            FileItem fileItem = GetFileItem(url);
                            if (fileItem != null)
                            {
                                String picturePath = UploadImg(3694659811, fileItem, title, url.Substring(url.LastIndexOf('/') + 1), topsession);
                                desc = desc.Replace(url, picturePath);
                            }
                            else
                            {
                                desc = desc.Replace(url, "");
                            }
                        }
                    }
                }
            }

            return desc;
        }
        /// <summary>
        /// Creates a new TOP client on each call and sends one picture upload authorised by
        /// tb_session; an error response yields an empty string instead of a picture path.
        /// </summary>
        public static string UploadImg(long picture_category_id, FileItem img, String title, String image_input_title, string tb_session)
        {
            ITopClient client = new DefaultTopClient(cn.fennonex.desktop.fenxiao.service.utils.GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET");
            PictureUploadRequest req = new PictureUploadRequest();
            req.PictureCategoryId = picture_category_id;
            req.Img = img;
            req.Title = title;
            req.ImageInputTitle = image_input_title;
            PictureUploadResponse rsp = client.Execute(req, tb_session);
            if (rsp.IsError)
                return string.Empty;
            return rsp.Picture.PicturePath;
        }

        /// <summary>
        /// Downloads the whole image into memory and names the file after the text following the
        /// last slash. Any exception, such as a bad URL or a network error, returns null, which
        /// GetImagePath treats as a link to drop.
        /// </summary>
        public static FileItem GetFileItem(String imgUrl)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    byte[] bytes = client.DownloadData(imgUrl);
                    return new FileItem(imgUrl.Substring(imgUrl.LastIndexOf('/') + 1), bytes);
                }

            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns true when the trimmed title has at least length characters; for example, "  ab "
        /// with length 3 trims to 2 characters and gives false.
        /// </summary>
        public static bool checkNull(string title, int length)
        {
            if (title.Trim().Length < length)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Accepts only ASCII digits; a null or empty string counts as numeric and returns true.
        /// </summary>
        public static bool IsNumeric(string str)
        {
            if (!String.IsNullOrEmpty(str))
            {
                Regex reg = new Regex(@"^[0-9]*$");
                if (!reg.IsMatch(str))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Matches one or more digits with an optional point and one or two decimals: "12.5"
        /// passes, while "12.345", ".5" and "12." fail.
        /// </summary>
        public static bool checkDecimal(string inputtext)
        {
            Regex reg = new Regex(@"^[0-9]+(\.[0-9]{1,2})?$");
            if (reg.IsMatch(inputtext))
            {
                return true;
            }

            else
            {
                return false;
            }
        }
    }
}
