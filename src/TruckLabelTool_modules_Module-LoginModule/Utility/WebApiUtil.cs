/*
 * Posts a JSON string as UTF-8 to the base URL plus the path and returns the reply text. Any
 * failure, including a refused connection or a non-success status, is logged and becomes null,
 * which IsReturnError treats as an error.
 */
using System;
using System.Net;
using System.Text;

namespace LabelWorkStation.Utility
{
    public static class WebApiUtil
    {
        public static string PostResponseFromUrl(string url, string json, string baseUrl)
        {
            try
            {
                using (var client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    return client.UploadString(baseUrl + url, json);
                }
            }
            catch (Exception ex)
            {
                RuntimeLogger.LogException(ex, "请求服务器时出错", "WebApiUtil", "PostResponseFromUrl()");
                return null;
            }
        }
    }
}
