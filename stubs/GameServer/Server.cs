// Stand-in for the game's server (not here): answers the game's requests on 127.0.0.1 from data/*.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using ProtoBuf;
using ProtoBuf.Meta;

namespace GameServer
{
    /// <summary>
    /// Plain data server: each ExchangeMethod is answered with data/&lt;Method&gt;.json read as the
    /// reply type that Cmds1 expects (Replies), and with an empty body when there is no such file.
    /// It keeps no game rules; only the replies that show back what the player sent are taken from
    /// the request. Port is the one that ResControl/Res/Xml/ServerList.xml names.
    /// </summary>
    public static partial class Server
    {
        public const int Port = 18080;

        private static HttpListener listener;
        private static string dataFolder;
        private static string dataVersion;
        private static readonly HashSet<string> activatedAccounts = new HashSet<string>();
        private static string currentAccount = string.Empty;
        private static readonly Dictionary<string, long> createDates = new Dictionary<string, long>();
        private static readonly Dictionary<string, List<string>> madeNicks = new Dictionary<string, List<string>>();
        private static readonly Dictionary<string, long> freeDraws = new Dictionary<string, long>();
        private static readonly Dictionary<string, string> headCards = new Dictionary<string, string>();
        private static readonly HashSet<ExchangeMethod> AccountMethods = new HashSet<ExchangeMethod>
        {
            ExchangeMethod.LoginByDevice, ExchangeMethod.UseLoginActivationCode, ExchangeMethod.GetRoleInfo, ExchangeMethod.HandleErrorLog,
        };
        private static readonly RuntimeTypeModel model = StoredValueModel();
        private static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings { ContractResolver = new StoredValueResolver() };

        public static void Start()
        {
            if (listener != null)
            {
                return;
            }
            dataFolder = FindDataFolder();
            dataVersion = ReadDataVersion();
            lock (activatedAccounts)
            {
                activatedAccounts.Clear();
            }
            createDates.Clear();
            socials.Clear();
            madeNicks.Clear();
            freeDraws.Clear();
            headCards.Clear();
            currentAccount = string.Empty;
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            listener.BeginGetContext(OnContext, listener);
        }

        public static void Stop()
        {
            if (listener == null)
            {
                return;
            }
            listener.Close();
            listener = null;
        }

        /// <summary>
        /// For tests only: the account's next login reports it as activated. Nothing else marks
        /// an account activated, and UseLoginActivationCode refuses every code.
        /// </summary>
        public static void ActivateAccount(string account)
        {
            lock (activatedAccounts)
            {
                activatedAccounts.Add(account);
            }
        }

