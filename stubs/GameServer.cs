// Stand-in for the game's server, on loopback HTTP: registers members, keeps each member's uploaded
// data and answers the ad settings it holds, hands out the gifts it was given for a member once, and
// checks payments (X-HTTP-STATUS 200 for a new transaction id with a receipt, 409 for a repeat, 403
// without a receipt).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public class GameServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly object gate = new object();
    readonly Dictionary<string, int> members = new Dictionary<string, int>();
    readonly Dictionary<int, List<JsonObject>> gifts = new Dictionary<int, List<JsonObject>>();
    readonly HashSet<string> transactions = new HashSet<string>();
    int nextGiftId = 1;

    public readonly string Url;
    public int AdRate = 50;
    public int AdTimer = 1800;
    /// <summary>The last data each member uploaded.</summary>
    public readonly Dictionary<int, string> Uploads = new Dictionary<int, string>();

    public GameServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port;
        listener.Prefixes.Add(Url + "/");
        listener.Start();
        Task.Run(Serve);
    }

    public void AddGift(int memberId, int itemType, int itemId, int itemNum, string message)
    {
        lock (gate)
        {
            if (!gifts.ContainsKey(memberId)) gifts[memberId] = new List<JsonObject>();
            gifts[memberId].Add(new JsonObject
            {
                ["id"] = nextGiftId++, ["state"] = 0, ["t_member_id_to"] = memberId, ["item_type"] = itemType,
                ["item_id"] = itemId, ["item_num"] = itemNum, ["message"] = message, ["memo1"] = "", ["memo2"] = ""
            });
        }
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            try { Handle(context); }
            catch (Exception) { context.Response.StatusCode = 400; }
            context.Response.Close();
        }
    }

    void Handle(HttpListenerContext context)
    {
        string body = new System.IO.StreamReader(context.Request.InputStream).ReadToEnd();
        JsonObject request = JsonNode.Parse(body) as JsonObject ?? new JsonObject();
        var answer = new JsonObject();
        lock (gate)
        {
            switch (context.Request.Url.AbsolutePath)
            {
                case "/app/member/regist":
                    string key = (string)request["uuid"] + ":" + (string)request["pw"];
                    if (!members.ContainsKey(key)) members[key] = members.Count + 1;
                    answer["id"] = members[key];
                    break;
                case "/app/member/upload":
                    Uploads[int.Parse((string)request["TMemberId"])] = body;
                    answer["AdRate"] = AdRate;
                    answer["AdTimer"] = AdTimer;
                    break;
                case "/app/present":
                    var list = new JsonArray();
                    List<JsonObject> held;
                    int to = (int)request["id"];
                    if (gifts.TryGetValue(to, out held)) { foreach (JsonObject g in held) list.Add(g); gifts.Remove(to); }
                    answer["presents"] = list;
                    break;
                case "/app/payment/googleplay":
                    string status = string.IsNullOrEmpty((string)request["receipt"]) ? "403 Forbidden"
                        : transactions.Add((string)request["transaction_id"]) ? "200 OK" : "409 Conflict";
                    context.Response.AddHeader("X-HTTP-STATUS", "HTTP/1.1 " + status);
                    break;
                default:
                    context.Response.StatusCode = 404;
                    return;
            }
        }
        byte[] bytes = Encoding.UTF8.GetBytes(answer.ToJsonString());
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
    }

    public void Dispose() { listener.Close(); }
}
