/*
 * JSON login request body; the lowercase property names become the JSON keys.
 */
namespace TruckLabelTool.LoginModule
{
    public class ReqLogin
    {
        public string username { get; set; }
        public string password { get; set; }
        public string code { get; set; }
        public string uuid { get; set; }
    }
}
