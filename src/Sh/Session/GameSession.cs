using Sh.Battle;
using Sh.ABTesting;
using Sh.BattleMap;
using Sh.Chat;
using Sh.Clans;
using Sh.CommanderPath;
using Sh.Crusade;
using Sh.Festivals;
using Sh.Location.BackToLocationExecution;
using Sh.Lottery;
using Sh.Offers;
using Sh.Player;
using Sh.Premium;
using Sh.ServerInteraction;
using Sh.Tourney;
using Sh.UnityUI;

namespace Sh.Session
{
    /// <summary>
    /// What the game knows of the authorized player for one connection: the owner and the
    /// managers of the player's features. A new session replaces the old one on each
    /// authorization.
    /// </summary>
    public class GameSession
    {
        private readonly TimedGameObjectsCollection _timedObjects = new TimedGameObjectsCollection();

        public GameSession(AuthorizationResponse authorizationResponse)
        {
            Owner = new SessionOwner(authorizationResponse);
            Notifications = new global::Sh.Notifications.NotificationsManager(NewsAggregator);

            _timedObjects.AddBehaviour(Features);
            _timedObjects.AddBehaviour(Festival);
            _timedObjects.AddBehaviour(Offers);
            _timedObjects.AddBehaviour(PremiumState);
            _timedObjects.AddBehaviour(Presents);
            _timedObjects.AddBehaviour(ShopManager);
            _timedObjects.AddBehaviour(TourneyManager);
            _timedObjects.AddBehaviour(Wishes);
            _timedObjects.AddBehaviour(CrusadeManager);
            Main.Instance.TimeUpdater.AddCollection(_timedObjects);
        }

        public SessionOwner Owner { get; }
        public AchievementsManager Achievements { get; } = new AchievementsManager();
        public global::Sh.News.CustomNewsAggregator NewsAggregator { get; } = new global::Sh.News.CustomNewsAggregator();
        public global::Sh.Notifications.NotificationsManager Notifications { get; }
        public ABTestingManager ABTesting { get; } = new ABTestingManager();
        public IBackToLocationExecutor BackToLocationExecutor { get; } = new BackToLocationLoadExecutor();
        public CaptchaController Captcha { get; } = new CaptchaController();
        public MutableChatController Chat { get; } = new MutableChatController();
        public ClanManager ClanManager { get; } = new ClanManager();
        public global::Sh.Collections.CollectionsFestivalContentProvider Collections { get; } = new global::Sh.Collections.CollectionsFestivalContentProvider();
        public CommanderPathsManager CommanderPaths { get; } = new CommanderPathsManager();
        public CrusadeManager CrusadeManager { get; } = new CrusadeManager();
        public LocationFeatures Features { get; } = new LocationFeatures();
        public FestivalManager Festival { get; } = new FestivalManager();
        public FriendsManager FriendsManager { get; } = new FriendsManager();
        public GiftsManager GiftsManager { get; } = new GiftsManager();
        public LastBattleResultHolder LastBattleResult { get; } = new LastBattleResultHolder();
        public LotteriesManager Lotteries { get; } = new LotteriesManager();
        public INotificationMessageController NotificationMessages { get; } = new NotificationMessagesController();
        public OffersManager Offers { get; } = new OffersManager();
        public PremiumState PremiumState { get; } = new PremiumState();
        public PresentController Presents { get; } = new PresentController();
        public ServerStopController ServerStop { get; } = new ServerStopController();
        public ShopManager ShopManager { get; } = new ShopManager();
        public TourneyManager TourneyManager { get; } = new TourneyManager();
        public Sh.Tutorials.TutorialManager Tutorial { get; } = new Sh.Tutorials.TutorialManager();
        public BattleMapController TravelMap { get; } = new BattleMapController();
        public VoteController Vote { get; } = new VoteController();
        public WishesManager Wishes { get; } = new WishesManager();

        /// <summary>
        /// The session's clock stops; its managers let go of what they hold.
        /// </summary>
        public void Dispose()
        {
            Main.Instance.TimeUpdater.RemoveCollection(_timedObjects);
            _timedObjects.Reset();
            Chat.Dispose();
            Wishes.Dispose();
        }
    }
}
