// Stand-in for the game's server, which can't be had: it speaks the protocol of shared/SERVER.md on
// 127.0.0.1 and keeps users, names and scores in memory (lost when it stops). Every reply is built
// from what it was sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace StandIn
{
    public sealed class GameServer : IDisposable
    {
        /// <summary>Network.sharedSecret in src/Network.cs: the key of /rc/cu's signature.</summary>
        public const string DefaultSecret = "SHARED_SECRET_PLACEHOLDER";
        const int BoardSize = 25;                             // the rows the game's boards show
        static readonly long[] PrizeCoins = { 1000, 500, 250 }; // a closed week's top three
        static readonly DateTime Epoch = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc); // a Monday

        // result codes (the game's ApiErrorCode, and /rc/en's and /rc/cp's own)
        const long Ok = 1, AuthError = 2, Missing = 3, UserNotFound = 4;
        const long PrizeDropped = 11, NameTaken = 12, NameDone = 13;

        class User
        {
            public int Seq;
            public string Id, Key, Name;
            public long? Best;
            public readonly List<Prize> Prizes = new List<Prize>();
            public string Shown { get { return Name ?? "Player " + Seq; } }
        }

        class Prize
        {
            public int Rank;
            public long Score, Amount;
            public int Currency;  // the game's CurrencyType: 0 coins, 1 hearts
            public string Board;  // the tournament id, sent back as /rc/cp's pid
            public bool Collected;
        }

        readonly object gate = new object();
        readonly Dictionary<string, User> users = new Dictionary<string, User>();
        Dictionary<User, long> thisWeek = new Dictionary<User, long>(), lastWeek = new Dictionary<User, long>();
        long week;
        readonly TimeSpan weekLength;
        readonly string secret;
        HttpListener listener;
        Thread loop;

        /// <summary>Where it listens, e.g. http://127.0.0.1:5000 (no trailing slash); null until Start.</summary>
        public string Url { get; private set; }
        /// <summary>Where each request is logged; null for none.</summary>
        public Action<string> Log = Console.WriteLine;

        public GameServer(string sharedSecret = DefaultSecret, TimeSpan? week = null)
        {
            secret = sharedSecret ?? DefaultSecret;
            weekLength = week ?? TimeSpan.FromDays(7);
            this.week = WeekNow();
        }

        /// <summary>Listens on 127.0.0.1:port; port 0 takes a free port.</summary>
        public void Start(int port = 0)
        {
            for (int attempt = 0; ; attempt++)
            {
                int p = port != 0 ? port : FreePort();
                var l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + p + "/");
                try { l.Start(); }
                catch (HttpListenerException) when (port == 0 && attempt < 5) { l.Close(); continue; }
                listener = l;
                Url = "http://127.0.0.1:" + p;
                break;
            }
            loop = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
            loop.Start();
        }

        public void Stop()
        {
            if (listener == null) return;
            listener.Close();
            loop.Join(TimeSpan.FromSeconds(5)); // bounded, so a stop never hangs; the thread is a background one
            listener = null;
        }

        public void Dispose() { Stop(); }

        static int FreePort()
        {
            var t = new TcpListener(IPAddress.Loopback, 0);
            t.Start();
            int p = ((IPEndPoint)t.LocalEndpoint).Port;
            t.Stop();
            return p;
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; } // closed by Stop
                try { Answer(ctx); }
                catch (Exception e)
                {
                    Say("error: " + e);
                    try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch (Exception) { }
                }
            }
        }

        void Say(string s) { var log = Log; if (log != null) log(s); }

        void Answer(HttpListenerContext ctx)
        {
            string body;
            using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
            string path = ctx.Request.Url.AbsolutePath;
            Dictionary<string, object> reply;
            lock (gate) reply = ctx.Request.HttpMethod == "POST" ? Route(path, body) : null;
            Say(ctx.Request.HttpMethod + " " + path + " " + body + " -> " + (reply == null ? "404" : JsonSerializer.Serialize(reply)));
            var res = ctx.Response;
            if (reply == null)
            {
                res.StatusCode = 404;
                res.Close();
                return;
            }
            byte[] bytes = JsonSerializer.SerializeToUtf8Bytes(reply);
            res.StatusCode = 200;
            res.ContentType = "application/json";
            res.ContentLength64 = bytes.Length;
            res.OutputStream.Write(bytes, 0, bytes.Length);
            res.Close();
        }

        /// <summary>The body is k=v&amp;…&amp;m3=sig: split on &amp; and on the first =, decode nothing.</summary>
        static Dictionary<string, string> Parse(string body)
        {
            var d = new Dictionary<string, string>();
            foreach (string pair in body.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                if (eq < 0) d[pair] = "";
                else d[pair.Substring(0, eq)] = pair.Substring(eq + 1);
            }
            return d;
        }

        /// <summary>
        /// What the game's Network computes: HMAC-SHA1 (key in ASCII) of the body without &amp;m3=…
        /// plus the first 3 characters of the id, in lower-case hex.
        /// </summary>
        static bool Signed(string body, string key, string id)
        {
            int at = body.LastIndexOf("&m3=", StringComparison.Ordinal);
            if (at < 0 || key == null || id == null || id.Length < 3) return false;
            using (var h = new HMACSHA1(Encoding.ASCII.GetBytes(key)))
            {
                byte[] mac = h.ComputeHash(Encoding.UTF8.GetBytes(body.Substring(0, at) + id.Substring(0, 3)));
                return Convert.ToHexStringLower(mac) == body.Substring(at + 4);
            }
        }

        static Dictionary<string, object> Code(long c) { return new Dictionary<string, object> { { "c", c } }; }

        static string Get(Dictionary<string, string> p, string k)
        {
            string v;
            return p.TryGetValue(k, out v) && v.Length > 0 ? v : null;
        }

        Dictionary<string, object> Route(string path, string body)
        {
            Roll();
            var p = Parse(body);
            if (path == "/rc/cu") return CreateUser(p, body);
            if (path != "/rc/au" && path != "/rc/glb" && path != "/rc/pg" && path != "/rc/ct" && path != "/rc/ac"
                && path != "/rc/en" && path != "/rc/cp" && path != "/rc/sp" && path != "/rc/upa") return null;

            // every other route is sent with the user's id and signed with the api key issued to it
            User u;
            string uid = Get(p, "uid");
            if (uid == null || !users.TryGetValue(uid, out u)) return Code(UserNotFound);
            if (!Signed(body, u.Key, u.Id)) return Code(AuthError);

            switch (path)
            {
            case "/rc/au": return Authenticate(u, p);
            case "/rc/glb": Claim(u, Get(p, "un")); return Board(u);
            case "/rc/pg": return PostGame(u, p);
            case "/rc/en": return SubmitName(u, Get(p, "un"));
            case "/rc/cp": return CollectPrize(u, Get(p, "pid"));
            default: return Code(Ok); // /rc/ct, /rc/ac, /rc/sp, /rc/upa: only logged
            }
        }

        Dictionary<string, object> CreateUser(Dictionary<string, string> p, string body)
        {
            string device = Get(p, "androidId");
            if (device == null || Get(p, "gid") == null) return Code(Missing);
            // The client salts with the first 3 characters of its device id (or of an idfa it was
            // given, or of a user id kept without its api key); the key is the shared secret.
            var salts = new List<string> { device, Get(p, "idfa") };
            salts.AddRange(users.Keys);
            if (!salts.Any(s => Signed(body, secret, s))) return Code(AuthError);

            var u = new User { Seq = users.Count + 1, Id = Hex(6), Key = Hex(16) };
            users.Add(u.Id, u);
            var reply = Code(Ok);
            reply["u"] = new Dictionary<string, object> { { "uid", u.Id }, { "ak", u.Key } };
            reply["scd"] = AllTime(u);
            return reply;
        }

        Dictionary<string, object> Authenticate(User u, Dictionary<string, string> p)
        {
            Claim(u, Get(p, "un"));
            var reply = Code(Ok);
            var open = u.Prizes.Where(x => !x.Collected).ToList();
            // The game maps a prize's prt to its CurrencyType as 1 - prt (NetworkManager.AuthenicateUserHandler).
            if (open.Count > 0)
                reply["tp"] = open.Select(x => (object)new Dictionary<string, object> {
                    { "r", (long)x.Rank }, { "sc", x.Score }, { "pr", x.Amount }, { "prt", (long)(1 - x.Currency) },
                    { "lb", x.Board }, { "st", 0L } }).ToList();
            reply["scd"] = AllTime(u);
            return reply;
        }

        Dictionary<string, object> PostGame(User u, Dictionary<string, string> p)
        {
            long sc;
            if (!long.TryParse(Get(p, "sc"), out sc) || sc < 0) return Code(Missing);
            Claim(u, Get(p, "un"));
            u.Best = Math.Max(u.Best ?? 0, sc);
            long had;
            thisWeek[u] = thisWeek.TryGetValue(u, out had) ? Math.Max(had, sc) : sc;
            return Board(u);
        }

        /// <summary>1 saved; 12 the name is another user's; 13 it is already this user's name.</summary>
        Dictionary<string, object> SubmitName(User u, string name)
        {
            if (name == null) return Code(Missing);
            User owner = Owner(name);
            if (owner == u) return Code(NameDone);
            if (owner != null) return Code(NameTaken);
            u.Name = name;
            return Code(Ok);
        }

        /// <summary>1 with the amount and currency; 11 (dropped by the game) for no such open prize.</summary>
        Dictionary<string, object> CollectPrize(User u, string pid)
        {
            Prize x = u.Prizes.FirstOrDefault(z => !z.Collected && z.Board == pid);
            if (x == null) return Code(PrizeDropped);
            x.Collected = true;
            var reply = Code(Ok);
            reply["pr"] = x.Amount;
            reply["prt"] = (long)x.Currency; // read here as the CurrencyType itself (CollectPrizeHandler)
            return reply;
        }

        User Owner(string name)
        {
            return users.Values.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A name sent along (Game Center's) becomes the user's when it has none and no one has it.</summary>
        void Claim(User u, string name)
        {
            if (name != null && u.Name == null && Owner(name) == null) u.Name = name;
        }

        static List<KeyValuePair<User, long>> Ranked(IEnumerable<KeyValuePair<User, long>> scores)
        {
            return scores.OrderByDescending(e => e.Value).ThenBy(e => e.Key.Seq).ToList();
        }

        static List<object> Rows(List<KeyValuePair<User, long>> ranked)
        {
            return ranked.Take(BoardSize).Select(e => (object)new Dictionary<string, object> {
                { "un", e.Key.Shown }, { "sc", e.Value } }).ToList();
        }

        static object RankOf(List<KeyValuePair<User, long>> ranked, User u)
        {
            int i = ranked.FindIndex(e => e.Key == u);
            return i < 0 ? null : (object)(long)(i + 1);
        }

        static object ScoreOf(Dictionary<User, long> scores, User u)
        {
            long v;
            return scores.TryGetValue(u, out v) ? (object)v : null;
        }

        /// <summary>The all-time board, from each user's best score (the "scd" of /rc/cu and /rc/au).</summary>
        Dictionary<string, object> AllTime(User u)
        {
            var best = Ranked(users.Values.Where(x => x.Best.HasValue).Select(x => new KeyValuePair<User, long>(x, x.Best.Value)));
            return new Dictionary<string, object> {
                { "ltscd", new Dictionary<string, object> { { "topSc", Rows(best) } } },
                { "ltplsc", new Dictionary<string, object> { { "rank", RankOf(best, u) }, { "score", u.Best } } } };
        }

        /// <summary>This week's and last week's boards (the "lbd" of /rc/glb and /rc/pg).</summary>
        Dictionary<string, object> Board(User u)
        {
            var cur = Ranked(thisWeek);
            var prev = Ranked(lastWeek);
            var reply = Code(Ok);
            reply["lbd"] = new Dictionary<string, object> {
                { "scd", new Dictionary<string, object> { { "currSc", Rows(cur) }, { "prevSc", Rows(prev) } } },
                { "plsc", new Dictionary<string, object> {
                    { "currRank", RankOf(cur, u) }, { "currScore", ScoreOf(thisWeek, u) },
                    { "prevRank", RankOf(prev, u) }, { "prevScore", ScoreOf(lastWeek, u) } } } };
            return reply;
        }

        long WeekNow() { return (DateTime.UtcNow - Epoch).Ticks / weekLength.Ticks; }

        /// <summary>
        /// When the week turns, this week's board becomes last week's (empty if more weeks passed)
        /// and its top three each get a prize in coins, which /rc/au lists and /rc/cp pays once.
        /// </summary>
        void Roll()
        {
            long now = WeekNow();
            if (now == week) return;
            var closed = Ranked(thisWeek);
            for (int i = 0; i < closed.Count && i < PrizeCoins.Length; i++)
                closed[i].Key.Prizes.Add(new Prize { Rank = i + 1, Score = closed[i].Value, Amount = PrizeCoins[i],
                    Currency = 0, Board = "week" + week });
            lastWeek = now == week + 1 ? thisWeek : new Dictionary<User, long>();
            thisWeek = new Dictionary<User, long>();
            week = now;
        }

        static string Hex(int bytes) { return Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(bytes)); }
    }
}
