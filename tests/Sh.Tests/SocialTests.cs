/*
 * Runs the game's clan, chat, clan war, donation and tourney features end to end. Each test first
 * calls StartGame, which boots the game scene against a local GameServer that StartServer creates
 * once and keeps in the static _server. The test then acts through the game's own managers,
 * commands or UI components and pumps the player loop with RunUntil until the server's answers
 * arrive. A second player is played by ClanMate, which posts raw wire messages over HTTP to the
 * same server URL under its own session. All tests share one running game and one server, so each
 * must cope with what earlier tests left behind: EnsureInClan reuses any clan, InANewClan leaves
 * it first, and tests that change server statics or response handlers restore them in finally
 * blocks. Some tests build client objects directly and check their rules with no server request at
 * all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Sh.Chat;
using Sh.ServerInteraction;
using Sh.UnityUI;
using UnityEngine;
using Xunit;

namespace Sh.Tests
{
    /// <summary>
    /// Clans and chat through the game's own code, on the engine stand-in with the game started
    /// against the server stand-in (the settings come from data/settings.bin).
    /// </summary>
    [Collection("PlayerLoop")]
    public class SocialTests
    {
        /// <summary>
        /// Created lazily by StartServer and never replaced afterwards. Tests and the
        /// FightOutTheWar helper call its phase and gift methods directly, so every test reads and
        /// changes the same server state.
        /// </summary>
        private static global::Server.GameServer _server;

        // ---- jobs ----

        [Fact]
        public void GlobalChatMessageIsReceivedNewestFirstUnderTheWelcome()
        {
            Assert.True(StartGame());
            // The mutable controller is the one that takes incoming batches. The same channel is
            // then read back through Session.Chat.GetMessages, so the test checks both the entry
            // point and the stored list.
            BaseChatController global = Main.Instance.Session.Chat.GetMutableChatController(ChatType.GLOBAL);
            // Taken before the injection because earlier tests on the shared game may have left
            // unread global messages; the last assertion only checks that the count rose by two.
            int unread = global.GetNewMessages().GetCount();

            // Both are server-authored system messages built by SystemMessage, and no server
            // request is involved. Id 501 at time 100 is passed before id 502 at time 200, so a
            // newest-first list has to reverse them.
            global.ProcessNewMessages(new List<ChatMsg> { SystemMessage(501, 100, "first"), SystemMessage(502, 200, "second") });

            IList<IChatMessage> messages = Main.Instance.Session.Chat.GetMessages(ChatType.GLOBAL).AsList();
            // Every other message in the list is filtered out. Only the relative order of the two
            // injected ids is checked, and 502 must come ahead of 501.
            Assert.Equal(new long[] { 502, 501 }, messages.Select(m => m.GetId()).Where(id => id == 501 || id == 502));
            Assert.Equal("second", ((ISimpleChatMessage) messages.First(m => m.GetId() == 502)).GetText());
            // The welcome entry must still be present after the injection, next to the injected
            // messages.
            Assert.Contains(messages, m => m is WelcomeChatMessage);
            Assert.Equal(unread + 2, global.GetNewMessages().GetCount());
        }

        [Fact]
        public void GlobalChatMessageTypedInTheChatPanelComesBackFromTheServerWithItsAuthorAndItsBadWordMasked()
        {
            Assert.True(StartGame());
            // The GUID suffix makes the text unique, so a message left by an earlier run against
            // the same server cannot satisfy the search below.
            string text = "hello " + Guid.NewGuid().ToString("N");
            // This goes through the real panel. ShowChat makes the ChatPanelContent that
            // FindObjectOfType finds, and the channel is set to GLOBAL before the keyboard opens
            // so the message goes to the global chat.
            Main.Instance.GuiManager.ShowChat();
            Sh.UnityUI.ChatPanelContent chat = UnityEngine.Object.FindObjectOfType<Sh.UnityUI.ChatPanelContent>();
            chat.SetChatType(ChatType.GLOBAL);

            chat.OnOpenKeyboardClicked();
            // Exactly one input panel must exist once the keyboard is open; Single throws if there
            // are none or several.
            UnityEngine.Object.FindObjectsOfType<Sh.UnityUI.ChatInputPanel>().Single().SetText(text + " shit");
            // Ending the edit is what sends the message. The text shows up only after the server
            // has answered, which is why the next step waits.
            chat.OnEndEditMessage();

            // The lambda matches with StartsWith rather than equality because the server returns
            // the text with the bad word masked. FirstOrDefault yields null until the answer has
            // arrived.
            Func<ISimpleChatMessage> sent = () => Main.Instance.Session.Chat.GetMessages(ChatType.GLOBAL).AsList()
                .OfType<ISimpleChatMessage>().FirstOrDefault(m => m.GetText().StartsWith(text));
            Assert.True(RunUntil(() => sent() != null));
            // Worked example: the bad word typed at the end comes back as three stars, so the
            // expected text is the unique prefix followed by " ***".
            Assert.Equal(text + " ***", sent().GetText());
            // The server attributes the message to this session's player rather than to a system
            // or other author.
            Assert.True(sent().GetAuthor().IsSessionOwner());

            // A good word early on shields no later bad word, and a bad word run twice is masked twice.
            text = "hello " + Guid.NewGuid().ToString("N");
            chat.OnOpenKeyboardClicked();
            UnityEngine.Object.FindObjectsOfType<Sh.UnityUI.ChatInputPanel>().Single().SetText(text + " scunthorpe bullshit shitshit");
            chat.OnEndEditMessage();
            Assert.True(RunUntil(() => sent() != null));
            // Worked example: the earlier word is left as typed, a word that ends in the bad word
            // keeps its own prefix ("bull***"), and a doubled run becomes two three-star masks
            // ("******").
            Assert.Equal(text + " scunthorpe bull*** ******", sent().GetText());
            // The panel is hidden again so later tests do not start with the chat open.
            Main.Instance.GuiManager.HideChat();
        }

        [Fact]
        public void ResourcesSharedThroughTheShareDialogReachTheGlobalChat()
        {
            Assert.True(StartGame());
            // Next(1000) returns 0 to 999, so the count lies between 1000 and 1999. This keeps the
            // share apart from shares that earlier runs left in the global chat.
            int count = 1000 + new System.Random().Next(1000);
            // ShowDialog returns the created dialog. Init has to run before the click because the
            // controller passed here carries the resource type and count that the click shares.
            var dialog = Main.Instance.GuiManager.ShowDialog<Sh.UnityUI.Dialogs.ShareToChat.ShareToChatDialog>();
            dialog.Init(new Sh.UnityUI.Dialogs.ShareToChat.ShareResourceController(Sh.Settings.ResourceType.GOLD, count,
                Sh.UnityUI.Dialogs.ShareToChat.ShareToChatDialogButtons.All));

            dialog.OnShareToGlobalClick();

            // The match needs both the count and the GOLD type, so the message found is the one
            // this share produced.
            Assert.True(RunUntil(() => Main.Instance.Session.Chat.GetMessages(ChatType.GLOBAL).AsList()
                .OfType<IResourceChatMessage>().Any(m => m.GetCount() == count && m.GetResourceType() == Sh.Settings.ResourceType.GOLD)));
        }

        [Fact]
        public void ClanCreatedOnTheServerBecomesThePlayersClanAndASecondIsRefused()
        {
            Assert.True(StartGame());
            Sh.Clans.ClanManager clans = Main.Instance.Session.ClanManager;
            // The shared game may still be in a clan from an earlier test. This test leaves
            // without waiting for the leave to finish, and then relies on the first create
            // succeeding.
            if (clans.IsPlayerInClan())
            {
                clans.LeaveClan();
            }
            // The callbacks append in the order the answers arrive, so results[0] belongs to the
            // first create and results[1] to the second.
            var results = new List<ClanOperationResult.Types.Type>();
            var info = new ClanInfo(0, "Wolves", 0, ClanInvitePolicy.OPEN, new ClanInfo.Types.ClanEmblem(1, 1, 2, 1), "pack", 0, null, 1, null,
                new List<ClanInfo.Types.RoleAlias>());

            // The callback receives the server's operation result. The test waits on the list
            // length rather than on clan state, so a refused create still ends the wait.
            Sh.ServerInteraction.Commands.ClanCommands.SendCreate(info, result => results.Add(result.Result));
            Assert.True(RunUntil(() => results.Count == 1));

            Assert.Equal(ClanOperationResult.Types.Type.SUCCESS, results[0]);
            Assert.True(clans.IsPlayerInClan());
            Assert.Equal("Wolves", clans.GetPlayerClan().Name);
            // A positive id shows that the clan the manager now holds came back from the server.
            Assert.True(clans.GetPlayerClan().Id > 0);

            // The identical info is sent again while the player already belongs to the new clan.
            // The expected answer is PLAYER_ALREADY_AT_ANOTHER_CLAN.
            Sh.ServerInteraction.Commands.ClanCommands.SendCreate(info, result => results.Add(result.Result));
            Assert.True(RunUntil(() => results.Count == 2));
            Assert.Equal(ClanOperationResult.Types.Type.PLAYER_ALREADY_AT_ANOTHER_CLAN, results[1]);
        }

        [Fact]
        public void ClanCreatedFromTheCreateTabInAChosenRegionIsPaidForAndItsEditIsKept()
        {
            Assert.True(StartGame());
            Sh.Clans.ClanManager clans = Main.Instance.Session.ClanManager;
            if (clans.IsPlayerInClan())
            {
                clans.LeaveClan();
                // Unlike the plain leave in some other tests, this one waits for the leave to take
                // effect, so the reload below starts outside any clan.
                Assert.True(RunUntil(() => !clans.IsPlayerInClan()));
            }
            // The gold as the server has it (other tests' clans were paid for on the server only).
            Assert.True(Reload());
            // The manager is read again after the reload instead of reusing the reference taken
            // before it.
            clans = Main.Instance.Session.ClanManager;
            // Both values are read now so the last check can compare against them after a second
            // reload. For example, 10000 gold and a price of 1000 must end at 9000.
            int price = DataHelper.Clans.GetCreateClanPrice()[Sh.Settings.ResourceType.GOLD];
            int gold = Game.Instance.Location.OurResources.Current[Sh.Settings.ResourceType.GOLD];

            // The clan hall's Clan button, the Create tab: the minimum rating steps through the settings' steps.
            var dialog = Main.Instance.GuiManager.ShowDialog<Sh.UnityUI.Dialogs.Clans.ClanDialog>();
            dialog.Init(true);
            // This clicks the tab whose id is 0 through its Button component, the same way a tap
            // would. The create page is looked up only after that click.
            dialog.GetComponentsInChildren<Sh.UnityUI.Dialogs.Clans.ClanPageControlTab>().First(tab => tab.GetId() == 0)
                .GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            // SingleOrDefault followed by NotNull gives a plain assertion failure, rather than an
            // exception, when the page did not appear.
            var create = dialog.GetComponentsInChildren<Sh.UnityUI.Dialogs.Clans.CreateClanPage>().SingleOrDefault();
            Assert.NotNull(create);
            // One click on the rating and one on the policy. The later asserts therefore expect
            // index 1 of GetMinRatingIntervals and the BY_REQUEST policy.
            create.NextMinRatingClick();
            create.NextPolicyTypeClick();

            // The region dialog lists the settings' regions; the one clicked is the clan's.
            create.OnChangeLocaleClicked();
            // Regions are found by type once the region dialog has opened. More than one is
            // required, so the region chosen is one of several listed.
            var regions = UnityEngine.Object.FindObjectsOfType<Scripts.UnityUI.Dialogs.Clans.ClanRegionCarouselItem>();
            Assert.True(regions.Length > 1);
            // The region is read before the click so the clan's locale can be compared with it by
            // id afterwards.
            Sh.Settings.Locale region = regions.Last().Data.Region;
            regions.Last().OnClick();
            // The name field is told apart from the other input fields by its character limit,
            // which equals the settings' maximum name length.
            create.GetComponentsInChildren<UnityEngine.UI.InputField>().First(field => field.characterLimit == DataHelper.Clans.NameLength.Max).text = "Night Herons";
            create.OnCreateButtonClick();

            // The wait needs both membership and the manager's lock to have cleared, since the
            // clan's fields are read right afterwards.
            Assert.True(RunUntil(() => clans.IsPlayerInClan() && !clans.IsLocked()));
            Sh.Clans.IClanDataFull clan = clans.GetPlayerClan();
            Assert.Equal("Night Herons", clan.Name);
            Assert.Equal(region.Id, clan.Locale.Id);
            Assert.Equal(DataHelper.Clans.GetMinRatingIntervals()[1], clan.MinRatingToJoin);
            Assert.Equal(ClanInvitePolicy.BY_REQUEST, clan.InvitePolicy);

            // Its info page's Edit: the new description and minimum rating are the server's too.
            dialog = Main.Instance.GuiManager.ShowDialog<Sh.UnityUI.Dialogs.Clans.ClanDialog>();
            dialog.Init(true);
            // The test expects exactly one info page now that the player is in a clan; its edit
            // button opens the edit page checked next.
            dialog.GetComponentsInChildren<Sh.UnityUI.Dialogs.Clans.ClanInfoPage>().Single().OnEditClanClicked();
            var edit = dialog.GetComponentsInChildren<Scripts.UnityUI.Dialogs.Clans.ClanEditPage>().SingleOrDefault();
            Assert.NotNull(edit);
            // The edit page has a single input field, and the new description is written into it.
            edit.GetComponentsInChildren<UnityEngine.UI.InputField>().Single().text = "herons by the lake";
            // One more step from the clan's current rating moves it from index 1 to index 2 of the
            // intervals, which is what the check after the reload expects.
            edit.NextMinRatingClick();
            edit.OnSubmitClicked();
            // The wait ends when the manager's lock clears, which the test uses as the sign that
            // the edit request was answered.
            Assert.True(RunUntil(() => !clans.IsLocked()));

            // After a reload the clan is as edited and the gold is less by the price.
            Assert.True(Reload());
            Assert.True(RunUntil(() => Main.Instance.Session.ClanManager.IsPlayerInClan()));
            clan = Main.Instance.Session.ClanManager.GetPlayerClan();
            Assert.Equal("herons by the lake", clan.Description);
            Assert.Equal(DataHelper.Clans.GetMinRatingIntervals()[2], clan.MinRatingToJoin);
            // The gold read before creation, minus the settings' price, must match the balance the
            // server reports after the reload.
            Assert.Equal(gold - price, Game.Instance.Location.OurResources.Current[Sh.Settings.ResourceType.GOLD]);
        }

        [Fact]
        public void TheJoinTabListsTheOpenClansAndOneIsJoinedFromItsInfo()
        {
            Assert.True(StartGame());
            Sh.Clans.ClanManager clans = Main.Instance.Session.ClanManager;
            if (clans.IsPlayerInClan())
            {
                clans.LeaveClan();
            }
            // A random suffix from 0 to 99999 keeps these clan names apart from those made by
            // earlier runs on the same server.
            string suffix = new System.Random().Next(100000).ToString();
            // Two open clans and one by-request clan. The Join tab is expected to list the open
            // ones and leave the by-request one out.
            foreach (var clan in new[] { ("Kites" + suffix, ClanInvitePolicy.OPEN), ("Terns" + suffix, ClanInvitePolicy.OPEN), ("Rooks" + suffix, ClanInvitePolicy.BY_REQUEST) })
            {
                var info = new ClanInfo(0, clan.Item1, 0, clan.Item2, new ClanInfo.Types.ClanEmblem(1, 1, 2, 1), clan.Item1, 0, null, 1, null,
                    new List<ClanInfo.Types.RoleAlias>());
                // AnotherPlayer(0) is called on every pass, so each clan is founded by a new
                // player outside any clan. The clan info is serialized and wrapped with the field
                // numbers exactly as given.
                AnotherPlayer(0).Send(BaseRequest.Types.Type.CREATE_CLAN, 902, new global::Server.WireWriter().Bytes(1, info.ToByteArray()));
            }

            // The clan hall's Clan button opens on the Join tab: the server's open clans.
            var dialog = Main.Instance.GuiManager.ShowDialog<Sh.UnityUI.Dialogs.Clans.ClanDialog>();
            dialog.Init(true);
            // Carousel items whose Data is null are skipped, so only items bound to a clan are
            // compared.
            Func<List<Scripts.UnityUI.Dialogs.Clans.ClanInfoCarouselItem>> listed = () => dialog
                .GetComponentsInChildren<Scripts.UnityUI.Dialogs.Clans.ClanInfoCarouselItem>().Where(item => item.Data != null).ToList();
            // The wait is on "Terns" alone. The other two names are then checked against the same
            // list without waiting again.
            Assert.True(RunUntil(() => listed().Any(item => item.Data.GetClan().Name == "Terns" + suffix)));
            Assert.Contains(listed(), item => item.Data.GetClan().Name == "Kites" + suffix);
            Assert.DoesNotContain(listed(), item => item.Data.GetClan().Name == "Rooks" + suffix);

            // Clicking the listed clan opens its info page, and the join button on that page sends
            // the request.
            listed().First(item => item.Data.GetClan().Name == "Terns" + suffix).OnClicked();
            dialog.GetComponentsInChildren<Sh.UnityUI.Dialogs.Clans.ClanInfoPage>().Single().OnJoinClanClicked();

            Assert.True(RunUntil(() => clans.IsPlayerInClan() && clans.GetPlayerClan().Name == "Terns" + suffix));
            // Open dialogs are closed so later tests find no ClanDialog left over.
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        [Fact]
        public void PlayersClanIsFoundBySearchShowsItsMembersAndIsLeft()
        {
            Assert.True(StartGame());
            Sh.Clans.ClanManager clans = Main.Instance.Session.ClanManager;
            // EnsureInClan may reuse a clan from an earlier test, so the name searched for is read
            // from the clan itself rather than taken from the literal.
            Assert.True(EnsureInClan("Ravens"));
            string name = clans.GetPlayerClan().Name;

            List<Sh.Clans.IClanData> found = null;
            Action<IEnumerable<Sh.Clans.IClanData>> onFound = result => found = result.ToList();
            // The handler is attached before the request so the answer cannot be missed, and it is
            // removed afterwards so later searches do not keep writing into this test's variable.
            clans.EventDispatcher.ClanSearchResult += onFound;
            clans.RequestSearch(name);
            Assert.True(RunUntil(() => found != null));
            clans.EventDispatcher.ClanSearchResult -= onFound;
            Assert.Contains(found, clan => clan.Name == name);

            Sh.Clans.IClanDataFull info = null;
            Action<Sh.Clans.IClanDataFull> onInfo = clan => info = clan;
            clans.EventDispatcher.ClanDataChanged += onInfo;
            // The id comes from the search result, so this also checks that search results carry
            // usable ids.
            clans.RequestClanInfo(found.First(clan => clan.Name == name).Id);
            Assert.True(RunUntil(() => info != null));
            clans.EventDispatcher.ClanDataChanged -= onInfo;
            // Game.Id is this player's own id, so the full info must list the player as a member.
            Assert.True(info.ContainsMember(Game.Id));

            int entersOrLeaves = 0;
            Action onEntersOrLeaves = () => entersOrLeaves++;
            clans.EventDispatcher.PlayerEntersOrLeavesClan += onEntersOrLeaves;
            // LeaveClan changes the local state at once, as the next assert shows. Even so, the
            // test expects two enter-or-leave notifications before the wait ends.
            clans.LeaveClan();
            Assert.False(clans.IsPlayerInClan());
            Assert.True(RunUntil(() => entersOrLeaves == 2));
            clans.EventDispatcher.PlayerEntersOrLeavesClan -= onEntersOrLeaves;
            // This is checked again after both notifications, to show that the answers that
            // followed did not put the player back into a clan.
            Assert.False(clans.IsPlayerInClan());
        }

        [Fact]
        public void ClanChatMessageSentComesBackAsAClanEvent()
        {
            Assert.True(StartGame());
            Assert.True(EnsureInClan("Owls"));
            string text = "clan " + Guid.NewGuid().ToString("N");

            // TrySendSimpleChatMessage returns whether the client accepted the message for
            // sending. Whether the message arrives is checked separately by the wait.
            Assert.True(Main.Instance.Session.Chat.TrySendSimpleChatMessage(text, ChatType.CLAN));

            // Exact equality works here because the text holds no masked words.
            Assert.True(RunUntil(() => Main.Instance.Session.Chat.GetMessages(ChatType.CLAN).AsList()
                .OfType<ISimpleChatMessage>().Any(m => m.GetText() == text)));
        }

        [Fact]
        public void ClanWarChatMessageSentComesBackFromTheServer()
        {
            Assert.True(StartGame());
            Assert.True(EnsureInClan("Stoats"));
            // The clan war chat must report itself available once the player is in a clan, before
            // anything is sent to it.
            Assert.True(Main.Instance.Session.Chat.GetMutableChatController(ChatType.CLAN_WAR).IsAvailable());
            string text = "war " + Guid.NewGuid().ToString("N");

            Assert.True(Main.Instance.Session.Chat.TrySendSimpleChatMessage(text, ChatType.CLAN_WAR));

            Assert.True(RunUntil(() => Main.Instance.Session.Chat.GetMessages(ChatType.CLAN_WAR).AsList()
                .OfType<ISimpleChatMessage>().Any(m => m.GetText() == text)));
        }

        [Fact]
        public void AnotherPlayersGlobalMessageComesWithTheNextAnswerAndIsComplainedAboutOnce()
        {
            Assert.True(StartGame());
            // The clan id 0 makes AnotherPlayer skip joining, so this player is in no clan.
            ClanMate mate = AnotherPlayer(0);
            string text = "rude " + Guid.NewGuid().ToString("N");
            // The global controller is subscribed so that other players' global messages are
            // delivered to this client.
            Main.Instance.Session.Chat.GetMutableChatController(ChatType.GLOBAL).Subscribe();
            // The other player sends a body built by the game's own ChatFactory. It is wrapped
            // with the request type and field numbers exactly as given.
            mate.Send(BaseRequest.Types.Type.SEND_CHAT_MSG, 912, new global::Server.WireWriter()
                .Bytes(1, ChatFactory.CreateSimpleChatMessageBody(text).ToByteArray()));
            Func<ISimpleChatMessage> rude = () => Main.Instance.Session.Chat.GetMessages(ChatType.GLOBAL).AsList()
                .OfType<ISimpleChatMessage>().FirstOrDefault(m => m.GetText() == text);

            // The player's own message is what prompts an answer, and the other player's message
            // is expected to arrive with that answer.
            Assert.True(Main.Instance.Session.Chat.TrySendSimpleChatMessage("hi", ChatType.GLOBAL));
            Assert.True(RunUntil(() => rude() != null));
            // GameId was read from the authorization answer in AnotherPlayer, so this ties the
            // message to that exact player.
            Assert.Equal(mate.GameId, rude().GetAuthor().GetCharacter().Id);

            // The same message is complained about twice. The first time must show the completion
            // text and the second time the duplicate text, each found by its localized string.
            Main.Instance.Session.Chat.ComplainAboutMessage(rude());
            Assert.True(RunUntil(() => ScreenMessageShown("LID.Chat.Complain.Complete")));
            Main.Instance.Session.Chat.ComplainAboutMessage(rude());
            Assert.True(RunUntil(() => ScreenMessageShown("LID.Chat.Complain.Duplicate")));
        }

        [Fact]
        public void PlayerComplainedAboutByTwoOthersIsBannedFromTheGlobalChatForAWhile()
        {
            Assert.True(StartGame());
            // A clan is needed because the clan chat is used below to prompt the answer that
            // carries the ban.
            Assert.True(EnsureInClan("Voles"));
            string text = "spam " + Guid.NewGuid().ToString("N");
            Assert.True(Main.Instance.Session.Chat.TrySendSimpleChatMessage(text, ChatType.GLOBAL));
            Assert.True(RunUntil(() => Main.Instance.Session.Chat.GetMessages(ChatType.GLOBAL).AsList()
                .OfType<ISimpleChatMessage>().Any(m => m.GetText() == text)));
            // The id is taken from the copy the server returned, because the complaints must name
            // the server's id.
            long messageId = Main.Instance.Session.Chat.GetMessages(ChatType.GLOBAL).AsList()
                .OfType<ISimpleChatMessage>().First(m => m.GetText() == text).GetId();
            // AnotherPlayer(0) runs on each pass, so the two complaints come from two different
            // players, as the test name requires.
            for (int i = 0; i < 2; i++)
            {
                AnotherPlayer(0).Send(BaseRequest.Types.Type.COMPLAIN_CHAT_MSG, 114, new global::Server.WireWriter().Int(1, messageId).Int(2, Game.Id));
            }

            // The ban comes with the next answer: the clan chat, which no ban closes, brings it.
            string clanText = "clan " + Guid.NewGuid().ToString("N");
            Assert.True(Main.Instance.Session.Chat.TrySendSimpleChatMessage(clanText, ChatType.CLAN));
            Assert.True(RunUntil(() => Main.Instance.Session.Chat.GetMessages(ChatType.CLAN).AsList()
                .OfType<ISimpleChatMessage>().Any(m => m.GetText() == clanText)));
            // The ban is already known to the client at this point, and the server time is
            // recorded as the start of the wait.
            int bannedAt = GameTime.ServerTime;
            // The refusal happens on the client and shows the attention message at once, so both
            // checks run without waiting.
            Assert.False(Main.Instance.Session.Chat.TrySendSimpleChatMessage("again", ChatType.GLOBAL));
            Assert.True(ScreenMessageShown("LID.Attention"));
            Main.Instance.GuiManager.CloseActiveDialogs();

            // The result of the wait is not asserted; the send after it is the real check. Worked
            // example: with bannedAt at 1000, the loop runs until server time reaches 1005, or
            // until 30 seconds of real time have passed.
            RunUntil(() => GameTime.ServerTime > bannedAt + 4);
            Assert.True(Main.Instance.Session.Chat.TrySendSimpleChatMessage("back", ChatType.GLOBAL));
        }

        [Fact]
        public void BattleSharedThroughTheShareDialogReachesTheGlobalChat()
        {
            Assert.True(StartGame());
            // Next(1000) gives replay ids from 7000 to 7999, which keeps this share apart from
            // earlier runs.
            long replayId = 7000 + new System.Random().Next(1000);
            var dialog = Main.Instance.GuiManager.ShowDialog<Sh.UnityUI.Dialogs.ShareToChat.ShareToChatDialog>();
            dialog.Init(new Sh.UnityUI.Dialogs.ShareToChat.ShareReplayController(replayId, null));

            dialog.OnShareToGlobalClick();

            Assert.True(RunUntil(() => Main.Instance.Session.Chat.GetMessages(ChatType.GLOBAL).AsList()
                .OfType<IReplayChatMessage>().Any(m => m.GetReplayId() == replayId)));

            // After a reload the chat's subscription brings the sharing's cooldown: a second battle is not shared.
            Assert.True(Reload());
            // The chat is opened and the test waits until the global replay cooldown is reported,
            // then the panel is hidden again.
            Main.Instance.GuiManager.ShowChat();
            Assert.True(RunUntil(() => Main.Instance.Session.Chat.Global.GetReplayCooldown().IsUnderCooldown()));
            Main.Instance.GuiManager.HideChat();
            dialog = Main.Instance.GuiManager.ShowDialog<Sh.UnityUI.Dialogs.ShareToChat.ShareToChatDialog>();
            // A different replay id is used, so any refusal comes from the cooldown and not from
            // sharing the same battle twice.
            dialog.Init(new Sh.UnityUI.Dialogs.ShareToChat.ShareReplayController(replayId + 1, null));
            dialog.OnShareToGlobalClick();
            // This is checked without RunUntil because the refusal message is expected to show up
            // right away, without a server answer.
            Assert.True(ScreenMessageShown("LID.AttackLog.Replay.SharingNotAvailable"));
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        [Fact]
        public void ClansTopOfTheWorldListsThePlayersClan()
        {
            Assert.True(StartGame());
            Assert.True(EnsureInClan("Foxes"));
            int clanId = Main.Instance.Session.ClanManager.GetPlayerClan().Id;
            ClansTopResponse top = null;
            Scripts.ServerInteraction.Commands.ClansTopRatingCommand.OnRatingTopProcess onTop = response => top = response;
            // The command class exposes a static event. The handler stores the answer for the test
            // to read.
            Scripts.ServerInteraction.Commands.ClansTopRatingCommand.onRatingTopProcess += onTop;

            Scripts.ServerInteraction.Commands.ClansTopRatingCommand.GetRating(Scripts.ServerInteraction.Commands.ClansTopRatingCommand.globalLocaleId);
            // The result is stored and asserted only after the handler has been removed, so a
            // timeout still detaches the handler from the static event.
            bool answered = RunUntil(() => top != null);
            Scripts.ServerInteraction.Commands.ClansTopRatingCommand.onRatingTopProcess -= onTop;

            Assert.True(answered);
            // The answer is wrapped in the game's own container, so the check also covers how that
            // container exposes entry ids.
            var container = new RatingTopClanContainer(top.Locale, top.EntriesList);
            Assert.Contains(container.GetRatingEntriesList(), entry => entry.GetId() == clanId);

            // The top's clan wars category.
            ClanWarTopResponse warTop = null;
            Scripts.ServerInteraction.Commands.ClansTopRatingCommand.OnClanWarTopProcess onWarTop = response => warTop = response;
            Scripts.ServerInteraction.Commands.ClansTopRatingCommand.onClanWarTopProcess += onWarTop;
            Scripts.ServerInteraction.Commands.ClansTopRatingCommand.GetClanWarsRating(Scripts.ServerInteraction.Commands.ClansTopRatingCommand.globalLocaleId);
            answered = RunUntil(() => warTop != null);
            Scripts.ServerInteraction.Commands.ClansTopRatingCommand.onClanWarTopProcess -= onWarTop;
            Assert.True(answered);
            Assert.Contains(new RatingTopClanContainer(warTop.Locale, warTop.TopEntriesList).GetRatingEntriesList(), entry => entry.GetId() == clanId);

            // The top's page: the player's clan row (its war fought with a mate's squad), filled by the clan wars answer and
            // again by the local one, holds one emblem.
            AnotherPlayer(clanId).Send(BaseRequest.Types.Type.PLACE_CLAN_WAR_SQUAD, 604, new global::Server.WireWriter().Int(2, 1).Int(3, 0));
            FightOutTheWar();
            // The page is made straight from its resource prefab, not through GuiManager, and it
            // is destroyed by hand at the end.
            var page = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<ClansRatingPage>("ClansRatingPage"));
            // Every button, inactive ones included, gets a newly added Image assigned as its image
            // before the page runs.
            foreach (UnityEngine.UI.Button button in page.GetComponentsInChildren<UnityEngine.UI.Button>(true))
                button.image = button.gameObject.AddComponent<UnityEngine.UI.Image>();
            // Reflection sets the private _placesColors field on every RatingPlace that
            // FindObjectsOfTypeAll returns, to an array of four default Palette.Elements entries.
            foreach (RatingPlace place in UnityEngine.Resources.FindObjectsOfTypeAll<RatingPlace>())
                typeof(RatingPlace).GetField("_placesColors", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(place, new Palette.Elements[4]);
            // Both objects are found by their GameObject names, and inactive objects are searched
            // too, since their active state is what the test watches.
            GameObject ownRow = page.GetComponentsInChildren<Transform>(true).First(item => item.name == "_characterRatingItemContainer").gameObject;
            GameObject waiting = page.GetComponentsInChildren<Transform>(true).First(item => item.name == "_waitingForResponseLabel").gameObject;
            // The waiting label being hidden is taken as the sign that the first top answer has
            // arrived.
            Assert.True(RunUntil(() => !waiting.activeSelf));
            // The page switches to the clan wars top and then back to the local top. After each
            // switch the test waits for the player's own row to show.
            page.OnClickByClanWars();
            Assert.True(RunUntil(() => ownRow.activeSelf));
            page.OnClickLocalTopRating();
            Assert.True(RunUntil(() => ownRow.activeSelf));
            // Single fails if filling the row a second time added another ClanEmblemView next to
            // the first one.
            Assert.Single(page.GetComponentsInChildren<ClanRatingCarouselItem>(true).First(item => item.name == "_characterRatingItem")
                .GetComponentsInChildren<Scripts.UnityUI.Dialogs.Clans.ClanEmblemView>(true));
            // The page is destroyed so its objects do not turn up in later FindObjectsOfType
            // searches.
            UnityEngine.Object.Destroy(page.gameObject);
        }

        [Fact]
        public void MemberPromotedFromTheTooltipTakesTheNewRoleFromTheServer()
        {
            Assert.True(StartGame());
            Assert.True(EnsureInClan("Bears"));
            Sh.Clans.ClanManager clans = Main.Instance.Session.ClanManager;
            // A new player joins the clan, and its id is kept to find it among the members.
            int memberId = AnotherPlayer(clans.GetPlayerClan().Id).GameId;
            clans.RequestClanInfo(clans.GetPlayerClan().Id);
            // The clan info is refreshed and the test waits until the new member appears in it.
            // Without that, GetMember below would have no member to wrap.
            Assert.True(RunUntil(() => clans.GetPlayerClan().ContainsMember(memberId)));

            // The button logic is built straight from the member's tooltip info, without opening
            // any tooltip UI.
            var promote = new Sh.UnityUI.CharacterTooltipButtonLogic.ChangeRole(
                new TooltipCharacterInfoClanMember(clans.GetPlayerClan().GetMember(memberId)), true);
            // The button has to be Enabled for this player and member; otherwise PerformClick
            // would not be the action under test.
            Assert.Equal(Sh.UnityUI.CharacterTooltipButtonLogic.CharacterTooltipButtonState.Enabled, promote.GetState());
            promote.PerformClick();

            // The role is read from the clan data the server sent back, not from any local change.
            Assert.True(RunUntil(() => clans.GetPlayerClan().GetMember(memberId).Role.Role == ClanMemberRole.OFFICER));
        }

        [Fact]
        public void ResourcesAskedForFromTheDonateDialogReachTheClanChatAndAClanMatesDonationFillsThem()
        {
            Assert.True(StartGame());
            Assert.True(EnsureInClan("Lynxes"));
            Sh.Clans.ClanManager clans = Main.Instance.Session.ClanManager;
            ClanMate mate = AnotherPlayer(clans.GetPlayerClan().Id);
            // The lambda takes the last request event started by this player, so older requests by
            // this player or by others are ignored.
            Func<Sh.Clans.ClanEventRequestDonate> ownRequest = () => clans.GetClanEvents().AsList()
                .OfType<Sh.Clans.ClanEventRequestDonate>().LastOrDefault(item => item.Initiator.GameId == Game.Id);

            var dialog = Main.Instance.GuiManager.ShowDialog<Scripts.UnityUI.Dialogs.Clans.RequestResourcesDonateDialog>();
            // The dialog fills in its price views as data arrives. The test waits for two of them,
            // then clicks the first one's button.
            Assert.True(RunUntil(() => dialog.GetComponentsInChildren<PriceView>().Length == 2));
            dialog.GetComponentsInChildren<PriceView>()[0].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();

            Assert.True(RunUntil(() => ownRequest() != null));
            // The request cooldown must already be running once the request event exists.
            Assert.True(clans.GetDonateSystem().RequestIsOnCooldown());
            Sh.Clans.ClanEventRequestDonate request = ownRequest();
            // Worked example: the request starts at 5 pieces, and the single donation of 100 below
            // brings it to 4.
            Assert.Equal(5, request.GetData().LeastDonationPieces);
            Assert.Contains(Main.Instance.Session.Chat.GetMessages(ChatType.CLAN).AsList(),
                m => m is Sh.Clans.ClanRequestDonateChatMessage && ((Sh.Clans.ClanRequestDonateChatMessage) m).GetEvent() == request);

            // The mate donates 100 of the requested resource to this player's request, naming the
            // player by Game.Id, with the field numbers as given.
            mate.Send(BaseRequest.Types.Type.DONATE_CLAN_BID, 906, new global::Server.WireWriter()
                .Int(1, Game.Id).Int(2, (int) request.GetData().RequestedResource).Int(3, 100));
            // The clan info is refreshed so the updated request event reaches the client.
            clans.RequestClanInfo(clans.GetPlayerClan().Id);

            Assert.True(RunUntil(() => ownRequest().GetData().LeastDonationPieces == 4));
            // The donor recorded on the request must be the mate, matched by GameId.
            Assert.Contains(ownRequest().GetData().ReceivedDonationsList, donation => donation.DonatedPlayer == mate.GameId);
        }

        [Fact]
        public void WarMapOfAWarTheServerDoesNotKnowGoesBackToTheLocation()
        {
            Assert.True(StartGame());

            // The war id given is one the server does not know, as the test name says.
            Game.Instance.Location.SetState(new Sh.LocationState.MainStateClanWarMap(987654));
            Assert.IsType<Sh.LocationState.MainStateClanWarMap>(Game.Instance.Location.GetState());

            // The client is expected to drop the war map state by itself and return to the default
            // location state.
            Assert.True(RunUntil(() => Game.Instance.Location.GetState() is Sh.LocationState.MainStateDefault));
        }

        [Fact]
        public void SquadPlacedOnAPointOfTheRunningWarsMapComesBackOnTheMap()
        {
            Assert.True(StartGame());
            // A new clan gives a war that has just begun, with no squads placed yet.
            Assert.True(InANewClan("Badgers"));
            // The cast to the concrete manager gives access to ShortInfo and Maps.
            var wars = (Sh.Clans.ClanWars.ClanWarsManager) Main.Instance.Session.ClanManager.ClanWars;
            Assert.True(wars.ClanWarCanBeManaged());
            long clanWarId = wars.ShortInfo.ClanWarId;

            Game.Instance.Location.SetState(new Sh.LocationState.MainStateClanWarMap(clanWarId));
            // GetOrCreate returns the map entry that the state change above causes to be loaded.
            Sh.Clans.ClanWars.MapInfo.ClanWarMapInfo map = wars.Maps.GetOrCreate(clanWarId);
            Assert.True(RunUntil(() => map.IsLoaded()));
            // Points is keyed by point id, not by a zero-based index: this map holds points 1 to
            // 3, which is why Points[3] is used below. The value -1 means the player has no squad
            // on the map.
            Assert.Equal(3, map.Points.Count);
            Assert.Equal(-1, map.GetPointIdForOurSquad());

            var manager = new Sh.Clans.ClanWars.MapInfo.ClanWarMapManager(map);
            bool placed = false;
            // The handler is attached before PlaceUnits so the completion cannot be missed.
            manager.OnPlaceUnits += () => placed = true;
            // Places units 1 and 2 on point 2, slot 1.
            manager.PlaceUnits(map.Points[2], 1, new List<int> { 1, 2 });
            Assert.True(RunUntil(() => placed));

            Assert.Equal(2, map.GetPointIdForOurSquad());
            Assert.True(map.HasUnitsForCharacter(2, Game.Id));
            Assert.True(wars.ShortInfo.SquadOnTheMap);

            // Moved, replaced with one unit on another point, the map locked and its edit completed, then taken off.
            manager.MoveSquad(map.Points[3], 0);
            Assert.True(RunUntil(() => map.GetPointIdForOurSquad() == 3 && !manager.IsLockedByUserRequest()));
            // The squad at point 3, slot 0 is replaced by a single unit at point 1, slot 2.
            manager.ReplaceSquad(map.Points[3], 0, map.Points[1], 2, new List<int> { 1 });
            Assert.True(RunUntil(() => map.GetPointIdForOurSquad() == 1 && !manager.IsLockedByUserRequest()));
            manager.StartEditing();
            // EditingNow must be set before CompleteEditing is sent, or the check that it clears
            // afterwards would prove nothing.
            Assert.True(RunUntil(() => map.EditingNow && !manager.IsLockedByUserRequest()));
            manager.CompleteEditing();
            Assert.True(RunUntil(() => !manager.IsLockedByUserRequest()));
            Assert.False(map.EditingNow);
            bool removed = false;
            manager.OnRemoveUnits += () => removed = true;
            manager.RemoveOurSquad();
            Assert.True(RunUntil(() => removed));
            // The manager is destroyed and the location is reset to default so later tests start
            // on the normal location.
            manager.Destroy();
            Assert.Equal(-1, map.GetPointIdForOurSquad());
            Game.Instance.Location.SetState(Sh.LocationState.MainStateDefault.Instance);
        }

        [Fact]
        public void SquadPlacedOnASlotAMateHoldsIsRefusedAndThePlayerCanPlaceItElsewhere()
        {
            Assert.True(StartGame());
            Assert.True(InANewClan("Stoats"));
            ClanMate mate = AnotherPlayer(Main.Instance.Session.ClanManager.GetPlayerClan().Id);
            // The mate places its squad first. The player's attempt on point 1, slot 0 is expected
            // to be refused.
            mate.Send(BaseRequest.Types.Type.PLACE_CLAN_WAR_SQUAD, 604, new global::Server.WireWriter().Int(2, 1).Int(3, 0));
            var wars = (Sh.Clans.ClanWars.ClanWarsManager) Main.Instance.Session.ClanManager.ClanWars;
            long clanWarId = wars.ShortInfo.ClanWarId;

            Game.Instance.Location.SetState(new Sh.LocationState.MainStateClanWarMap(clanWarId));
            Sh.Clans.ClanWars.MapInfo.ClanWarMapInfo map = wars.Maps.GetOrCreate(clanWarId);
            Assert.True(RunUntil(() => map.IsLoaded()));
            var manager = new Sh.Clans.ClanWars.MapInfo.ClanWarMapManager(map);
            manager.PlaceUnits(map.Points[1], 0, new List<int> { 1, 2 });
            // A refused placement still clears the lock, and the map still shows no squad for the
            // player.
            Assert.True(RunUntil(() => !manager.IsLockedByUserRequest()));
            Assert.Equal(-1, map.GetPointIdForOurSquad());

            bool placed = false;
            manager.OnPlaceUnits += () => placed = true;
            // A different point and slot succeed, which shows the earlier refusal did not block
            // the player.
            manager.PlaceUnits(map.Points[2], 1, new List<int> { 1, 2 });
            Assert.True(RunUntil(() => placed));
            manager.Destroy();
            Main.Instance.GuiManager.CloseActiveDialogs();
            Game.Instance.Location.SetState(Sh.LocationState.MainStateDefault.Instance);
        }

        [Fact]
        public void AFoughtWarIsInTheClansHistoryAndItsMapShowsTheResult()
        {
            Assert.True(StartGame(true));
            Sh.Clans.ClanManager clans = Main.Instance.Session.ClanManager;
            var wars = (Sh.Clans.ClanWars.ClanWarsManager) clans.ClanWars;
            Assert.True(InANewClan("Otters"));
            // The id is read before the war is fought out, so the history is searched for this
            // exact war.
            long foughtWarId = wars.ShortInfo.ClanWarId;
            FightOutTheWar();

            var dialog = Main.Instance.GuiManager.ShowDialog<Sh.UnityUI.Dialogs.ClanWars.ClanWarHistory.ClanWarsHistoryDialog>();
            Assert.True(RunUntil(() => dialog.GetComponentsInChildren<Sh.UnityUI.Dialogs.ClanWars.ClanWarHistory.ClanWarsHistoryCarouselItem>()
                .Any(item => item.Data != null && item.Data.ClanWarId == foughtWarId)));
            // Selecting the history entry switches the location state to the war map, which is
            // checked right after.
            dialog.GetComponentsInChildren<Sh.UnityUI.Dialogs.ClanWars.ClanWarHistory.ClanWarsHistoryCarouselItem>()
                .First(item => item.Data.ClanWarId == foughtWarId).Data.TryGetLoadClanWarState();

            Assert.IsType<Sh.LocationState.MainStateClanWarMap>(Game.Instance.Location.GetState());
            Sh.Clans.ClanWars.MapInfo.ClanWarMapInfo map = wars.Maps.GetOrCreate(foughtWarId);
            Assert.True(RunUntil(() => map.ClanWarLogicallyFinished()));
            // The first entry in the scores list must be the player's clan.
            Assert.Equal(clans.GetPlayerClan().Id, map.ScoresResult.ScoresList[0].Clan.Id);
            Game.Instance.Location.SetState(Sh.LocationState.MainStateDefault.Instance);
        }

        [Fact]
        public void TheHeadHandsTheFoughtWarsRewardToAMemberWhoseSquadTookPart()
        {
            Assert.True(StartGame(true));
            Sh.Clans.ClanManager clans = Main.Instance.Session.ClanManager;
            Assert.True(InANewClan("Minks"));
            ClanMate mate = AnotherPlayer(clans.GetPlayerClan().Id);
            // The mate's squad is what makes the mate a member who took part in the war, as the
            // test name requires.
            mate.Send(BaseRequest.Types.Type.PLACE_CLAN_WAR_SQUAD, 604, new global::Server.WireWriter().Int(2, 1).Int(3, 0));
            FightOutTheWar();
            Sh.Clans.ClanResource.IClanResourceManager rewards = clans.GetClanResourceManager();
            // The callback is empty, so the test waits on the reward manager's state instead.
            Sh.ServerInteraction.Commands.ClanCommands.RequestClanRewardState(() => { });
            Assert.True(RunUntil(() => rewards.HasUndistributedRewardsForPreviousPeriod()));
            clans.RequestClanInfo(clans.GetPlayerClan().Id);
            // The mate must be in the clan data first, so that the reward candidates can include
            // it.
            Assert.True(RunUntil(() => clans.GetPlayerClan().ContainsMember(mate.GameId)));
            Assert.Contains(rewards.GetPretendersForRewards(), pretender => pretender.GetId() == mate.GameId);
            // The first reward of the previous period is the one handed out.
            Sh.Clans.ClanResource.ClanResourceRewardElement reward = rewards.GetPreviousPeriodRewardElements()[0];
            Assert.True(rewards.PlayerCanDistributeReward(reward));

            rewards.SendRewardToClanMember(reward.GetId(), mate.GameId);

            // HasOwner on the same element object turns true once the answer is applied, and after
            // that no reward for the period is left undistributed.
            Assert.True(RunUntil(() => reward.HasOwner()));
            Assert.False(rewards.HasUndistributedRewardsForPreviousPeriod());
        }

        [Fact]
        public void SquadsFightTheRivalsForThePointsAndTheMapShowsWhoTookEach()
        {
            Assert.True(StartGame(true));
            Assert.True(InANewClan("Martens"));
            Sh.Clans.IClanDataFull clan = Main.Instance.Session.ClanManager.GetPlayerClan();
            var wars = (Sh.Clans.ClanWars.ClanWarsManager) Main.Instance.Session.ClanManager.ClanWars;
            long clanWarId = wars.ShortInfo.ClanWarId;
            Game.Instance.Location.SetState(new Sh.LocationState.MainStateClanWarMap(clanWarId));
            Sh.Clans.ClanWars.MapInfo.ClanWarMapInfo map = wars.Maps.GetOrCreate(clanWarId);
            Assert.True(RunUntil(() => map.IsLoaded()));
            var manager = new Sh.Clans.ClanWars.MapInfo.ClanWarMapManager(map);
            bool placed = false;
            manager.OnPlaceUnits += () => placed = true;
            // Units 1 and 2 go to point 1, slot 0. This is the squad of two that later holds point
            // 1.
            manager.PlaceUnits(map.Points[1], 0, new List<int> { 1, 2 });
            Assert.True(RunUntil(() => placed));
            // A member who may not take part yet sees the countdown to it only while squads are placed.
            var panel = UnityEngine.Object.FindObjectOfType<ClanWarStatusPanel>();
            // Reflection reads the private _cantParticipateTimer field to get the GameObject whose
            // active state is checked.
            GameObject cantParticipate = ((Timer) typeof(ClanWarStatusPanel).GetField("_cantParticipateTimer",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(panel)).gameObject;
            // The player is removed from the participants so the panel treats the player as one
            // who may not take part yet.
            map.Participants.Remove(Game.Id);
            panel.InitManagement(manager, 100, -1);
            Assert.True(cantParticipate.activeSelf);
            // This manager is discarded here, and a new one is made after the phase ends.
            manager.Destroy();
            // The titles are sorted so they can be compared with an expected set regardless of
            // point order.
            Func<string[]> labels = () => UnityEngine.Object.FindObjectsOfType<ClanWarMapPointView>()
                .Select(view => view.TitleTransform.GetComponent<UnityEngine.UI.Text>().text).OrderBy(text => text).ToArray();

            // The squads' time is over: the map the screen follows shows a battle on the squad's point,
            // and a squad placed now is refused.
            _server.EndClanWarPhase(clan.Id);
            // Only the point with the player's squad gets a battle.
            Assert.True(RunUntil(() => map.GetBattlesInPoint(1).Count == 1));
            Assert.Empty(map.GetBattlesInPoint(2));
            // At least one point title must become the literal "..." while the battles run.
            Assert.True(RunUntil(() => labels().Contains("...")));
            manager = new Sh.Clans.ClanWars.MapInfo.ClanWarMapManager(map);
            // A placement attempted now must be refused with the phase-finished message.
            manager.PlaceUnits(map.Points[2], 0, new List<int> { 3 });
            Assert.True(RunUntil(() => ScreenMessageShown("LID.ClanWars.PlaceSquad.ErrorWindow.DescriptionFinished")));
            manager.Destroy();
            Main.Instance.GuiManager.CloseActiveDialogs();

            // The battles are over: the squad of two took its point, the rivals' squads the others.
            _server.EndClanWarPhase(clan.Id);
            Assert.True(RunUntil(() => map.ClanWarLogicallyFinished()));
            Assert.Equal(clan.Id, map.Points[1].BattleState.Winner);
            Assert.NotEqual(clan.Id, map.Points[2].BattleState.Winner);
            string rivals = map.Clans[map.Points[2].BattleState.Winner].Name;
            // Worked example: the expected sorted titles are the player's clan name once and the
            // rivals' name twice, because the rivals won both other points.
            Assert.True(RunUntil(() => labels().SequenceEqual(new[] { clan.Name, rivals, rivals }.OrderBy(text => text))));
            // The countdown is hidden once the war has finished.
            Assert.False(cantParticipate.activeSelf);
            Game.Instance.Location.SetState(Sh.LocationState.MainStateDefault.Instance);
        }

        [Fact]
        public void AClanMatesGiftPackLeavesAGiftInTheClanChatThatThePlayerTakesAShareOf()
        {
            Assert.True(StartGame(true));
            Assert.True(EnsureInClan("Hares"));
            Sh.Clans.ClanManager clans = Main.Instance.Session.ClanManager;
            ClanMate mate = AnotherPlayer(clans.GetPlayerClan().Id);
            // Opt with a default of 0 covers a player who has no diamond entry yet.
            int diamonds = Game.Instance.Location.OurResources.Current.Opt(Sh.Settings.ResourceType.DIAMOND, 0);
            Func<Sh.Clans.ClanChatMessageClanGift> gift = () => Main.Instance.Session.Chat.GetMessages(ChatType.CLAN).AsList()
                .OfType<Sh.Clans.ClanChatMessageClanGift>().LastOrDefault();

            // The store has the mate's gift pack paid (the test's own call): the gift comes with the next answer.
            _server.ClanMateBoughtGift(mate.GameId);
            // The clan info is refreshed so the gift the server created arrives with this answer.
            clans.RequestClanInfo(clans.GetPlayerClan().Id);
            Assert.True(RunUntil(() => gift() != null));
            // A new gift starts with all of its shares available.
            Assert.Equal(global::Server.GameServer.ClanGiftShares, gift().Data.ClanGift.Amount);

            // The gift's button in the clan chat takes a share.
            Main.Instance.GuiManager.ShowChat();
            Sh.UnityUI.ChatPanelContent chat = UnityEngine.Object.FindObjectOfType<Sh.UnityUI.ChatPanelContent>();
            chat.SetChatType(ChatType.CLAN);
            Sh.UnityUI.ChatCarouselItemContentClanGift item = null;
            // The assignment inside the lambda keeps the item that ended the wait, so it can be
            // clicked right after.
            Assert.True(RunUntil(() => (item = chat.GetComponentsInChildren<Sh.UnityUI.ChatCarouselItemContentClanGift>().FirstOrDefault()) != null));
            item.OnClick();

            Assert.True(RunUntil(() => gift().Data.ClanGift.Taken));
            // Worked example: taking one share lowers the amount from ClanGiftShares to
            // ClanGiftShares minus 1 and raises diamonds by ClanGiftShareDiamonds.
            Assert.Equal(global::Server.GameServer.ClanGiftShares - 1, gift().Data.ClanGift.Amount);
            Assert.Equal(diamonds + global::Server.GameServer.ClanGiftShareDiamonds, Game.Instance.Location.OurResources.Current.Opt(Sh.Settings.ResourceType.DIAMOND, 0));
            // Taken once, it is not asked for again: the client says so itself.
            clans.TryGetClanGift(gift().Data);
            // This is checked without waiting because the client refuses a gift it has already
            // taken and shows the message on its own.
            Assert.True(ScreenMessageShown("LID.ClanEvent.Gift.GivenDescription"));
            Main.Instance.GuiManager.HideChat();
        }

        [Fact]
        public void AStartedTourneysChatBringsARivalsGreetingAndTakesThePlayersMessage()
        {
            Assert.True(StartGame());
            Sh.Tourney.TourneyManager tourney = Main.Instance.Session.TourneyManager;
            // Server statics are lowered so this player can start a tourney at once. The finally
            // block puts them back for later tests.
            global::Server.GameServer.TourneyMinLevel = 1;
            global::Server.GameServer.TourneyWaitSeconds = 0;
            try
            {
                Sh.ServerInteraction.Commands.TourneyCommands.RequestState();
                // The state is requested first, and the test waits until the client knows there is
                // no tourney, because only that state offers StartTourney.
                Assert.True(RunUntil(() => tourney.GetState() is Sh.Tourney.States.TourneyStateNoTourney));
                ((Sh.Tourney.States.TourneyStateNoTourney) tourney.GetState()).StartTourney(TourneyParticipationType.FOOD);
                Assert.True(RunUntil(() => tourney.GetState() is Sh.Tourney.States.TourneyStateActive));
                string text = "tourney " + Guid.NewGuid().ToString("N");

                Assert.True(Main.Instance.Session.Chat.TrySendSimpleChatMessage(text, ChatType.TOURNEY));

                Func<IEnumerable<ISimpleChatMessage>> messages = () => Main.Instance.Session.Chat.GetMessages(ChatType.TOURNEY).AsList().OfType<ISimpleChatMessage>();
                Assert.True(RunUntil(() => messages().Any(m => m.GetText() == text)));
                // The server's rival greeting must be in the same chat, with the expected rival's
                // character id as author.
                Assert.Contains(messages(), m => m.GetText() == global::Server.GameServer.TourneyRivalGreeting
                    && m.GetAuthor().GetCharacter().Id == global::Server.GameServer.TourneyRivalFirstId);
            }
            finally
            {
                // The phase length is cut to 1 second so the running tourney ends quickly. The
                // state is then requested until the client sees no tourney, and finally the long
                // phase length is set again.
                global::Server.GameServer.TourneyMinLevel = 5;
                global::Server.GameServer.TourneyWaitSeconds = 600;
                global::Server.GameServer.TourneyPhaseSeconds = 1;
                Sh.ServerInteraction.Commands.TourneyCommands.RequestState();
                RunUntil(() => tourney.GetState() is Sh.Tourney.States.TourneyStateNoTourney);
                global::Server.GameServer.TourneyPhaseSeconds = 3600;
            }
        }

        [Fact]
        public void ClanCreationChecksTheNameAndHasAPrice()
        {
            Assert.True(StartGame());
            int min = DataHelper.Clans.NameLength.Min;
            int max = DataHelper.Clans.NameLength.Max;

            // Both the empty string and null must be rejected.
            Assert.False(DataHelper.Clans.IsValidName(""));
            Assert.False(DataHelper.Clans.IsValidName(null));
            // Both limits are inclusive. For example, if Max were 20, a 20-letter name passes and
            // a 21-letter name fails.
            Assert.True(DataHelper.Clans.IsValidName(new string('a', min)));
            Assert.True(DataHelper.Clans.IsValidName(new string('a', max)));
            Assert.False(DataHelper.Clans.IsValidName(new string('a', max + 1)));
            // A non-empty price is something the Create tab test depends on when it reads the gold
            // price.
            Assert.NotEmpty(DataHelper.Clans.GetCreateClanPrice());
        }

        [Fact]
        public void ClanWarMapPointsTakeTheServerStateAndThenTheirSquads()
        {
            Assert.True(StartGame());
            // Built without the server. The asserts show that the fourth argument becomes
            // ActivityResource and the fifth MaxSlotsCount, and that the battle state's flag marks
            // point 1 as finished and point 2 as not.
            var points = new List<ClanWarPoint>
            {
                new ClanWarPoint(1, "LID.Point1", "point1", 30, 3, null, new List<Sh.Settings.BattleModifier>(), new ClanWarPointBattleState(5, true)),
                new ClanWarPoint(2, "LID.Point2", "point2", 50, 2, null, new List<Sh.Settings.BattleModifier>(), new ClanWarPointBattleState(0, false))
            };
            // Point 1 holds clans 5 and 6; point 2 holds none.
            var clansInPoints = new ClanSquadsInfo(new List<ClansInPoint> { new ClansInPoint(1, new List<int> { 5, 6 }) }, new List<ClanSquadsCount>());
            var state = new ClanWarState(77, points, new List<ClanInfo>(), null,
                new ClanWarState.Types.BattleState(new List<ClanWarSquad>(), new List<ClanWarBattle>(), clansInPoints), null);
            var map = new Sh.Clans.ClanWars.MapInfo.ClanWarMapInfo(77);

            // InitFinished loads the map directly from the state object, without any request.
            map.InitFinished(state);

            Assert.True(map.IsLoaded());
            Sh.Clans.ClanWars.ClanWarPointInfo point = map.Points[1];
            Assert.Equal(3, point.MaxSlotsCount);
            Assert.Equal(30, point.ActivityResource);
            Assert.True(point.HasClanInBattle(6));
            Assert.False(map.Points[2].HasClanInBattle(6));
            Assert.True(map.IsBattlesInPointFinished(1));
            Assert.False(map.IsBattlesInPointFinished(2));

            bool received = false;
            point.SquadsReceived += () => received = true;
            // Squads stay dirty after loading until units arrive for the point.
            Assert.True(point.IsSquadsDirty);
            var squad = new ClanWarSquadUnits(Character.DefaultInstance, 0, new List<UnitEntry>());
            // Units come for clan 6 only. The event fires, the dirty flag clears, and clan 5 has
            // no units.
            map.UpdateUnits(1, new List<ClanWarSquadUnitsInPointResponse.Types.SquadsForClan>
            {
                new ClanWarSquadUnitsInPointResponse.Types.SquadsForClan(6, new List<ClanWarSquadUnits> { squad })
            });
            Assert.True(received);
            Assert.False(point.IsSquadsDirty);
            Assert.Single(point.GetUnitsForClan(6));
            Assert.Empty(point.GetUnitsForClan(5));
        }

        // ---- rules ----

        [Fact]
        public void APointsBattlesAreOverOnlyOnceTheLastOnesRoundIsOver()
        {
            Assert.True(StartGame());
            // One battle round in seconds, from the settings.
            int round = DataHelper.ClanWars.ClanWarBattleDuration;
            // Builds a map whose point 1 has two battles, at start and at start minus one round.
            // The answer is true only if both the point and the whole war count as over.
            Func<int, bool> overWithLastBattleAt = start =>
            {
                var point = new ClanWarPoint(1, "LID.Point1", "point1", 30, 3, null, new List<Sh.Settings.BattleModifier>(), new ClanWarPointBattleState(5, true));
                var battles = new List<ClanWarBattle> { new ClanWarBattle(1, new List<ClanWarBattle.Types.BattleInfo>
                    { new ClanWarBattle.Types.BattleInfo(5, 6, start), new ClanWarBattle.Types.BattleInfo(5, 6, start - round) }) };
                var map = new Sh.Clans.ClanWars.MapInfo.ClanWarMapInfo(78);
                map.InitFinished(new ClanWarState(78, new List<ClanWarPoint> { point }, new List<ClanInfo>(), null, null,
                    new ClanWarState.Types.FinishedState(battles, ClanWarScoresResult.DefaultInstance, null)));
                return map.IsBattlesInPointFinished(1) && map.ClanWarBattlesFinished();
            };

            // Worked example: with server time 1000 and a round of 60, a last battle at 940 ends
            // at exactly 1000 and counts as over. One at 941 ends at 1001 and does not.
            Assert.True(overWithLastBattleAt(GameTime.ServerTime - round));
            Assert.False(overWithLastBattleAt(GameTime.ServerTime - round + 1));
        }

        [Fact]
        public void AClanMatesRequestTakesTwoPiecesFromThePlayerAndNoMore()
        {
            Assert.True(StartGame());
            Assert.True(EnsureInClan("Hawks"));
            Sh.Clans.ClanManager clans = Main.Instance.Session.ClanManager;
            ClanMate mate = AnotherPlayer(clans.GetPlayerClan().Id);
            // The mate opens a food request in the player's clan, with the field number as given.
            mate.Send(BaseRequest.Types.Type.PLACE_CLAN_DONATE_BID, 905, new global::Server.WireWriter().Int(1, (int) Sh.Settings.ResourceType.FOOD));
            Func<Sh.Clans.ClanEventRequestDonate> matesRequest = () => clans.GetClanEvents().AsList()
                .OfType<Sh.Clans.ClanEventRequestDonate>().LastOrDefault(item => item.Initiator.GameId == mate.GameId);
            clans.RequestClanInfo(clans.GetPlayerClan().Id);
            Assert.True(RunUntil(() => matesRequest() != null));
            // The player's food is read before donating, so the total donated can be checked
            // afterwards.
            int food = clans.GetPlayerResources().Current[Sh.Settings.ResourceType.FOOD];

            // Each donation lowers the request's remaining pieces by one, from 5 to 4 and then to
            // 3. The lock must clear before the next CanDonate check.
            foreach (int least in new[] { 4, 3 })
            {
                Assert.Equal(Sh.Clans.CanDonateResult.Success, clans.GetDonateSystem().CanDonate(matesRequest()));
                clans.GetDonateSystem().TryDonate(matesRequest());
                Assert.True(RunUntil(() => matesRequest().GetData().LeastDonationPieces == least && !clans.IsLocked()));
            }

            // Worked example: two donations of 100 food each leave the player 200 food poorer.
            Assert.Equal(food - 200, clans.GetPlayerResources().Current[Sh.Settings.ResourceType.FOOD]);
            // After two donations this player reaches the per-request limit, so a third is
            // refused.
            Assert.Equal(Sh.Clans.CanDonateResult.CannotDonateByPerBidCount, clans.GetDonateSystem().CanDonate(matesRequest()));
        }

        [Fact]
        public void AResponseHandlerThatThrowsShowsTheErrorWindowAndTheRequestsAfterItAreStillSent()
        {
            Assert.True(StartGame());
            Assert.True(EnsureInClan("Shrikes"));
            Main.Instance.GuiManager.CloseActiveDialogs();
            // The original CLAN_INFO handler is kept and put back in finally, so later tests get
            // normal clan info again.
            var handlers = ServerConnector.Instance.DefaultHandlers;
            IServerCommandHandler clanInfo = handlers.GetHandler(BaseResponse.Types.Type.CLAN_INFO);
            handlers.AddHandler(BaseResponse.Types.Type.CLAN_INFO, response => throw new InvalidOperationException("clan info"));
            try
            {
                // The failing clan info request is sent before the chat message. The message must
                // still make its round trip after the handler throws.
                Main.Instance.Session.ClanManager.RequestClanInfo(Main.Instance.Session.ClanManager.GetPlayerClan().Id);
                string text = "after " + Guid.NewGuid().ToString("N");
                Assert.True(Main.Instance.Session.Chat.TrySendSimpleChatMessage(text, ChatType.GLOBAL));

                // The thrown exception must show up as the game's error window text.
                Assert.True(RunUntil(() => ScreenMessageShown("LID.Errors.Game")));
                Assert.True(RunUntil(() => Main.Instance.Session.Chat.GetMessages(ChatType.GLOBAL).AsList()
                    .OfType<ISimpleChatMessage>().Any(m => m.GetText() == text)));
            }
            finally
            {
                handlers.AddHandler(BaseResponse.Types.Type.CLAN_INFO, clanInfo);
                Main.Instance.GuiManager.CloseActiveDialogs();
            }
        }

        [Fact]
        public void ChatContainerKeepsNewestFirstAndDropsRepeatedIds()
        {
            // A filter that always passes keeps every message, so only ordering and de-duplication
            // are tested.
            ChatMessagesContainer container = new ChatMessagesContainer(ChatMessageFilterAlwaysTrue.Instance);

            container.AddRange(new List<IChatMessage> { WarningChatMessage.CreateWarningChatMessage(1, 10, "a"), WarningChatMessage.CreateWarningChatMessage(2, 10, "b") });
            // Worked example: the first batch holds ids 1 and 2, both at time 10. The second batch
            // repeats id 2 at time 30 and adds id 3 at time 5. The repeated id is dropped, and the
            // result is 2, 1, 3 with 3 last as the oldest.
            container.AddRange(new List<IChatMessage> { WarningChatMessage.CreateWarningChatMessage(2, 30, "again"), WarningChatMessage.CreateWarningChatMessage(3, 5, "c") });

            Assert.Equal(new long[] { 2, 1, 3 }, container.AsList().Select(m => m.GetId()));
            // The entry kept for id 2 is the first one, with text "b", not the later "again" copy.
            Assert.Equal("b", ((ISimpleChatMessage) container[0]).GetText());
        }

        [Fact]
        public void SendCooldownHoldsUpToItsEndSecond()
        {
            // No StartGame here: the test only moves GameTime. It puts the time back at the end,
            // because other tests read the same clock.
            int now = GameTime.ServerTime;
            CooldownProvider cooldown = new CooldownProvider(ChatType.GLOBAL, 0);
            cooldown.TryCreateLocalReplayCooldownStatus();
            // A local status created with nothing received is not under cooldown.
            Assert.False(cooldown.IsUnderCooldown());

            // Worked example: a cooldown ending at now + 10 still holds at now + 10 and ends at
            // now + 11, so the end second is inclusive.
            cooldown.UpdateReplayStatus(new MsgCooldownStatus(now + 10, ChatType.GLOBAL, 10));
            Assert.True(cooldown.IsUnderCooldown());
            GameTime.UpdateServerTime(now + 10);
            Assert.True(cooldown.IsUnderCooldown());
            GameTime.UpdateServerTime(now + 11);
            Assert.False(cooldown.IsUnderCooldown());
            GameTime.UpdateServerTime(now);
        }

        // ---- helpers ----

        private static ChatMsg SystemMessage(long id, int time, string text)
        {
            // A system body carrying the text in its extension, paired with a server author, gives
            // the same shape the server would send.
            ChatMsgBody body = new ChatMsgBody(ChatMsgBody.Types.Type.SYSTEM_MSG);
            body.SetExtension(SystemMsgBody.Ext, new SystemMsgBody(text));
            ChatMsgAuthor author = new ChatMsgAuthor(ChatMsgAuthor.Types.Type.SERVER);
            author.SetExtension(SystemChatMsgAuthor.Ext, new SystemChatMsgAuthor("server"));
            return new ChatMsg(id, time, body, author);
        }

        private static bool EnsureInClan(string name)
        {
            // A create is sent only when the player has no clan. Its result is ignored, and the
            // name matters only in that case.
            Sh.Clans.ClanManager clans = Main.Instance.Session.ClanManager;
            if (!clans.IsPlayerInClan())
            {
                var info = new ClanInfo(0, name, 0, ClanInvitePolicy.OPEN, new ClanInfo.Types.ClanEmblem(1, 1, 2, 1), name, 0, null, 1, null,
                    new List<ClanInfo.Types.RoleAlias>());
                Sh.ServerInteraction.Commands.ClanCommands.SendCreate(info, result => { });
            }
            // Returns whether the player is in a clan after up to 30 seconds, whether that clan
            // was just made or was already there.
            return RunUntil(() => clans.IsPlayerInClan());
        }

        /// <summary>
        /// The player in a clan of their own founded now (its war just begun, as the client knows it).
        /// </summary>
        private static bool InANewClan(string name)
        {
            Sh.Clans.ClanManager clans = Main.Instance.Session.ClanManager;
            // Leaving first and waiting for it means EnsureInClan always founds a new clan, rather
            // than reusing an old one whose war may be over.
            if (clans.IsPlayerInClan())
            {
                clans.LeaveClan();
                Assert.True(RunUntil(() => !clans.IsPlayerInClan()));
            }
            return EnsureInClan(name);
        }

        /// <summary>
        /// Another player (own device) authorizes on the server stand-in and joins the clan (if one is given).
        /// </summary>
        private static ClanMate AnotherPlayer(int clanId)
        {
            // Each call makes a new player with its own HTTP client and a random GUID, so no two
            // calls share a session.
            var mate = new ClanMate();
            // The authorization answer is read as the code indexes it: the second message under
            // field 1, then its submessage 101.
            global::Server.WireMessage authorization = mate.Post(new global::Server.WireWriter().Int(1, 3).Int(2, 1)
                .Message(101, new global::Server.WireWriter().String(1, Guid.NewGuid().ToString("N")))).GetMessages(1)[1].GetMessage(101);
            // The game id comes from int field 1 and the session from string field 2 of that
            // submessage. Send attaches this session to every later request.
            mate.GameId = (int) authorization.GetInt(1);
            mate.Session = authorization.GetString(2);
            // With a clan id of zero or less, the new player joins no clan.
            if (clanId > 0)
            {
                mate.Send(BaseRequest.Types.Type.JOIN_CLAN, 900, new global::Server.WireWriter().Int(1, clanId));
            }
            return mate;
        }

        /// <summary>
        /// A minimal second client. Post sends raw bytes and blocks on the HTTP reply before
        /// parsing it, and Send wraps a typed request together with the session.
        /// </summary>
        private class ClanMate
        {
            private readonly System.Net.Http.HttpClient _http = new System.Net.Http.HttpClient();
            public int GameId;
            public string Session;

            public global::Server.WireMessage Post(global::Server.WireWriter request)
            {
                // Blocking on Result keeps each call synchronous, so a mate's request is answered
                // before the next test step runs.
                return global::Server.WireMessage.Parse(_http.PostAsync(GameSettings.GameUrls.ServerUrl,
                    new System.Net.Http.ByteArrayContent(request.ToArray())).Result.Content.ReadAsByteArrayAsync().Result);
            }

            public void Send(BaseRequest.Types.Type type, int field, global::Server.WireWriter message)
            {
                // Send needs Session to have been set, which AnotherPlayer does right after
                // authorization.
                Post(new global::Server.WireWriter().Int(1, (int) type).Int(2, 2).String(3, Session).Message(field, message));
            }
        }

        private static bool ScreenMessageShown(string lid)
        {
            // GetComponentsInChildren skips inactive objects by default, so only text that is
            // currently shown counts. The key goes through Localization.Get before comparing.
            return Main.Instance.GuiManager.GetComponentsInChildren<UnityEngine.UI.Text>().Any(text => text.text == Localization.Get(lid));
        }

        /// <summary>
        /// The test-only call ends the running war's phases: its squads fight, then it is fought out.
        /// </summary>
        private static void FightOutTheWar()
        {
            // The first call ends squad placement and starts the battles; the second ends the
            // battles, as the war map test shows step by step.
            _server.EndClanWarPhase(Main.Instance.Session.ClanManager.GetPlayerClan().Id);
            _server.EndClanWarPhase(Main.Instance.Session.ClanManager.GetPlayerClan().Id);
        }

        private static bool Reload()
        {
            bool reloaded = false;
            // The handler sets the flag when the game's init completes after the reload. It is
            // attached before Reload is called.
            Main.Instance.SceneController.OnGameInitComplete += () => reloaded = true;
            Main.Instance.SceneController.Reload(ReloadReason.Debug);
            return RunUntil(() => reloaded);
        }

        private static bool RunUntil(Func<bool> done)
        {
            // The deadline is 30 seconds of real time. PlayerLoop.Run keeps running frames until
            // the condition or the deadline is met.
            float deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => done() || Time.realtimeSinceStartup > deadline);
            // The condition is checked once more, so a timeout returns false unless the condition
            // came true on the last frame.
            return done();
        }

        /// <summary>
        /// The game started, or already running; on this class's own server unless the test says
        /// otherwise (a game that another class left on its server is moved over, where its player
        /// has the gold for the clans this class founds).
        /// </summary>
        private static bool StartGame(bool ownServer = true)
        {
            // The running game is reused when it is alive with a location and, if ownServer is
            // set, already points at this class's server URL.
            if (Main.Instance != null && Game.Instance != null && Game.Instance.IsAliveWithLocation()
                && (!ownServer || GameSettings.GameUrls.ServerUrl == StartServer()))
                return true;

            bool initComplete = false;
            string url = StartServer();
            if (Main.Instance == null)
            {
                // On a first start, the server URL is saved as the last server, the resources root
                // is set to the repository's data/Resources folder, and the main scene is created.
                SharedData.Common.SaveString(GameUrls.LastServerUrlKey, url);
                UnityEngine.Resources.root = Path.Combine(RepositoryDirectory(), "data", "Resources");
                global::Start.Program.CreateMainScene();
            }
            else
            {
                // An existing game is switched to this server and reloaded.
                GameSettings.GameUrls.ChangeNode(new List<string> { url });
                Main.Instance.SceneController.Reload(ReloadReason.Debug);
            }
            // The handler is attached after CreateMainScene or Reload returns, and completion is
            // waited for inside PlayerLoop.Run below.
            Main.Instance.SceneController.OnGameInitComplete += () => initComplete = true;

            float deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => initComplete || Time.realtimeSinceStartup > deadline);
            return initComplete;
        }

        private static string RepositoryDirectory()
        {
            // Walks up from the test binaries' folder until it finds a folder holding Sh.csproj,
            // and returns that folder.
            DirectoryInfo directory = new DirectoryInfo(AppContext.BaseDirectory);
            while (directory != null && !File.Exists(Path.Combine(directory.FullName, "Sh.csproj")))
                directory = directory.Parent;
            return directory.FullName;
        }

        private static string StartServer()
        {
            if (_server == null)
            {
                // Listening on port 0 lets the system pick a free port. The listener is stopped
                // right away so the server can bind that port.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint) listener.LocalEndpoint).Port;
                listener.Stop();

                // The server gets the port and the raw bytes of data/settings.bin from the
                // repository.
                _server = new global::Server.GameServer(port, File.ReadAllBytes(Path.Combine(RepositoryDirectory(), "data", "settings.bin")));
                _server.Start();
            }
            return _server.Url;
        }
    }
}
