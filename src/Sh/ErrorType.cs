/*
 * Defines a closed catalog of error kinds; the private constructor means only the static instances
 * below exist. Each instance pairs a statistics id, the localization key of the message shown to
 * the user, a set of option bits and the tag under which it is reported. ErrorHandler uses the id
 * and tag when sending a report. ErrorHandlerState builds error ids from the id and the
 * ShowServerTicket bit.
 */
using Sh.ErrorHandling;

namespace Sh {
	public class ErrorType {
		/// <summary>
		/// Single-bit flags starting at 2 (values 2, 4, 8 and 16), combined with | in the
		/// constructor calls below.
		/// </summary>
		public static class Option {
			public static readonly int SelectServer = 1 << 1;
			public static readonly int ShowServerTicket = 1 << 2;
			public static readonly int AllowDebugContinueButton = 1 << 3;
			public static readonly int IsUnhandledException = 1 << 4;
		}

		/// <summary>
		/// Without the optional arguments, a type has no options and reports under the
		/// CriticalError tag.
		/// </summary>
		private ErrorType(Statistics.ClientErrorType uniqueId, string descriptionForUserLID, int options = 0, ErrorLogSender.Tag tag = ErrorLogSender.Tag.CriticalError) {
			_uniqueId = uniqueId;
			_descriptionForUserLID = descriptionForUserLID;
			_options = options;
			_tag = tag;
		}

		public string GetDescriptionForUserLID() {
			return _descriptionForUserLID;
		}

		public Statistics.ClientErrorType GetUniqueId() {
			return _uniqueId;
		}

		public bool GetOption(int option) {
			// True when any bit of the argument is set. For Unhandled the options are 8 | 16 = 24,
			// so GetOption(ShowServerTicket = 4) gives 24 & 4 = 0, which is false.
			return (_options & option) != 0;
		}

		public ErrorLogSender.Tag GetTagForStatistics() {
			return _tag;
		}

		/// <summary>
		/// Used for log messages and unhandled exceptions; it is the only type with
		/// IsUnhandledException and the only one tagged ErrorFromLog.
		/// </summary>
		public static readonly ErrorType Unhandled = new ErrorType(Statistics.ClientErrorType.Unhandled, "LID.Errors.DefaultDescription",
			Option.AllowDebugContinueButton | Option.IsUnhandledException, ErrorLogSender.Tag.ErrorFromLog);

		/// <summary>
		/// Shares its statistics id and message with Unhandled but lacks IsUnhandledException and
		/// has its own tag; SilentReportException picks this type.
		/// </summary>
		public static readonly ErrorType SilentReportHandledException = new ErrorType(Statistics.ClientErrorType.Unhandled, "LID.Errors.DefaultDescription",
			Option.AllowDebugContinueButton, ErrorLogSender.Tag.SilentReportHandledException);

		/// <summary>
		/// The only type with ShowServerTicket, so its error ids end with the last server ticket;
		/// ErrorLogSender also masks digits in messages reported under this statistics id.
		/// </summary>
		public static readonly ErrorType ServerError = new ErrorType(Statistics.ClientErrorType.ServerError, "LID.Errors.ServerError", Option.ShowServerTicket);
		/// <summary>
		/// Several types share one description key, so users see the same message while the
		/// statistics ids still tell them apart.
		/// </summary>
		public static readonly ErrorType AuthorizationFailedOnServer = new ErrorType(Statistics.ClientErrorType.AuthorizationFailedOnServer, "LID.Errors.ServerError");
		public static readonly ErrorType UnansweredCommandsAfterResponse = new ErrorType(Statistics.ClientErrorType.UnansweredCommandsAfterResponse, "LID.Errors.ServerError");
		public static readonly ErrorType WrongResponseNumber = new ErrorType(Statistics.ClientErrorType.WrongResponseNumber, "LID.Errors.ServerError");
		public static readonly ErrorType ParseException = new ErrorType(Statistics.ClientErrorType.ParseException, "LID.Errors.DataError");

