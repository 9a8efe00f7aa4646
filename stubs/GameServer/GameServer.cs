// Stand-in for the game's HTTP server, written from its callers in this project.
// /time -> unix seconds (plain text); /giftcode?cdk=&uid= -> {"cdk","giftId","mark","status"} from codes.json
// next to this assembly: status 0 unknown code, 1 redeemed, 2 this player already did, 3 single-use code taken.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class GameServer
{
    private class Code
    {
        public int giftId;
        public bool multi;
        public string mark;
        public List<string> uids = new List<string>();
    }

    private static HttpListener sListener;
    private static Dictionary<string, Code> sCodes;
    private static object sLock = new object();

    public static void Start(string baseUrl)
    {
        Stop();
        sCodes = new Dictionary<string, Code>();
        string file = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "GameServer", "codes.json");
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
        {
            foreach (JsonProperty p in doc.RootElement.EnumerateObject())
            {
                Code c = new Code();
                c.giftId = p.Value.GetProperty("giftId").GetInt32();
                c.multi = p.Value.GetProperty("multi").GetBoolean();
                c.mark = p.Value.GetProperty("mark").GetString();
                sCodes[p.Name] = c;
            }
        }
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(baseUrl.TrimEnd('/') + "/");
        listener.Start();
        sListener = listener;
        Thread t = new Thread(delegate() { Serve(listener); });
        t.IsBackground = true;
        t.Start();
    }

    public static void Stop()
    {
        if (sListener != null)
        {
            sListener.Close();
            sListener = null;
        }
    }

    private static void Serve(HttpListener listener)
    {
        while (true)
        {
            HttpListenerContext ctx;
            try
            {
                ctx = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string body = null;
            string type = "text/plain";
            string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
            if (path.EndsWith("/time"))
            {
                body = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            }
            else if (path.EndsWith("/giftcode"))
            {
                body = Redeem(ctx.Request.QueryString["cdk"] ?? "", ctx.Request.QueryString["uid"] ?? "");
                type = "application/json";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body ?? "not found");
            ctx.Response.StatusCode = body != null ? 200 : 404;
            ctx.Response.ContentType = type + "; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    private static string Redeem(string cdk, string uid)
    {
        int status = 0;
        Code c;
        lock (sLock)
        {
            if (sCodes.TryGetValue(cdk, out c))
            {
                if (c.uids.Contains(uid))
                {
                    status = 2;
                }
                else if (!c.multi && c.uids.Count > 0)
                {
                    status = 3;
                }
                else
                {
                    c.uids.Add(uid);
                    status = 1;
                }
            }
        }
        Dictionary<string, object> reply = new Dictionary<string, object>();
        reply["cdk"] = cdk;
        reply["giftId"] = c != null ? c.giftId : 0;
        reply["mark"] = c != null ? c.mark : "";
        reply["status"] = status;
        return JsonSerializer.Serialize(reply);
    }
}
