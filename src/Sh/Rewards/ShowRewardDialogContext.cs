/*
 * Carries which kind of reward a reward dialog is showing: a lottery prize, a commander path node,
 * a festival global progress reward, or none. Each static factory fills only the fields of its own
 * kind on a fresh instance. IsLottery, IsCommanderPathReward and IsGlobalProgressReward each test
 * one field for null, so callers can pick a branch. DecorateGlobalProgressReward then uses the
 * stored manager and reward to build the festival bottom content of a dialog.
 */
using Sh.CommanderPath;
using Sh.Festivals.GlobalProgress;
using Sh.Lottery;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Screens.BattleMap.FestivalGlobalProgress;
using Sh.Utils.Log;

namespace Sh.Rewards
{
	public class ShowRewardDialogContext
	{
		/// <summary>
		/// Setters are private and every factory except CreateDefault builds a new instance, so
		/// this shared instance keeps all fields null and every Is check on it is false.
		/// </summary>
		private static readonly ShowRewardDialogContext DefaultContext = new ShowRewardDialogContext();

		private IFestivalGlobalProgressManager _globalProgressManager;
		private IFestivalGlobalProgressReward _globalProgressReward;
		private ILotteryPrizeApplier _prizeApplier;

		/// <summary>
		/// Only CreateForLottery sets this; every other context returns null.
		/// </summary>
		public ILotteryPrizeApplier PrizeApplier
		{
			get { return _prizeApplier; }
		}

		public bool IsLottery
		{
			get { return LotteryPrize != null; }
		}

		/// <summary>
		/// Stays 0 in any context not made by CreateForLottery.
		/// </summary>
		public int LotteryId { get; private set; }
		public Reward LotteryReward { get; private set; }
		public ILotteryPrize LotteryPrize { get; private set; }

		public bool IsCommanderPathReward
		{
			get { return CommanderPathNode != null; }
		}

		public CommanderPathController.CommanderPathNodeWrapper CommanderPathNode { get; private set; }

		public static ShowRewardDialogContext CreateDefault()
		{
			return DefaultContext;
		}

		/// <summary>
		/// IsLottery depends on prize alone, so a null prize gives a context that reports false
		/// even with the id, reward and applier set.
		/// </summary>
		public static ShowRewardDialogContext CreateForLottery(ILotteryPrize prize, int lotteryId, Reward reward, ILotteryPrizeApplier prizeApplier)
		{
			var c = new ShowRewardDialogContext();
			c.LotteryPrize = prize;
			c.LotteryId = lotteryId;
			c.LotteryReward = reward;
			c._prizeApplier = prizeApplier;
			return c;
		}

		public static ShowRewardDialogContext CreateForCommanderPath(CommanderPathController.CommanderPathNodeWrapper node)
		{
			var c = new ShowRewardDialogContext();
			c.CommanderPathNode = node;
			return c;
		}

		/// <summary>
		/// IsGlobalProgressReward checks only the reward, so a null manager still counts as a
		/// global progress context.
		/// </summary>
		public static ShowRewardDialogContext CreateForFestivalProgressReward(IFestivalGlobalProgressManager manager, IFestivalGlobalProgressReward reward)
		{
			var c = new ShowRewardDialogContext();
			c._globalProgressManager = manager;
			c._globalProgressReward = reward;
			return c;
		}

		public bool IsGlobalProgressReward()
		{
			return _globalProgressReward != null;
		}

		/// <summary>
		/// A null dialog is logged and skipped; otherwise the stored manager and reward are passed
		/// through unchanged.
		/// </summary>
		public void DecorateGlobalProgressReward(IDialogWithBottomContent dialog)
		{
			if (dialog == null)
			{
				Logger.Error("ShowRewardDialogContext.DecorateGlobalProgressReward dialog is null");
				return;
			}
			var content = Main.Instance.GuiFactory.CreateGui<FestivalGlobalProgressDialogBottomContent>();
			// The content gets the dialog as well as being attached to it below, so Init runs
			// before the transform is handed over.
			content.Init(_globalProgressManager, _globalProgressReward, dialog);
			dialog.SetCustomContent(content.transform);
		}
	}
}
