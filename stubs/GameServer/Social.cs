// Stand-in for the game's server (not here): the friend and guild replies, kept per account for the server run.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static partial class Server
    {
        /// <summary>
        /// An account's friends, guild applications, guild and guild applicants in this server run:
        /// the data files' lists with the changes that its requests sent.
        /// </summary>
        private class Social
        {
            public FriendBag Friends;
            public List<string> Applications = new List<string>();
            public SociatyConfig Guild;
            public List<SociatyMemberConfig> Applicants;
        }

        private static readonly Dictionary<string, Social> socials = new Dictionary<string, Social>();

        /// <summary>
        /// The reply to a friend or guild request, with the change that the request names applied
        /// to the account's lists: sent is [player], [guild], [name], [member], [member, agree],
        /// [slogan, desc, icon] or [name, slogan, desc, icon].
        /// </summary>
        private static object SocialReply(ExchangeMethod method, List<string> sent)
        {
            if (!socials.TryGetValue(currentAccount, out Social mine))
            {
                mine = new Social
                {
                    Friends = (FriendBag)Read(ExchangeMethod.GetFriendList),
                    Guild = (SociatyConfig)Read(ExchangeMethod.GetMySociaty),
                    Applicants = (List<SociatyMemberConfig>)Read(ExchangeMethod.GetAddSociatyList),
                };
                socials[currentAccount] = mine;
            }
            switch (method)
            {
                case ExchangeMethod.RemoveFriend:
                    mine.Friends.Friends.RemoveAll(f => f.PlayID == sent[0]);
                    return mine.Friends;
                case ExchangeMethod.AcceptInvite:
                    mine.Friends.Friends.AddRange(mine.Friends.Invites.Where(f => f.PlayID == sent[0]));
                    mine.Friends.Invites.RemoveAll(f => f.PlayID == sent[0]);
                    return mine.Friends;
                case ExchangeMethod.RefuseInvite:
                    mine.Friends.Invites.RemoveAll(f => f.PlayID == sent[0]);
                    return mine.Friends;
                case ExchangeMethod.GetSociatysByName:
                    return ((List<SociatyConfig>)Read(ExchangeMethod.GetSociatyList)).Where(g => g.Name.Contains(sent[0])).ToList();
                case ExchangeMethod.AddSociatyByScId:
                    if (!mine.Applications.Contains(sent[0]))
                    {
                        mine.Applications.Add(sent[0]);
                    }
                    return mine.Applications;
                case ExchangeMethod.CancelAddSociaty:
                    mine.Applications.Remove(sent[0]);
                    return mine.Applications;
                case ExchangeMethod.CreateSociaty:
                {
                    // The guild of the data file under the name, slogan, desc and icon sent.
                    KeyValuePair<SociatyConfig, RewardConfig> created = (KeyValuePair<SociatyConfig, RewardConfig>)Read(method);
                    created.Key.Name = sent[0];
                    created.Key.Slogan = sent[1];
                    created.Key.Desc = sent[2];
                    created.Key.IcoInfo = sent[3];
                    mine.Guild = created.Key;
                    return created;
                }
                case ExchangeMethod.ModifySociatyInfo:
                    mine.Guild.Slogan = sent[0];
                    mine.Guild.Desc = sent[1];
                    mine.Guild.IcoInfo = sent[2];
                    return mine.Guild;
                case ExchangeMethod.RemoveSociatyMember:
                    mine.Guild.Members.RemoveAll(m => m._id == sent[0]);
                    return mine.Guild;
                case ExchangeMethod.EnhanceSociatyMember:
                    foreach (SociatyMemberConfig member in mine.Guild.Members)
                    {
                        if (member._id == sent[0])
                        {
                            member.Job = SociatyMemberJob.Chairman;
                            mine.Guild.CreaterId = member._id;
                            mine.Guild.CreaterNick = member.Name;
                        }
                        else if (member.Job == SociatyMemberJob.Chairman)
                        {
                            member.Job = SociatyMemberJob.Normal;
                        }
                    }
                    return mine.Guild;
                case ExchangeMethod.AgreeAddSociaty:
                {
                    SociatyMemberConfig applicant = mine.Applicants.Find(m => m._id == sent[0]);
                    mine.Applicants.Remove(applicant);
                    if (applicant != null && bool.Parse(sent[1]))
                    {
                        applicant.SociatyId = mine.Guild._id;
                        applicant.PassVerify = true;
                        mine.Guild.Members.Add(applicant);
                    }
                    return mine.Guild;
                }
                case ExchangeMethod.GetAddSociatyList:
                    return mine.Applicants;
                case ExchangeMethod.DissolveSociaty:
                case ExchangeMethod.LeaveSociaty:
                    // No guild: one without a creator.
                    mine.Guild = new SociatyConfig();
                    return Read(method);
                case ExchangeMethod.GetMySociaty:
                    return mine.Guild;
            }
            // GetFriendList.
            return mine.Friends;
        }
    }
}
