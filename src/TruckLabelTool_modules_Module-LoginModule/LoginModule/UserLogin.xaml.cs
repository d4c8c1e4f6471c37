/*
 * A WPF login window with a captcha. On construction it centres itself, creates an HTTP helper on
 * the user-management base URL and loads a captcha image tied to a fresh GUID. The login button
 * checks three fields and Base64-encodes the user name and password. It posts them as JSON, with
 * the name, code and GUID also in the query string. On failure it logs, shows the message and
 * reloads the captcha; on success it keeps the response, sets Config.UserName and closes. The UUID
 * field links each captcha image to the login request that follows it.
 */
using LabelWorkStation.CommonModule;
using LabelWorkStation.Models.LoginModel;
using LabelWorkStation.Utility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace LabelWorkStation.LoginModule
{
    /// <summary>
    /// UserLogin.xaml 的交互逻辑
    /// </summary>
    public partial class UserLogin : Window
    {
        /// <summary>
        /// Built in the constructor before ResetCode runs, because ResetCode uses it to fetch the
        /// captcha.
        /// </summary>
        private HttpHelper _http;
        private Dictionary<string, string> _parameters;
        /// <summary>
        /// Replaced on every ResetCode call, so a login always sends the GUID of the image most
        /// recently requested.
        /// </summary>
        private string UUID;
        private LoginUserInfo _loginUserInfo;

        /// <summary>
        /// Filled only after a successful login; until then it holds the field's default of null.
        /// </summary>
        public LoginUserInfo LoginUserInfo { get => _loginUserInfo; set => _loginUserInfo = value; }

        public UserLogin()
        {
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // InitializeComponent must run before ResetCode, which assigns codeImg.Source.
            InitializeComponent();
            _http = new HttpHelper(Config.UserManagement.BaseURL);
            ResetCode();
        }

        #region 按钮相关事件
        private void PUButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TruckLabelTool.LoginModule.ReqLogin userLogin = new TruckLabelTool.LoginModule.ReqLogin();
                // Fields are checked in the order name, password, code; the first empty one shows
                // a tip and returns without a request. Only a length of zero counts as empty, so
                // whitespace passes.
                if (this.UserName.Text.Length == 0)
                {
                    TipMessage.Show("提示", "未输入用户名", "../../IconPic/提示.png", WindowType.OK);
                    return;
                }
                if (this.PassWord.Password.Length == 0)
                {
                    TipMessage.Show("提示", "未输入密码", "../../IconPic/提示.png", WindowType.OK);
                    return;
                }
                if (this.Code.Text.Length == 0)
                {
                    TipMessage.Show("提示", "未输入验证码", "../../IconPic/提示.png", WindowType.OK);
                    return;
                }
                // For example, "ab" becomes "YWI=", and Uri.EscapeDataString turns it into
                // "YWI%3D" in the query. The uuid is appended unescaped, since a GUID string holds
                // only hex digits and hyphens.
                userLogin.username = Convert.ToBase64String(Encoding.UTF8.GetBytes(this.UserName.Text));
                userLogin.password = Convert.ToBase64String(Encoding.UTF8.GetBytes(this.PassWord.Password));
                userLogin.code = this.Code.Text;
                userLogin.uuid = UUID;
                var res = WebApiUtil.PostResponseFromUrl(Config.UserManagement.UserLoginURL + "?username=" + Uri.EscapeDataString(userLogin.username)
                    + "&code=" + Uri.EscapeDataString(userLogin.code) + "&uuid=" + userLogin.uuid, JsonConvert.SerializeObject(userLogin),Config.UserManagement.BaseURL);
                int retCode = 0;
                string retMsg = "";
                // IsReturnError fills retCode and retMsg through ref.
                var isError = HttpHelper.IsReturnError(res, ref retCode, ref retMsg);
                // A null response or one shorter than three characters also counts as failure, and
                // ResetCode gives a new GUID and image before the next try.
                if (isError || res == null || res.Length < 3)
                {
                    RuntimeLogger.LogInfo("登录失败" + retMsg, "", "");
                    TipMessage.Show("提示", retMsg, "../../IconPic/提示.png", WindowType.OK);
                    ResetCode();
                    return;
                }
                // An exception from here on is caught below, so the window stays open and no tip
                // is shown.
                _loginUserInfo = JsonHelper.Instance.Deserialize<LoginUserInfo>(res);
                GetUserApp();
                Config.UserName = _loginUserInfo.record.realName;
                this.Close();
            }
            catch (Exception ex)
            {
                // Exceptions are only logged; the user sees no message.
                RuntimeLogger.LogException(ex, "登录时出错", "UserLogin", "PUButton_Click()");
            }
        }

        private void GetUserApp()
        {
            try
            {
            }
            catch (Exception ex)
            {
                RuntimeLogger.LogException(ex, "获取用户应用时出错", "UserLogin", "GetUserApp()");
            }
        }
        /// <summary>
        /// Hashes the bytes of s in Encoding.Default and writes each byte as two hex digits, giving
        /// 32 upper-case characters; byte 0x0A becomes "0a", then "0A".
        /// </summary>
        public static string getmd5(string s)
        {
            MD5 md5 = new MD5CryptoServiceProvider();

            byte[] result = Encoding.Default.GetBytes(s);
            byte[] output = md5.ComputeHash(result);
            StringBuilder strBuilder = new StringBuilder();
            foreach (byte va in output)
            {
                strBuilder.Append(va.ToString("x2"));
            }
            return strBuilder.ToString().ToUpper();
        }

        private void WindowClose_Click(object sender, RoutedEventArgs e)
        {
            var result = TipMessage.Show("退出", "确认退出系统？", "../../IconPic/疑问.png", WindowType.YesNo);
            if (result == WindowResultType.Yes)
            {
                // Exits the whole process with code 0; on No the window stays open.
                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// Reloads the captcha with a new GUID.
        /// </summary>
        private void PUButton_Click_1(object sender, RoutedEventArgs e)
        {
            ResetCode();
        }
        #endregion

        #region 方法
        private void ResetCode()
        {
            try
            {
                UUID = System.Guid.NewGuid().ToString();
                var parameters = new Dictionary<string, string>();
                parameters.Add("uuid", UUID);
                var ret = _http.Get(parameters, Config.UserManagement.UserGetCodeURL);
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                // The bytes from Get are decoded when EndInit runs; if the request or decoding
                // throws, the exception is logged and codeImg keeps its previous image.
                image.StreamSource = new System.IO.MemoryStream(ret);
                image.EndInit();
                codeImg.Source = image;
            }
            catch (Exception ex)
            {
                RuntimeLogger.LogException(ex, "重置验证码时出错", "UserLogin", "PUButton_Click()");
            }
        }
        #endregion
    }
}