		public static readonly ErrorType ServerConnectorNetworkError = new ErrorType(Statistics.ClientErrorType.ServerConnectorNetworkError, "LID.Errors.ConnectionError");
		/// <summary>
		/// SelectServer is set on exactly four types: this one, the two resource-version failures
		/// and CheckClientVersionError.
		/// </summary>
		public static readonly ErrorType AuthorizationFailedOnClient = new ErrorType(Statistics.ClientErrorType.AuthorizationFailedOnClient,
			"LID.Errors.ConnectionError", Option.SelectServer);
		public static readonly ErrorType FailedToLoadResourcesVersions = new ErrorType(Statistics.ClientErrorType.FailedToLoadResourcesVersions,
			"LID.Errors.ContentError", Option.SelectServer);
		public static readonly ErrorType FailedToParseResourcesVersions = new ErrorType(Statistics.ClientErrorType.FailedToParseResourcesVersions,
			"LID.Errors.ContentError", Option.SelectServer);
		/// <summary>
		/// AllowDebugContinueButton is set on the icon, file, localization, battle graphic, chest
		/// graphic and customization types, as well as on both Unhandled-id types.
		/// </summary>
		public static readonly ErrorType CannotLoadIcons = new ErrorType(Statistics.ClientErrorType.CannotLoadIcons, "LID.Errors.ContentError",
			Option.AllowDebugContinueButton);
		public static readonly ErrorType CannotLoadFile = new ErrorType(Statistics.ClientErrorType.CannotLoadFile, "LID.Errors.ContentError",
			Option.AllowDebugContinueButton);
		public static readonly ErrorType FailedToInitializeLocalization = new ErrorType(Statistics.ClientErrorType.FailedToInitializeLocalization,
			"LID.Errors.ContentError", Option.AllowDebugContinueButton);
		public static readonly ErrorType FailedToLoadData = new ErrorType(Statistics.ClientErrorType.FailedToLoadData, "LID.Errors.ContentError");
		public static readonly ErrorType FailedToLoadLocation = new ErrorType(Statistics.ClientErrorType.FailedToLoadLocation, "LID.Errors.ContentError");
		public static readonly ErrorType FailedToLoadBattleGraphic = new ErrorType(Statistics.ClientErrorType.FailedToLoadBattleGraphic,
			"LID.Errors.ContentError", Option.AllowDebugContinueButton);
		public static readonly ErrorType FailedToLoadChestGraphic = new ErrorType(Statistics.ClientErrorType.FailedToLoadChestGraphic,
			"LID.Errors.ContentError", Option.AllowDebugContinueButton);
		public static readonly ErrorType FailedToLoadUnitSkeleton = new ErrorType(Statistics.ClientErrorType.FailedToLoadUnitSkeleton, "LID.Errors.ContentError");
		public static readonly ErrorType FailedToLoadUnitAtlas = new ErrorType(Statistics.ClientErrorType.FailedToLoadUnitAtlas, "LID.Errors.ContentError");
		public static readonly ErrorType FailedToLoadUnitAtlasTexture = new ErrorType(Statistics.ClientErrorType.FailedToLoadUnitAtlasTexture,
			"LID.Errors.ContentError");

		public static readonly ErrorType ReversedServerTime = new ErrorType(Statistics.ClientErrorType.ReversedServerTime, "LID.Errors.DefaultDescription");
		public static readonly ErrorType GoToPveError = new ErrorType(Statistics.ClientErrorType.GoToPveError, "LID.Errors.DefaultDescription");
		public static readonly ErrorType GoToPvpError = new ErrorType(Statistics.ClientErrorType.GoToPvpError, "LID.Errors.DefaultDescription");
		public static readonly ErrorType FinishBattleError = new ErrorType(Statistics.ClientErrorType.FinishBattleError, "LID.Errors.DefaultDescription");
		/// <summary>
		/// Clan types use a clans-specific message key instead of the general default.
		/// </summary>
		public static readonly ErrorType ClanResponseError = new ErrorType(Statistics.ClientErrorType.ClanResponseError, "LID.Clans.Error.DefaultDescription");
		public static readonly ErrorType CheckClientVersionError = new ErrorType(Statistics.ClientErrorType.CheckClientVersionError,
			"LID.Errors.ConnectionError", Option.SelectServer);
		public static readonly ErrorType FileSystemError = new ErrorType(Statistics.ClientErrorType.FileSystemError, "LID.Errors.FileSystemError");
		public static readonly ErrorType TourneyBattleError = new ErrorType(Statistics.ClientErrorType.TourneyBattleError, "LID.Errors.TourneyBattleError");
		public static readonly ErrorType ClanWarsResponseError = new ErrorType(Statistics.ClientErrorType.ClanWarsResponseError, "LID.Clans.Error.DefaultDescription");
		public static readonly ErrorType CustomizationLoadingFailed = new ErrorType(Statistics.ClientErrorType.CustomizationLoadingFailed,
			"LID.Errors.DefaultDescription", Option.AllowDebugContinueButton);
		public static readonly ErrorType FestivalShopPurchaseError = new ErrorType(Statistics.ClientErrorType.FestivalShopPurchaseFailed, "LID.Errors.DefaultDescription");
		public static readonly ErrorType FestivalTravelZoneRefreshError =
			new ErrorType(Statistics.ClientErrorType.FestivalTravelZoneRefreshFailed, "LID.Errors.DefaultDescription");

		/// <summary>
		/// Set once in the constructor; each instance is a shared static value.
		/// </summary>
		private readonly string _descriptionForUserLID;
		private readonly Statistics.ClientErrorType _uniqueId;
		private readonly int _options;
		private readonly ErrorLogSender.Tag _tag;
	}
}
