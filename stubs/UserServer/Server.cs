// 用户管理服务器的替身（stand-in）：只答登录窗口用到的 captchaImage 和 login，用户是下面的小表。
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace UserServer
{
    public class Server
    {
        private static readonly Dictionary<string, string[]> Users = new()
        {
            { "admin", new[] { "admin123", "管理员" } }
        };

        private static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

        public readonly ConcurrentDictionary<string, string> Codes = new();
        private readonly HttpListener _listener = new();

        public static void Main(string[] args)
        {
            new Server(args.Length > 0 ? args[0] : "http://localhost:8080/");
            Thread.Sleep(Timeout.Infinite);
        }

        public Server(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (true)
            {
                var context = _listener.GetContext();
                var request = context.Request;
                var body = request.Url.AbsolutePath.EndsWith("/captchaImage") ? Captcha(request.QueryString["uuid"])
                    : Encoding.UTF8.GetBytes(Login(new StreamReader(request.InputStream).ReadToEnd()));
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private byte[] Captcha(string uuid)
        {
            Codes[uuid] = Random.Shared.Next(1000, 10000).ToString();
            Console.WriteLine("验证码 " + uuid + " " + Codes[uuid]);
            return Png;
        }

        private string Login(string json)
        {
            var req = JsonDocument.Parse(json).RootElement;
            string Field(string name) => req.GetProperty(name).GetString();
            string Decoded(string name) => Encoding.UTF8.GetString(Convert.FromBase64String(Field(name)));
            if (!Codes.TryRemove(Field("uuid"), out var code) || code != Field("code"))
            {
                return JsonSerializer.Serialize(new { code = 500, msg = "验证码错误" });
            }
            if (!Users.TryGetValue(Decoded("username"), out var user) || user[0] != Decoded("password"))
            {
                return JsonSerializer.Serialize(new { code = 500, msg = "用户名或密码错误" });
            }
            return JsonSerializer.Serialize(new { code = 200, msg = "登录成功", record = new { realName = user[1] } });
        }
    }
}