        private static void OnContext(IAsyncResult result)
        {
            HttpListener owner = (HttpListener)result.AsyncState;
            HttpListenerContext context;
            try
            {
                context = owner.EndGetContext(result);
                owner.BeginGetContext(OnContext, owner);
            }
            catch (Exception)
            {
                // The listener was stopped.
                return;
            }
            try
            {
                Answer(context);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: " + context.Request.Url + ": " + e);
                context.Response.StatusCode = 500;
                context.Response.Close();
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            byte[] answer;
            if (context.Request.HttpMethod == "POST" && (path.EndsWith("/api/user2/DataExchange/") || path.EndsWith("/api/fielcountry/DataExchange/")))
            {
                MemoryStream body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                answer = Exchange(body.ToArray());
                context.Response.ContentType = "application/x-protobuf";
            }
            else if (context.Request.HttpMethod == "GET" && path == "/api/user/Version")
            {
                answer = Encoding.UTF8.GetBytes(dataVersion);
            }
            else if (context.Request.HttpMethod == "GET" && path.StartsWith("/ResControl/"))
            {
                // Blank art: the resources are not here.
                answer = new byte[0];
            }
            else
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            context.Response.ContentLength64 = answer.Length;
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }

        private static byte[] Exchange(byte[] request)
        {
            ExchangeData data = (ExchangeData)model.Deserialize(new MemoryStream(request), null, typeof(ExchangeData));
            ExchangeMethod method = data.header.method;
            if (string.IsNullOrEmpty(data.header.roleId) && !AccountMethods.Contains(method))
            {
                // A role's request before a role is logged in (the debug console at the login or
                // activation screen): the activation check stays in force.
                return Envelope(ExchangeMethod.Error, ToBytes("账号未登录"));
            }
            string key = Keys.TryGetValue(method, out Func<byte[], string> keyOf) ? keyOf(data.body) : null;
            switch (method)
            {
                case ExchangeMethod.UseLoginActivationCode:
                    return Envelope(ExchangeMethod.Error, ToBytes("激活码无效"));
                case ExchangeMethod.Charge:
                    return Envelope(ExchangeMethod.Error, ToBytes("未收到付款，充值未完成"));
                case ExchangeMethod.SetTutorialStep:
                    // The new step, as sent.
                    return Envelope(method, data.body);
                case ExchangeMethod.MakeNick:
                    // The chosen nick: the first of [nick, sex]; the account's role is under both from now on.
                    madeNicks[currentAccount] = Strings(data.body);
                    return Envelope(method, ToBytes(madeNicks[currentAccount][0]));
                case ExchangeMethod.GetFriendList:
                case ExchangeMethod.RemoveFriend:
                case ExchangeMethod.AcceptInvite:
                case ExchangeMethod.RefuseInvite:
                case ExchangeMethod.GetSociatysByName:
                case ExchangeMethod.AddSociatyByScId:
                case ExchangeMethod.CancelAddSociaty:
                case ExchangeMethod.CreateSociaty:
                case ExchangeMethod.ModifySociatyInfo:
                case ExchangeMethod.RemoveSociatyMember:
                case ExchangeMethod.EnhanceSociatyMember:
                case ExchangeMethod.AgreeAddSociaty:
                case ExchangeMethod.GetAddSociatyList:
                case ExchangeMethod.DissolveSociaty:
                case ExchangeMethod.LeaveSociaty:
                case ExchangeMethod.GetMySociaty:
                    // The account's friends and guild with the change sent (Social.cs).
                    return Envelope(method, ToBytes(SocialReply(method, Strings(data.body))));
                case ExchangeMethod.GetStageInfo:
                    // The stage asked (data/GetStageInfo.<chapter>_<stage>.json, else the plain file) under
                    // the chapter and stage asked: [chapter, stage].
                    List<string> asked = Strings(data.body);
                    ZhenConfig stage = (ZhenConfig)Read(method, key);
                    stage.Chapter = int.Parse(asked[0]);
                    stage.Stage = int.Parse(asked[1]);
                    return Envelope(method, ToBytes(stage));
                case ExchangeMethod.GetNewCard:
                {
                    // The diamond and famous draws are free once (their reply gives the free hours): the
                    // account's later draws of the type in this server run pay, data/GetNewCard.<type>.Paid.json.
                    // Each free draw was taken at its request, and its countdown runs from then.
                    string draw = currentAccount + "/" + key;
                    RewardConfig drawn = (RewardConfig)Read(method, freeDraws.ContainsKey(draw) ? key + ".Paid" : key);
                    if (key == GetNewCardType.Diamond.ToString() && drawn.roleInfo.GetDiamondCardFreeHour > 0
                        || key == GetNewCardType.ProbDiamond.ToString() && drawn.roleInfo.GetProbDiamondCardFreeHour > 0)
                    {
                        freeDraws.TryAdd(draw, DateTime.UtcNow.Ticks);
                    }
                    drawn.roleInfo.LastGetDiamondCardTick = freeDraws.GetValueOrDefault(currentAccount + "/" + GetNewCardType.Diamond);
                    drawn.roleInfo.LastGetProbDiamodCardTick = freeDraws.GetValueOrDefault(currentAccount + "/" + GetNewCardType.ProbDiamond);
                    return Envelope(method, ToBytes(WithHeadCard(drawn)));
                }
                case ExchangeMethod.SetHeadCard:
                    // The helper card sent: the account's role is under it from now on.
                    headCards[currentAccount] = Body<string>(data.body);
                    break;
                case ExchangeMethod.GetRoleInfo:
                case ExchangeMethod.SelectInitCard:
                    // The role of the data file, created when its account first logged in (unless the file
                    // says when), under the nick and sex its account chose: [nick, "0" for a woman or "1"].
                    Role role = (Role)Read(method);
                    if (madeNicks.TryGetValue(currentAccount, out List<string> made))
                    {
                        role.Nick = made[0];
                        role.Sex = made[1] == "0";
                    }
                    return Envelope(method, ToBytes(WithHeadCard(role)));
                case ExchangeMethod.LoginByDevice:
                    // The user of the data file under the account sent: [account, platform].
                    string account = Strings(data.body)[0];
                    currentAccount = account;
                    // The role's creation time: its first login in this server run.
                    createDates.TryAdd(account, DateTime.UtcNow.Ticks);
                    User user = (User)Read(method);
                    user.name = account;
                    lock (activatedAccounts)
                    {
                        user.IsActivation = activatedAccounts.Contains(account);
                    }
                    return Envelope(method, ToBytes(user));
            }
            return Envelope(method, ToBytes(WithHeadCard(Read(method, key))));
        }

        /// <summary>
        /// The reply with the helper card that its account chose, where it carries the role; a whole role
        /// (GetRoleInfo, PvPFinish ...) without a creation date was created when its account first logged in.
        /// </summary>
        private static object WithHeadCard(object reply)
        {
            if (reply is Role whole && whole.CreateDate == 0)
            {
                whole.CreateDate = createDates.GetValueOrDefault(currentAccount);
            }
            RoleInfo info = reply is Role role ? role.RoleInfo : reply is RewardConfig reward ? reward.roleInfo : reply as RoleInfo;
            if (info != null && headCards.TryGetValue(currentAccount, out string card))
            {
                info.HeadCardId = card;
            }
            return reply;
        }

        private static byte[] Envelope(ExchangeMethod method, byte[] body)
        {
            ExchangeData reply = new ExchangeData
            {
                header = new DataHeader { method = method, severTicks = DateTime.UtcNow.Ticks },
                body = body
            };
            return ToBytes(reply);
        }

        /// <summary>
        /// The reply for the key sent (see Keys) in data/&lt;account&gt;/&lt;Method&gt;.&lt;key&gt;.json or
        /// data/&lt;Method&gt;.&lt;key&gt;.json, else the plain reply in data/&lt;account&gt;/&lt;Method&gt;.json
        /// (for the account that logged in last) or data/&lt;Method&gt;.json, as the type that Cmds1
        /// expects, or null.
        /// </summary>
        private static object Read(ExchangeMethod method, string key = null)
        {
            foreach (string name in key == null ? new[] { method + ".json" } : new[] { method + "." + key + ".json", method + ".json" })
            {
                foreach (string file in new[] { Path.Combine(dataFolder, currentAccount, name), Path.Combine(dataFolder, name) })
                {
                    if (File.Exists(file))
                    {
                        return Over(method, file).ToObject(Replies[method], JsonSerializer.Create(jsonSettings));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The reply in the file: a file other than data/&lt;Method&gt;.json holds only what differs from it, so
        /// an object is laid over that file's: objects merged field by field, a list or a plain value
        /// replaced whole, a field set to null back to its default. A list stays whole.
        /// </summary>
        private static JToken Over(ExchangeMethod method, string file)
        {
            JToken reply = JToken.Parse(File.ReadAllText(file));
            string plain = Path.Combine(dataFolder, method + ".json");
            if (file == plain || !(reply is JObject changes) || !File.Exists(plain))
            {
                return reply;
            }
            JObject whole = JObject.Parse(File.ReadAllText(plain));
            whole.Merge(changes, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace, MergeNullValueHandling = MergeNullValueHandling.Merge });
            foreach (JProperty unset in whole.Descendants().OfType<JProperty>().Where(p => p.Value.Type == JTokenType.Null).ToList())
            {
                unset.Remove();
            }
            return whole;
        }

        private static List<string> Strings(byte[] body)
        {
            return (List<string>)model.Deserialize(new MemoryStream(body), null, typeof(List<string>));
        }

        private static T Body<T>(byte[] body)
        {
            return (T)model.Deserialize(new MemoryStream(body), null, typeof(T));
        }

        private static byte[] ToBytes(object value)
        {
            MemoryStream stream = new MemoryStream();
            if (value != null)
            {
                model.Serialize(stream, value);
            }
            return stream.ToArray();
        }

        /// <summary>
        /// stubs/GameServer/data under the folder that holds Game.sln, found upwards from the current
        /// directory or from the program's folder; else the copy beside the program.
        /// </summary>
        private static string FindDataFolder()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    if (File.Exists(Path.Combine(dir.FullName, "Game.sln")))
                    {
                        return Path.Combine(dir.FullName, "stubs", "GameServer", "data");
                    }
                }
            }
            return Path.Combine(AppContext.BaseDirectory, "data");
        }

        /// <summary>
        /// A digest of the data files, so that the game's table cache is renewed when they change.
        /// </summary>
        private static string ReadDataVersion()
        {
            StringBuilder all = new StringBuilder();
            foreach (string file in Directory.GetFiles(dataFolder, "*.json").OrderBy(f => f, StringComparer.Ordinal))
            {
                all.Append(Path.GetFileName(file)).Append(File.ReadAllText(file));
            }
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(all.ToString())));
        }

