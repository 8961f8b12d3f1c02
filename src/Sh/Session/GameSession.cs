/*
 * Creates and owns one authorized player's state. The constructor registers the session as Main's
 * current one, builds the owner from the authorization response and one manager per feature, then
 * puts nine time-driven managers into a private collection that Main's TimeUpdater ticks. Dispose
 * withdraws that collection and releases the chat and wishes managers; no other manager is
 * disposed here. Construction order matters in one place: Notifications is built last because it
 * takes the news aggregator, which must already exist.
 */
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
        /// <summary>
        /// Managers that need time updates. It is filled in the constructor and handed to
        /// Main.Instance.TimeUpdater as one collection, so Dispose can withdraw them all with a
        /// single call.
        /// </summary>
        private readonly TimedGameObjectsCollection _timedObjects = new TimedGameObjectsCollection();

        /// <summary>
        /// Only SessionOwner reads the authorization response here.
        /// </summary>
        public GameSession(AuthorizationResponse authorizationResponse)
        {
            // The session is the current one from its start: the managers built below reach it
            // through Main.Instance.Session while they are set up.
            Main.Instance.StartSession(this);
            // Owner is set before any manager is built, so a manager that reads the session's
            // owner while being set up finds it.
            Owner = new SessionOwner(authorizationResponse);
            Achievements = new AchievementsManager();
            NewsAggregator = new global::Sh.News.CustomNewsAggregator();
            ABTesting = new ABTestingManager();
            BackToLocationExecutor = new BackToLocationLoadExecutor();
            Captcha = new CaptchaController();
            Chat = new MutableChatController();
            ClanManager = new ClanManager();
            Collections = new global::Sh.Collections.CollectionsFestivalContentProvider();
            CommanderPaths = new CommanderPathsManager();
            CrusadeManager = new CrusadeManager();
            Features = new LocationFeatures();
            Festival = new FestivalManager();
            FriendsManager = new FriendsManager();
            GiftsManager = new GiftsManager();
            LastBattleResult = new LastBattleResultHolder();
            Lotteries = new LotteriesManager();
            NotificationMessages = new NotificationMessagesController();
            Offers = new OffersManager();
            PremiumState = new PremiumState();
            Presents = new PresentController();
            ServerStop = new ServerStopController();
            ShopManager = new ShopManager();
            TourneyManager = new TourneyManager();
            Tutorial = new Sh.Tutorials.TutorialManager();
            TravelMap = new BattleMapController();
            Vote = new VoteController();
            Wishes = new WishesManager();
            // Built after NewsAggregator, which it receives. Moving this before the aggregator's
            // construction would pass null, because the property is still unassigned at that
            // point.
            Notifications = new global::Sh.Notifications.NotificationsManager(NewsAggregator);

            // Only these nine managers get time updates. A new manager that depends on the clock
            // has to be added here as well.
            _timedObjects.AddBehaviour(Features);
            _timedObjects.AddBehaviour(Festival);
            _timedObjects.AddBehaviour(Offers);
            _timedObjects.AddBehaviour(PremiumState);
            _timedObjects.AddBehaviour(Presents);
            _timedObjects.AddBehaviour(ShopManager);
            _timedObjects.AddBehaviour(TourneyManager);
            _timedObjects.AddBehaviour(Wishes);
            _timedObjects.AddBehaviour(CrusadeManager);
            // The collection joins the updater only once all behaviours are in it.
            Main.Instance.TimeUpdater.AddCollection(_timedObjects);
        }

        public SessionOwner Owner { get; }
        public AchievementsManager Achievements { get; }
        public global::Sh.News.CustomNewsAggregator NewsAggregator { get; }
        public global::Sh.Notifications.NotificationsManager Notifications { get; }
        public ABTestingManager ABTesting { get; }
        /// <summary>
        /// Exposed through its interface, although the constructor always builds the load executor.
        /// </summary>
        public IBackToLocationExecutor BackToLocationExecutor { get; }
        public CaptchaController Captcha { get; }
        public MutableChatController Chat { get; }
        public ClanManager ClanManager { get; }
        public global::Sh.Collections.CollectionsFestivalContentProvider Collections { get; }
        public CommanderPathsManager CommanderPaths { get; }
        public CrusadeManager CrusadeManager { get; }
        public LocationFeatures Features { get; }
        public FestivalManager Festival { get; }
        public FriendsManager FriendsManager { get; }
        public GiftsManager GiftsManager { get; }
        public LastBattleResultHolder LastBattleResult { get; }
        public LotteriesManager Lotteries { get; }
        public INotificationMessageController NotificationMessages { get; }
        public OffersManager Offers { get; }
        public PremiumState PremiumState { get; }
        public PresentController Presents { get; }
        public ServerStopController ServerStop { get; }
        public ShopManager ShopManager { get; }
        public TourneyManager TourneyManager { get; }
        public Sh.Tutorials.TutorialManager Tutorial { get; }
        public BattleMapController TravelMap { get; }
        public VoteController Vote { get; }
        public WishesManager Wishes { get; }

        /// <summary>
        /// The session's clock stops; its managers let go of what they hold.
        /// </summary>
        public void Dispose()
        {
            // Withdrawn from the updater before the reset, so the updater stops ticking the
            // collection before it is cleared.
            Main.Instance.TimeUpdater.RemoveCollection(_timedObjects);
            _timedObjects.Reset();
            // Of all the managers, only chat and wishes are disposed here.
            Chat.Dispose();
            Wishes.Dispose();
        }
    }
}
