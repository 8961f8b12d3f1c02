/*
 * Keeps the player's current account and the accounts linked to it, all through one lazily created
 * shared instance. Reading CurrentAccount for the first time loads the account from the "accounts"
 * JSON entry in SharedData.Common. If that entry is missing or unreadable, it builds a local
 * account from the device ID instead. SetAlias keeps the in-memory alias map, the current account
 * and the linked-account list in agreement, and it queues a server update for a linked account
 * whose name changed. The two cancellation flags are read from shared storage once, then cached
 * and written back only when they change.
 */
#pragma warning disable 0168

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;
using UnityEngine;
using Sh.Utils.Log;
using SimpleJSON;
using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
	public class AccountsManager
	{
		static AccountsManager _instance;

		/// <summary>
		/// Stays null until CurrentAccount is first read, which fills it from settings or with a
		/// fresh local account.
		/// </summary>
		Account _currentAccount;
		/// <summary>
		/// Nullable so that null means "not yet read from storage"; the getter loads it once and
		/// then serves the cached value.
		/// </summary>
		static bool? _userCancelledSwitchGame;
		static bool? _userCancelledAuthentication;
		/// <summary>
		/// Maps account identifier to alias in memory only; AccountToJson uses it when an account
		/// has no alias of its own. It never holds empty aliases, because SetAlias returns early
		/// for them.
		/// </summary>
		readonly Dictionary<string, string> _aliases = new Dictionary<string, string>();
		private readonly List<AccountData> _linkedAccounts = new List<AccountData>();

		public IList<AccountData> LinkedAccounts
		{
			get { return _linkedAccounts; }
			// Replaces the contents, not the list instance, and drops the ANDROID, IOS and WINDOWS
			// types, so assignment leaves only non-local accounts in the list.
			set
			{
				_linkedAccounts.Clear();
				foreach (AccountData account in value)
				{
					if (!IsLocalAccountType(account.Type))
						_linkedAccounts.Add(account);
				}
			}
		}

		public bool IsLinkedAccount(AccountType accountType, string accountId)
		{
			return _linkedAccounts.Any(account => account.Type == accountType && account.Account == accountId);
		}

		public void AddLinkedAccount(AccountData accountData)
		{
			_linkedAccounts.Add(accountData);
		}

		public AccountData GetLinkedAccount(AccountType accountType)
		{
			// Find returns the first account of that type, or null when there is none.
			return _linkedAccounts.Find(account => account.Type == accountType);
		}

		public static AccountsManager Instance
		{
			get { return _instance ?? (_instance = new AccountsManager()); }
		}

		public static bool UserCancelledSwitchGame
		{
			get
			{
				if (_userCancelledSwitchGame == null)
					_userCancelledSwitchGame = SharedData.Common.LoadBool("userCancelledSwitchGame", false);
				return _userCancelledSwitchGame.Value;
			}            
			set
			{
				// The first set always writes, because the cache is still null; after that an
				// unchanged value skips the save.
				if (_userCancelledSwitchGame != null && _userCancelledSwitchGame == value)
					return;

				SharedData.Common.SaveBool("userCancelledSwitchGame", value);
				_userCancelledSwitchGame = value;
			}
		}
		
		public static bool UserCancelledAuthentication
		{
			get
			{
				if (_userCancelledAuthentication == null)
					_userCancelledAuthentication = SharedData.Common.LoadBool("userCancelledAuthentication", false);
				return _userCancelledAuthentication.Value;
			}            
			set
			{
				if (_userCancelledAuthentication != null && _userCancelledAuthentication == value)
					return;

				SharedData.Common.SaveBool("userCancelledAuthentication", value);
				_userCancelledAuthentication = value;
			}
		}

		public string GetAlias(string accountIdentifier)
		{
			// Returns an empty string, not null, when no alias was recorded for the identifier.
			return !_aliases.ContainsKey(accountIdentifier) ? string.Empty : _aliases[accountIdentifier];
		}

		public void SetAlias(string accountIdentifier, AccountType accountType, string alias)
		{
			// A null or empty alias is ignored, so an alias once set can't be cleared here.
			if (String.IsNullOrEmpty(alias))
				return;
			
			if (CurrentAccount.Identifier == accountIdentifier)
			{
				CurrentAccount.Alias = alias;
			}
			
			{
				AccountData linkedAccount = _linkedAccounts.Find(account => account.Type == accountType && account.Account == accountIdentifier);
				if (linkedAccount != null)
				{
					// The entry is rebuilt with the alias as its nick and appended at the end, so
					// list order changes. The server is told only when the nick actually differs.
					if (linkedAccount.Nick == null || linkedAccount.Nick != alias)
					{
						_linkedAccounts.Remove(linkedAccount);
						_linkedAccounts.Add(new AccountData(linkedAccount.Type, linkedAccount.Identifier, alias, linkedAccount.Account));
						AfterLocationLoadedCommands.Do(() => { SetAccountDataCommand.Send(accountIdentifier, accountType, alias); });
					}
				}
			}

			// Recorded even when neither the current account nor any linked account matched the
			// identifier.
			_aliases[accountIdentifier] = alias;
		}

		static Account AccountFromJson(JSONNode node)
		{
			return new Account(
					node["identifier"].AsString,
					(AccountType)node["type"].AsInt,
					node["alias"].AsString);
		}

		JSONNode AccountToJson(Account account)
		{
			JSONNode node = new JSONClass();
			node["identifier"] = account.Identifier;
			node["type"] = new JSONDataInt((int)account.Type);
			// The account's own alias wins; otherwise the alias map is used; with neither, the
			// JSON has no "alias" key.
			if (!String.IsNullOrEmpty(account.Alias))
			{
				node["alias"] = new JSONDataString(account.Alias);
			}
			else if (_aliases.ContainsKey(account.Identifier))
			{
				node["alias"] = new JSONDataString(_aliases[account.Identifier]);
			}
			return node;
		}			

		public static AccountType GetLocalAccountType()
		{
			// claim we are always using ANDROID - even on iOS or PC

			return AccountType.ANDROID;
		}

		/// <summary>
		/// These three types count as device-bound; the LinkedAccounts setter uses this to keep
		/// them out of the linked list.
		/// </summary>
		public static bool IsLocalAccountType(AccountType accountType)
		{
			return 
				accountType == AccountType.ANDROID || 
				accountType == AccountType.IOS || 
				accountType == AccountType.WINDOWS;
		}			

		public static AccountType GetBindedAccountType()
		{
			return AccountType.GOOGLE_ACCOUNT;
		}			

		public static Account CreateLocalAccount()
		{
			// The identity is the device ID, and the alias is always empty.
			return new Account(MRGSWrapper.GetDeviceId(), GetLocalAccountType(), GetLocalAccountAlias());
		}

		static string GetLocalAccountAlias()
		{
			return string.Empty;
		}

		void LoadFromSettings()
		{
			JSONNode rootNode = JSONNode.Parse(SharedData.Common.LoadString("accounts", string.Empty));

			string log = rootNode != null ? rootNode.ToString() : "null";
			Logger.Log("AccountsManager::LoadFromSettings '" + log + "'.");

			// A missing "current" node, or one AccountFromJson fails on, falls back to a fresh
			// local account instead of leaving the field null.
			if (rootNode != null && rootNode["current"] != null)
			{
				try
				{
					_currentAccount = AccountFromJson(rootNode["current"]);
				}
				catch (Exception)
				{
					_currentAccount = CreateLocalAccount();
				}
			}
			else
			{
				_currentAccount = CreateLocalAccount();
			}
		}

		public void SaveToSettings()
		{
			// Only the current account is written; linked accounts and the alias map are not
			// persisted here.
			JSONNode rootNode = new JSONClass();

			// current account
			rootNode["current"] = AccountToJson(CurrentAccount);

			// save
			string json = rootNode.ToString();

			Logger.Log("AccountsManager::SaveToSettings accounts: '" + json + "'");
			SharedData.Common.SaveString("accounts", rootNode.ToString());
			// Flushes shared storage so the new account survives a restart.
			SharedData.Save();
			Logger.Log("AccountsManager::SaveToSettings "
				+ CurrentAccount.Type
				+ " id: " + CurrentAccount.Identifier
				+ " alias: " + CurrentAccount.Alias);
		}

		public Account CurrentAccount
		{
			get
			{
				if (null == _currentAccount)
				{
					LoadFromSettings();
				}
				return _currentAccount;
			}
		}

		public void SetCurrentAccount(Account value)
		{
			// Saves first, then forces authorization on the next run, so the new account is used
			// when the player signs in again.
			_currentAccount = value;
			SaveToSettings();
			AuthorizeTask.SetForcedAuthorizationNextTime();
			Logger.Log("AccountsManager::SetCurrentAccount "
				+ value.Type
				+ " id: " + value.Identifier
				+ " alias: " + value.Alias);
		}
	}
}
