/*
 * Sends GET requests against a fixed base URL, and judges JSON replies by the code and msg fields
 * that IsReturnError reads.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace LabelWorkStation.Utility
{
    public class HttpHelper
    {
        private readonly string _baseUrl;

        public HttpHelper(string baseUrl)
        {
            _baseUrl = baseUrl;
        }

        public byte[] Get(Dictionary<string, string> parameters, string url)
        {
            var query = string.Join("&", parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
            using (var client = new WebClient())
            {
                return client.DownloadData(_baseUrl + url + "?" + query);
            }
        }

        public static bool IsReturnError(string res, ref int retCode, ref string retMsg)
        {
            try
            {
                var ret = JsonHelper.Instance.Deserialize<JObject>(res);
                retCode = (int)ret["code"];
                retMsg = (string)ret["msg"];
                // Any code other than 200 counts as an error. A null or non-JSON reply throws into
                // the catch, which leaves retCode as it was.
                return retCode != 200;
            }
            catch (Exception)
            {
                retMsg = "服务器无响应或返回数据有误";
                return true;
            }
        }
    }
}
