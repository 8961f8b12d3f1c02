/*
 * Turns server chat data into client objects and builds outgoing message bodies. CreateMessage
 * picks a message class from the body's type tag and lets that class read the rest of the raw
 * message in Init. CreateAuthor does the same for the author, using a lookup table filled once in
 * the static constructor. The Create...Body builders go the other way, pairing each body type tag
 * with the extension payload of the same kind.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.Chat
{
	public static class ChatFactory
	{
		/// <summary>
		/// Signature shared by the author factories stored in the lookup table below.
		/// </summary>
		private delegate IChatMessageAuthor BuildChatMessageAuthorFromDataDelegate(ChatMsg data);

		[NotNull]
		private static readonly Dictionary<ChatMsgAuthor.Types.Type, BuildChatMessageAuthorFromDataDelegate> _authorFactoryMethods;

		/// <summary>
		/// Runs once before first use. Only character and server authors are mapped, so any other
		/// author type goes to the fallback in CreateAuthor.
		/// </summary>
		static ChatFactory()
		{
			_authorFactoryMethods = new Dictionary<ChatMsgAuthor.Types.Type, BuildChatMessageAuthorFromDataDelegate>
			{
				{ChatMsgAuthor.Types.Type.CHARACTER, PlayerChatMessageAuthor.Create},
				{ChatMsgAuthor.Types.Type.SERVER, SystemChatMessageAuthor.Create}
			};
		} 

		/// <summary>
		/// Every supported case creates a fresh object and calls Init with the whole ChatMsg, not
		/// just its body. An unknown body type is logged as a warning and yields null.
		/// </summary>
		[NotNull]
		public static IChatMessage CreateMessage([NotNull] ChatMsg message)
		{
			switch (message.Body.Type)
			{
				case ChatMsgBody.Types.Type.SIMPLE_CHAT_MSG:
				{
					var chatMessage = new SimpleChatMessage();
					chatMessage.Init(message);
					return chatMessage;
				}
				case ChatMsgBody.Types.Type.SYSTEM_MSG:
				{
					var chatMessage = new SystemChatMessage();
					chatMessage.Init(message);
					return chatMessage;
				}
				case ChatMsgBody.Types.Type.REPLAY_CHAT_MSG:
				{
					var chatMessage = new ReplayChatMessage();
					chatMessage.Init(message);
					return chatMessage;
				}
				case ChatMsgBody.Types.Type.EQUIPMENT_MSG:
				{
					var chatMessage = new EquipmentChatMessage();
					chatMessage.Init(message);
					return chatMessage;
				}
				case ChatMsgBody.Types.Type.TOURNEY_WIN_MSG:
				{
					var chatMessage = new TourneyWinChatMessage();
					chatMessage.Init(message);
					return chatMessage;
				}
				case ChatMsgBody.Types.Type.EQUIPMENT_VIEW_MSG:
				{
					var chatMessage = new EquipmentViewChatMessage();
					chatMessage.Init(message);
					return chatMessage;
				}
				case ChatMsgBody.Types.Type.RESOURCE_MSG:
					{
						var chatMessage = new ResourceChatMessage();
						chatMessage.Init(message);
						return chatMessage;
					}
				case ChatMsgBody.Types.Type.GEMSTONE_MSG:
					{
						var chatMessage = new GemstoneChatMessage();
						chatMessage.Init(message);
						return chatMessage;
					}
				case ChatMsgBody.Types.Type.CRAFTPIECE_MSG:
					{
						var chatMessage = new CraftPieceChatMessage();
						chatMessage.Init(message);
						return chatMessage;
					}
				case ChatMsgBody.Types.Type.RUNE_MSG:
					{
						var chatMessage = new RuneChatMessage();
						chatMessage.Init(message);
						return chatMessage;
					}
				default:
					Logger.WarningFormat("Unsupported chat message type {0}, return empty!", message.Body.Type);
					return null;
			}
		}

		/// <summary>
		/// Looks up the factory for the author's type. Unknown types are logged as a warning and
		/// get the shared EmptyChatMessageAuthor in place of null.
		/// </summary>
		[NotNull]
		public static IChatMessageAuthor CreateAuthor([NotNull] ChatMsg message)
		{
			if (_authorFactoryMethods.ContainsKey(message.Author.Type))
			{
				return _authorFactoryMethods[message.Author.Type](message);
			}

		    Logger.WarningFormat("Unsupported chat author: {0}, return empty!", message.Author.Type);
			return EmptyChatMessageAuthor.Instance;
		}

		/// <summary>
		/// Each builder sets the body's type tag and attaches the extension of the same kind; the
		/// tag is the value CreateMessage switches on.
		/// </summary>
		public static ChatMsgBody CreateSimpleChatMessageBody(string text)
		{
			var body = new ChatMsgBody(ChatMsgBody.Types.Type.SIMPLE_CHAT_MSG);
			body.SetExtension<SimpleMsgBody>(SimpleMsgBody.Ext, new SimpleMsgBody(text));
			return body;
		}

		/// <summary>
		/// Only the text, replay id and copied location changes are filled in. The two
		/// character-with-clan fields and the optional flag and number are left null.
		/// </summary>
		public static ChatMsgBody CreateReplayChatMessageBody(long replayId, string text, CopiedLocationChanges copiedLocationChanges)
		{
			var body = new ChatMsgBody(ChatMsgBody.Types.Type.REPLAY_CHAT_MSG);
			body.SetExtension<ReplayMsgBody>(ReplayMsgBody.Ext, new ReplayMsgBody(text, replayId, (CharacterWithClanInfo) null, (CharacterWithClanInfo) null, (bool?) null, (int?) null, copiedLocationChanges));
			return body;
		}

		public static ChatMsgBody CreateEquipmentChatMessageBody(EquipmentEntry entry, string text)
		{
			var body = new ChatMsgBody(ChatMsgBody.Types.Type.EQUIPMENT_MSG);
			body.SetExtension<EquipmentMsgBody>(EquipmentMsgBody.Ext, new EquipmentMsgBody(text, entry));
			return body;
		}

		public static ChatMsgBody CreateEquipmentViewChatMessageBody(int equipmentViewId, string text)
		{
			var body = new ChatMsgBody(ChatMsgBody.Types.Type.EQUIPMENT_VIEW_MSG);
			body.SetExtension<EquipmentViewMsgBody>(EquipmentViewMsgBody.Ext, new EquipmentViewMsgBody(text, equipmentViewId));
			return body;
		}

		public static ChatMsgBody CreateRuneChatMessageBody(int runeId, string text)
		{
			var body = new ChatMsgBody(ChatMsgBody.Types.Type.RUNE_MSG);
			body.SetExtension<RuneMsgBody>(RuneMsgBody.Ext, new RuneMsgBody(text, runeId));
			return body;
		}

		public static ChatMsgBody CreateResourceChatMessageBody(ResourceType resource, int count, string text)
		{
			var body = new ChatMsgBody(ChatMsgBody.Types.Type.RESOURCE_MSG);
			body.SetExtension<ResourceMsgBody>(ResourceMsgBody.Ext, new ResourceMsgBody(text, resource, count));
			return body;
		}

		public static ChatMsgBody CreateGemstoneChatMessBody(GemstoneEntry gemstone, string text)
		{
			var body = new ChatMsgBody(ChatMsgBody.Types.Type.GEMSTONE_MSG);
			body.SetExtension<GemstoneMsgBody>(GemstoneMsgBody.Ext, new GemstoneMsgBody(text, gemstone));
			return body;
		}

		/// <summary>
		/// Only the piece's Id goes into the body, not the CraftPiece object itself.
		/// </summary>
		public static ChatMsgBody CreateCraftPieceChatMessBody(CraftPiece craftPiece, int count, string text)
		{
			var body = new ChatMsgBody(ChatMsgBody.Types.Type.CRAFTPIECE_MSG);
			body.SetExtension<CraftPieceMsgBody>(CraftPieceMsgBody.Ext, new CraftPieceMsgBody(text, craftPiece.Id, count));
			return body;
		}
	}
}
