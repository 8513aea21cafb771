using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace TTCommons.Utils
{
    /// <summary>
    /// Sends form fields to Url and returns the response body.
    /// </summary>
    public class TtPostSubmitter
    {
        public enum PostTypeEnum
        {
            Post,
            Get
        }

        public string Url { get; set; }

        public Dictionary<string, string> PostItems { get; } = new Dictionary<string, string>();

        public PostTypeEnum Type { get; set; } = PostTypeEnum.Post;

        public string Post()
        {
            var fields = string.Join("&", PostItems.Select(i => HttpUtility.UrlEncode(i.Key) + "=" + HttpUtility.UrlEncode(i.Value)));
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                if (Type == PostTypeEnum.Get)
                    return client.DownloadString(fields.Length == 0 ? Url : Url + (Url.Contains("?") ? "&" : "?") + fields);

                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return client.UploadString(Url, fields);
            }
        }
    }
}