        /// <summary>
        /// A member whose getter or setter works on the client's state (RoleInfo.Coin, Leadership
        /// ...) keeps its value in a field named "_" + its name; the server reads and writes that
        /// field, so that none of the client's code runs here.
        /// </summary>
        private static FieldInfo StoredField(MemberInfo member)
        {
            if (!(member is PropertyInfo))
            {
                return null;
            }
            return member.DeclaringType.GetField("_" + member.Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
        }

        private static RuntimeTypeModel StoredValueModel()
        {
            RuntimeTypeModel result = RuntimeTypeModel.Create();
            foreach (Type type in typeof(ExchangeData).Assembly.GetTypes())
            {
                List<MemberInfo> members = type.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .Where(m => m.IsDefined(typeof(ProtoMemberAttribute), false)).ToList();
                if (!members.Any(m => StoredField(m) != null))
                {
                    continue;
                }
                MetaType meta = result.Add(type, false);
                foreach (MemberInfo member in members)
                {
                    meta.Add(member.GetCustomAttribute<ProtoMemberAttribute>().Tag, (StoredField(member) ?? member).Name);
                }
            }
            return result;
        }

        private class StoredValueResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                FieldInfo field = StoredField(member);
                if (field != null)
                {
                    property.ValueProvider = new ReflectionValueProvider(field);
                    property.Writable = true;
                }
                return property;
            }
        }
    }
}
