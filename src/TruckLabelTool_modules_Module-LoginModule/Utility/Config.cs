/*
 * Shared settings: the user-management base URL comes from the UserManagementURL app setting, and
 * the endpoint paths below are appended to it.
 */
using System.Configuration;

namespace LabelWorkStation.Utility
{
    public static class Config
    {
        public static string UserName { get; set; }

        public static class UserManagement
        {
            public static readonly string BaseURL = ConfigurationManager.AppSettings["UserManagementURL"];
            public const string UserGetCodeURL = "captchaImage";
            public const string UserLoginURL = "login";
        }
    }
}
