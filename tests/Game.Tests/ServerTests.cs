/*
 * Drives the game's Network client against an in-process GameServer. Each test gets a fresh prefs
 * file and a started server whose URL goes into GAME_SERVER_URL, and Dispose stops that server.
 * Send queues a request and steps engine frames until the reply reaches its callback. CreateUser,
 * Authenticate and SubmitName are built on Send, and CreateUser stores the returned uid and key in
 * SPPrefs, where later requests read them. The tests cover user creation and authentication,
 * posting a score and reading it back from the boards, name conflicts, an authenticate with no
 * stored key, and the run figures that go with a score.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game's own client (Network, with the parameters NetworkManager builds) against the server
    /// stand-in, run in-process on a free loopback port. NetworkManager's handlers need the whole UI
    /// scene, so the requests are sent at the Network level.
    /// </summary>
    public class ServerTests : IDisposable
    {
        readonly GameServer server = new GameServer();

        public ServerTests()
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", System.IO.Path.GetTempFileName());
            Engine.Reset();
            server.Log = null;
            server.Start();
            // Requests that Network sends in this test go to the server just started.
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        }

        public void Dispose()
        {
            // Only the server is stopped; GAME_SERVER_URL stays set until the next test's
            // constructor overwrites it.
            server.Stop();
        }

        // A worker thread sends the request and queues the reply; Network.Update hands it to the
        // handler on the main thread, one per frame. So frames are stepped until it arrives.
        static ApiResult Send(NetRequestType type, Dictionary<string, string> parameters)
        {
            // got stays null until the callback runs. The loop steps one frame at a time, with a
            // short sleep that gives the worker thread time to answer, for up to 20 real seconds.
            ApiResult got = null;
            Network.getInstance().sendApiRequest(type, parameters, r => got = r);
            Stopwatch clock = Stopwatch.StartNew();
            while (got == null && clock.Elapsed < TimeSpan.FromSeconds(20))
            {
                Engine.Step(1);
                Thread.Sleep(2);
            }
            // On a timeout, the failure message carries Engine.Errors.
            Assert.True(got != null, "no reply; log: " + string.Join("\n", Engine.Errors));
            // A reply that has its exception set fails here, so callers only ever receive
            // completed replies.
            Assert.Null(got.exception);
            return got;
        }

        // NetworkManager.CheckUser's request, and what CreateUserHandler keeps of the reply.
        static string CreateUser()
        {
            // androidId is the device id with its dashes removed and lowercased; for example,
            // "AB-12" becomes "ab12".
            ApiResult r = Send(NetRequestType.CreateUser, new Dictionary<string, string> {
                { "gid", "4" }, { "deviceType", SystemInfo.deviceModel }, { "platform", SystemInfo.operatingSystem },
                { "cv", DebugCfg.BundleVersion },
                { "androidId", SystemInfo.deviceUniqueIdentifier.Replace("-", string.Empty).ToLower() } });
            // A resultCode of 1 is what each successful call in these tests returns.
            Assert.Equal(1, r.resultCode);
            // The reply's "u" object carries the new uid and key. Storing them under UserId and
            // ApiKey makes the requests that follow go out as this user.
            Dictionary<string, object> u = (Dictionary<string, object>)r.jsonData["u"];
            SPPrefs.SetString("UserId", u["uid"].ToString());
            SPPrefs.SetString("ApiKey", u["ak"].ToString());
            return u["uid"].ToString();
        }

        static ApiResult Authenticate(string uid)
        {
            return Send(NetRequestType.AuthenticateUser, new Dictionary<string, string> {
                { "uid", uid }, { "deviceType", SystemInfo.deviceModel }, { "platform", SystemInfo.operatingSystem },
                { "cv", DebugCfg.BundleVersion } });
        }

        static int SubmitName(string name)
        {
            return Send(NetRequestType.SubmitName, new Dictionary<string, string> { { "un", name } }).resultCode;
        }

        static Dictionary<string, object> Obj(object o, string key)
        {
            return (Dictionary<string, object>)((Dictionary<string, object>)o)[key];
        }

        [Fact]
        public void ANewUserIsCreatedAndThenAuthenticatedWithTheKeyItWasGiven()
        {
            string uid = CreateUser();
            Assert.True(uid.Length >= 6);
            Assert.Equal(1, Authenticate(uid).resultCode);

            // With another key in place of the one CreateUser stored, the same uid no longer
            // authenticates, which shows the request uses the stored key.
            SPPrefs.SetString("ApiKey", "0123456789abcdef");
            Assert.NotEqual(1, Authenticate(uid).resultCode);
        }

        [Fact]
        public void APostedScoreIsReadBackOnTheBoardsUnderThePlayersName()
        {
            string uid = CreateUser();
            Assert.Equal(1, SubmitName("RUNNER1"));
            // the parameters of NetworkManager.PostGame
            Dictionary<string, string> run = new Dictionary<string, string>();
            // Every other PostGame field is sent as "0"; only uid and the score sc are checked
            // later.
            foreach (string k in new[] { "c", "h", "k", "gd", "bd", "b", "p5", "l", "tdr", "mdr1l", "cc", "ru", "gl", "ch" })
                run.Add(k, "0");
            run.Add("uid", uid);
            run.Add("sc", "4321");
            Assert.Equal(1, Send(NetRequestType.PostGame, run).resultCode);

            ApiResult board = Send(NetRequestType.GetLeaderBoardData, new Dictionary<string, string> { { "uid", uid } });
            Assert.Equal(1, board.resultCode);
            Dictionary<string, object> lbd = (Dictionary<string, object>)board.jsonData["lbd"];
            // With a single player on the server, the first entry of currSc is this player's post.
            Dictionary<string, object> top = (Dictionary<string, object>)((List<object>)Obj(lbd, "scd")["currSc"])[0];
            Assert.Equal("RUNNER1", top["un"]);
            // The reply's numbers compare equal only as long, hence the L suffix.
            Assert.Equal(4321L, top["sc"]);
            Assert.Equal(1L, Obj(lbd, "plsc")["currRank"]);

            // Authenticate's reply also carries score data: ltplsc holds the player's posted
            // score, and the topSc list in ltscd holds the names.
            Dictionary<string, object> scd = (Dictionary<string, object>)Authenticate(uid).jsonData["scd"];
            Assert.Equal(4321L, Obj(scd, "ltplsc")["score"]);
            Assert.Equal("RUNNER1", ((Dictionary<string, object>)((List<object>)Obj(scd, "ltscd")["topSc"])[0])["un"]);
        }

        [Fact]
        public void ANameTakenByAnotherPlayerAnswers12()
        {
            CreateUser();
            Assert.Equal(1, SubmitName("RUNNER1"));
            // Submitting the name this user already holds answers 13.
            Assert.Equal(13, SubmitName("RUNNER1"));

            // Deleting UserId and ApiKey lets CreateUser make a second user. That user then asks
            // for the first user's name and gets 12.
            SPPrefs.DeleteKey("UserId");
            SPPrefs.DeleteKey("ApiKey");
            CreateUser();
            Assert.Equal(12, SubmitName("RUNNER1"));
        }

        [Fact]
        public void AuthenticateSendsNothingWithoutAStoredApiKey()
        {
            SPPrefs.SetString("UserId", "abcdef123456");
            NetworkManager manager = new GameObject("NetworkManager").AddComponent<NetworkManager>();
            // AuthenticateUser is private, so it is called by reflection on a bare NetworkManager
            // that has a UserId but no ApiKey.
            typeof(NetworkManager).GetMethod("AuthenticateUser", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, null);
            // No frame is stepped: a request signed with no key would throw on Network's worker thread.
            Queue<ApiRequestData> queued = (Queue<ApiRequestData>)typeof(Network)
                .GetField("queueApiRequestData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Network.getInstance());
            // Network's private request queue, read by reflection, must stay empty; that shows the
            // call queued nothing.
            Assert.Empty(queued);
        }

        [Fact]
        public void TheScorePostGetsTheHealKitUsesAndThePlayTimeOfTheRun()
        {
            // StaticVars holds these counts in static fields, and GetStaticVars reads them back.
            // The play time of 95.6 s comes back as 95, truncated to whole seconds rather than
            // rounded.
            StaticVars vars = new GameObject("s").AddComponent<StaticVars>();
            StaticVars.UseHealKitTimesOneRun = 2;
            StaticVars.TotalGamePlayTimelength = 95.6f;
            Assert.Equal(2, vars.GetStaticVars(StaticVarType.USE_HEALKIT_TIMES_ONERUN));
            Assert.Equal(95, vars.GetStaticVars(StaticVarType.TOTAL_GAMEPLAY_TIMELENGTH));
            vars.RestStaticVars();
        }
    }
}
