// Stand-in for the game's server (not its code): a small HTTP server on 127.0.0.1 for the game's
// API calls (POST /1.0/<api>.php) and master files (GET /resource/mst/<name>.dat). Each call is
// decrypted, and its answer encrypted, with its API's key from GameManager's tables. The answers
// are computed from the users' state, which starts from data.json's user and masters and is kept in
// memory, and in the state file when one is given, so that a kept user works after a restart.
// A call that it doesn't know answers with the error shape.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public class GameServer
{
    private readonly Hashtable data;
    private readonly Hashtable users;
    private readonly string stateFile;
    private readonly HttpListener listener = new HttpListener();

    public GameServer(string dataFile, string stateFile = null)
    {
        data = Json.Decode(File.ReadAllText(dataFile));
        this.stateFile = stateFile;
        users = stateFile != null && File.Exists(stateFile) ? Json.Decode(File.ReadAllText(stateFile)) : new Hashtable();
    }

    public static void Main(string[] args)
    {
        GameServer server = new GameServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"), args.Length > 1 ? args[1] : null);
        server.Start(int.Parse(args[0]));
        Console.WriteLine("Game server stand-in on http://127.0.0.1:" + args[0] + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    // The data that the server runs on: its masters, its payment items and the new user's state.
    public Hashtable Data { get { return data; } }

    public Hashtable User(int id) { return (Hashtable)users[id.ToString()]; }

    public void Start(int port)
    {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                lock (this) Serve(context);
            }
        }) { IsBackground = true }.Start();
    }

    private void Serve(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        string key = null;
        Hashtable answer = null;
        if (path.StartsWith("/1.0/") && path.EndsWith(".php"))
        {
            string api = path.Substring(5, path.Length - 9);
            if (GameManager.phpkey.TryGetValue(api, out key))
            {
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                answer = Call(api, Json.Decode(GameManager.responseDecrypt(body, key, GameManager.mstkey["mst"])));
            }
        }
        else if (path.StartsWith("/resource/mst/"))
        {
            string name = Path.GetFileNameWithoutExtension(path);
            if (Masters.ContainsKey(name) && GameManager.mstkey.TryGetValue(name, out key))
            {
                Hashtable rows = new Hashtable();
                foreach (object row in Rows(name)) rows[(rows.Count + 1).ToString()] = row;
                answer = Answer(name + "_mst", rows);
            }
        }
        if (answer == null)
        {
            context.Response.StatusCode = 404;
            context.Response.Close();
            return;
        }
        byte[] bytes = Encoding.UTF8.GetBytes(GameManager.requestEncrypt(Json.Encode(answer), key, GameManager.mstkey["mst"]));
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    private Hashtable Call(string api, Hashtable req)
    {
        if (api == "create_id")
        {
            int id = users.Count + 1;
            Hashtable user = Json.Decode(Json.Encode(data["user"]));
            user["user_token"] = Guid.NewGuid().ToString("N");
            user["contact_id"] = "C" + id.ToString("D8");
            user["friend_id"] = "F" + id.ToString("D8");
            users[id.ToString()] = user;
            Save();
            return Answer("user_id", id, "user_token", user["user_token"]);
        }
        Hashtable u = (Hashtable)users[Convert.ToString(req["user_id"])];
        if (u == null)
        {
            return Error(2001, "ユーザーが見つかりません。");
        }
        if (api == "initialize")
        {
            if (!Equals(u["user_token"], req["user_token"]))
            {
                return Error(2002, "ユーザーの認証に失敗しました。");
            }
            u["connect_key"] = Guid.NewGuid().ToString("N");
            return Answer("connect_key", u["connect_key"], "mstlist_version", data["mstlist_version"]);
        }
        if (!Equals(u["connect_key"], req["connect_key"]))
        {
            return Error(2003, "接続が切れました。タイトルからやり直してください。");
        }
        Hashtable answer = Answer(u, api, req);
        Save();
        return answer;
    }

    private Hashtable Answer(Hashtable user, string api, Hashtable req)
    {
        switch (api)
        {
            case "get_mstlist":
                Hashtable list = new Hashtable();
                foreach (DictionaryEntry m in Masters)
                {
                    list[m.Key] = Table("name", m.Key, "version", ((Hashtable)m.Value)["version"], "file", m.Key + ".dat");
                }
                return Answer("mstlist", list);
            case "get_setting":
                return Answer("mstlist_version", data["mstlist_version"]);
            case "get_user":
                Hashtable status = Answer();
                foreach (string k in new[] { "contact_id", "nickname", "rank", "exp", "gold", "diamond", "now_act", "max_act", "act_recover_date", "savior_max_num", "item_max_num", "friend_max_num", "friend_id", "deck_id" })
                {
                    status[k] = user[k];
                }
                return status;
            case "get_payment_item":
                return Answer("payment_data", data["payment_item"]);
            case "set_birthday":
                user["birthday"] = req["birthday"];
                return Answer();
            case "expand_savior":
                return Expand(user, "savior_max_num", 5, 11, 10);
            case "expand_item":
                return Expand(user, "item_max_num", 6, 14, 13);
            case "recover_act":
                if (!Pay(user, 1))
                {
                    return Error(3001, "ダイヤが不足しています。");
                }
                user["now_act"] = user["max_act"];
                user["act_recover_date"] = (int)GameManager.UnixTime.Now();
                return Answer("now_act", user["now_act"], "max_act", user["max_act"], "act_recover_date", user["act_recover_date"], "diamond", user["diamond"]);
            case "buy_item":
                return Buy(user, "item_shop", "article_id", req, "item_data", "item_id");
            case "buy_bgm":
                return Buy(user, "bgm_shop", "bgm_id", req, "bgm_data", "bgm_id");
            case "get_accessory":
                List<object> accessories = new List<object>();
                foreach (Hashtable owned in (List<object>)user["accessory_data"])
                {
                    Hashtable accessory = (Hashtable)owned.Clone();
                    accessory["accessory_mst"] = Row("accessory", "accessory_id", owned["accessory_id"]);
                    accessories.Add(accessory);
                }
                return Answer("accessory_data", accessories);
        }
        // The user's other lists: get_X answers X_data.
        if (api.StartsWith("get_") && user.ContainsKey(api.Substring(4) + "_data"))
        {
            return Answer(api.Substring(4) + "_data", user[api.Substring(4) + "_data"]);
        }
        return Error(1000, "不正なapiがリクエストされました。");
    }

    // Raises the frame by define_mst's step for diamonds, up to its maximum.
    private Hashtable Expand(Hashtable user, string frame, int costId, int stepId, int maxId)
    {
        int next = (int)user[frame] + Define(stepId);
        if (next > Define(maxId))
        {
            return Error(3002, "これ以上拡張できません。");
        }
        if (!Pay(user, Define(costId)))
        {
            return Error(3001, "ダイヤが不足しています。");
        }
        user[frame] = next;
        return Answer(frame, next, "diamond", user["diamond"]);
    }

    // Buys a shop row for diamonds: an item adds its count to the user's items, a BGM is bought once.
    private Hashtable Buy(Hashtable user, string shop, string idKey, Hashtable req, string listName, string ownedKey)
    {
        Hashtable row = Row(shop, idKey, req[idKey]);
        if (row == null)
        {
            return Error(3003, "この商品はありません。");
        }
        List<object> owned = (List<object>)user[listName];
        Hashtable same = owned.Cast<Hashtable>().FirstOrDefault(o => Equals(o[ownedKey], row[ownedKey]));
        bool counted = row.ContainsKey("item_num");
        if (same != null && !counted)
        {
            return Error(3004, "購入済みです。");
        }
        if (!Pay(user, (int)row["price"]))
        {
            return Error(3001, "ダイヤが不足しています。");
        }
        if (same == null)
        {
            same = Table(ownedKey, row[ownedKey]);
            owned.Add(same);
        }
        if (counted)
        {
            same["num"] = Convert.ToInt32(same["num"]) + (int)row["item_num"];
        }
        return Answer("diamond", user["diamond"], listName, owned);
    }

    private static bool Pay(Hashtable user, int diamonds)
    {
        if ((int)user["diamond"] < diamonds)
        {
            return false;
        }
        user["diamond"] = (int)user["diamond"] - diamonds;
        return true;
    }

    private Hashtable Masters { get { return (Hashtable)data["masters"]; } }

    private List<object> Rows(string master) { return (List<object>)((Hashtable)Masters[master])["rows"]; }

    private Hashtable Row(string master, string idKey, object id)
    {
        return Rows(master).Cast<Hashtable>().FirstOrDefault(row => Equals(row[idKey], id));
    }

    private int Define(int id) { return (int)Row("define", "id", id)["value"]; }

    private void Save()
    {
        if (stateFile != null) File.WriteAllText(stateFile, Json.Encode(users));
    }

    private static Hashtable Table(params object[] pairs)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < pairs.Length; i += 2) table[pairs[i]] = pairs[i + 1];
        return table;
    }

    private static Hashtable Answer(params object[] pairs)
    {
        Hashtable answer = Table(pairs);
        answer["status"] = 200;
        answer["success"] = true;
        return answer;
    }

    // The error shape of GameManager.LocalConnect's default case.
    private static Hashtable Error(int code, string message)
    {
        return Table("status", 400, "type", "cancel", "code", code, "developerMessage", message, "userMessage", message);
    }
}
