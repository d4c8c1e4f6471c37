/*
 * Runs the client login code against an in-process user server, started once by the static field
 * on a fixed local port. Each test first calls ResetCode, which fetches a captcha for a fresh uuid
 * so that the server stores a code for it. The tests then read that code straight from the
 * server's Codes table and post a login with a Base64-encoded username and password. The reply is
 * checked through IsReturnError and LoginUserInfo.
 */
using LabelWorkStation.Models.LoginModel;
using LabelWorkStation.Utility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using TruckLabelTool.LoginModule;
using UserServer;
using Xunit;

namespace LabelWorkStation.Tests
{
    public class LoginTests
    {
        private static readonly string BaseURL = "http://localhost:18080/";
        private static readonly Server _server = new Server(BaseURL);

        private static string ResetCode()
        {
            var uuid = Guid.NewGuid().ToString();
            var ret = new HttpHelper(BaseURL).Get(new Dictionary<string, string> { { "uuid", uuid } }, Config.UserManagement.UserGetCodeURL);
            // Bytes 1 to 3 of a PNG signature spell PNG, so this checks that the reply is an
            // image.
            Assert.Equal("PNG", Encoding.ASCII.GetString(ret, 1, 3));
            return uuid;
        }

        private static string Login(string password, string code, string uuid)
        {
            var userLogin = new ReqLogin
            {
                username = Convert.ToBase64String(Encoding.UTF8.GetBytes("admin")),
                password = Convert.ToBase64String(Encoding.UTF8.GetBytes(password)),
                code = code,
                uuid = uuid
            };
            return WebApiUtil.PostResponseFromUrl(Config.UserManagement.UserLoginURL, JsonConvert.SerializeObject(userLogin), BaseURL);
        }

        [Fact]
        public void CaptchaIsPngAndKeptForUuid()
        {
            Assert.True(_server.Codes.ContainsKey(ResetCode()));
        }

        [Fact]
        public void LoginGivesRealName()
        {
            var uuid = ResetCode();
            // The code must be read before logging in, because the server removes it from Codes on
            // each login attempt.
            var res = Login("admin123", _server.Codes[uuid], uuid);
            int retCode = 0;
            string retMsg = "";
            Assert.False(HttpHelper.IsReturnError(res, ref retCode, ref retMsg));
            Assert.Equal("管理员", JsonHelper.Instance.Deserialize<LoginUserInfo>(res).record.realName);
        }

        [Fact]
        public void ServerErrorAndNoAnswerAreErrors()
        {
            var uuid = ResetCode();
            int retCode = 0;
            string retMsg = "";
            Assert.True(HttpHelper.IsReturnError(Login("wrong", _server.Codes[uuid], uuid), ref retCode, ref retMsg));
            Assert.Equal(500, retCode);
            Assert.Equal("用户名或密码错误", retMsg);

            // Nothing is expected to listen on port 1, so the post fails and returns null.
            // IsReturnError must still report that null as an error with a message.
            var res = WebApiUtil.PostResponseFromUrl(Config.UserManagement.UserLoginURL, "{}", "http://localhost:1/");
            Assert.Null(res);
            retMsg = "";
            Assert.True(HttpHelper.IsReturnError(res, ref retCode, ref retMsg));
            Assert.NotEmpty(retMsg);
        }
    }
}
