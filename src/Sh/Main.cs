/*
 * Creates the game's managers in Awake and exposes them through a static Instance that is kept
 * across scene loads. Start begins loading once every manager exists, and each frame ticks the FPS
 * meter and the time updater. The session stays null until StartSession supplies it, and
 * IsApplicationQuiting turns true once Unity reports that the application is quitting.
 */
using System.Threading;
using Sh.Audio;
using Sh.Battle;
using Sh.Fps;
using Sh.ResourceLoading;
using Sh.Rooms;
using Sh.Session;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
    /// <summary>
    /// The scene's root behaviour: it owns the game's managers for the whole run and starts the
    /// loading sequence. There is one per process, reached through Instance.
    /// </summary>
    public class Main : MonoBehaviour
    {
        public static Main Instance { get; private set; }

        /// <summary>
        /// Null until the server has authorized the player.
        /// </summary>
        public GameSession Session { get; private set; }
        public GuiManager GuiManager { get; private set; }
        public ScreenManager ScreenManager { get; private set; }
        public SceneController SceneController { get; private set; }
        public IResourcesManager ResourcesManager { get; private set; }
        public ResourcesVersions ResourcesVersions { get; private set; }
        public MaterialsManager MaterialsManager { get; private set; }
        public ChestResourcesManager ChestResourcesManager { get; private set; }
        public GuiFactory GuiFactory { get; private set; }
        public PathsContainer PathsContainer { get; private set; }
        public TimeUpdater TimeUpdater { get; private set; }
        public FpsMeter FpsMeter { get; private set; }
        public BattleControllerHolder BattleState { get; private set; }
        public SpriteStoragesCollection SpriteStorages { get; private set; }
        public AudioSystem Audio { get; private set; }
        public MaterialsCollection MaterialsCollection { get; private set; }
        public IAbilityDescriptionFactoryContainer AbilityDescriptionFactories { get; private set; }
        public NativeEditBoxHandler NativeEditBoxHandler { get; private set; }
        public bool IsApplicationQuiting { get; private set; }

        protected void Awake()
        {
            Logger.Log("Main.Awake");
            // Set before any manager is built, so code run from the constructors below can already
            // reach Main.Instance; a later Main would replace it.
            Instance = this;
            // Keeps this object, and the components added to it below, alive when scenes change.
            DontDestroyOnLoad(gameObject);
            // The error handler is given the thread Awake runs on, which is Unity's main thread.
            ErrorHandler.Instance.Init(Thread.CurrentThread);

            ResourcesVersions = new ResourcesVersions();
            // ResourcesVersions must exist first, since the resources manager is built around it.
            ResourcesManager = new ResourcesManagerImpl(ResourcesVersions);
            // Built-in strings load through the resources manager, so this call must follow its
            // creation.
            Localization.InitializeBuiltin(ResourcesManager);
            MaterialsManager = new MaterialsManager();
            ChestResourcesManager = new ChestResourcesManager();
            GuiFactory = new GuiFactory();
            PathsContainer = new PathsContainer();
            TimeUpdater = new TimeUpdater();
            FpsMeter = new FpsMeter();
            BattleState = new BattleControllerHolder();
            ScreenManager = new ScreenManager();
            // The components that the scene's root object carries.
            Audio = GetComponent<AudioSystem>();
            // Each of these four components is reused when the scene already put it on this
            // object, and added otherwise; the edit-box handler and GuiManager below are always
            // added.
            if (Audio == null) Audio = gameObject.AddComponent<AudioSystem>();
            MaterialsCollection = GetComponent<MaterialsCollection>();
            if (MaterialsCollection == null) MaterialsCollection = gameObject.AddComponent<MaterialsCollection>();
            SpriteStorages = GetComponent<SpriteStoragesCollection>();
            if (SpriteStorages == null) SpriteStorages = gameObject.AddComponent<SpriteStoragesCollection>();
            AbilityDescriptionFactories = GetComponent<AbilityDescriptionFactoryContainer>();
            if (AbilityDescriptionFactories == null) AbilityDescriptionFactories = gameObject.AddComponent<AbilityDescriptionFactoryContainer>();
            NativeEditBoxHandler = gameObject.AddComponent<NativeEditBoxHandler>();
            GuiManager = gameObject.AddComponent<GuiManager>();
            // Created last. Unity runs Start after Awake, so StartLoading begins with every
            // manager above in place.
            SceneController = new SceneController();
        }

        protected void Start()
        {
            SceneController.StartLoading();
        }

        protected void Update()
        {
            // Ticked once per frame, with the FPS meter before the time updater.
            FpsMeter.Update();
            TimeUpdater.Update();
        }

        protected void OnApplicationQuit()
        {
            // Set when Unity reports that the application is quitting; nothing here resets it.
            IsApplicationQuiting = true;
        }

        /// <summary>
        /// Replaces the session with the one the server has just authorized.
        /// </summary>
        public void StartSession(GameSession session)
        {
            // Overwrites any earlier session with the one given.
            Session = session;
        }

        public void PauseAllActivity()
        {
            // With no Game instance the call does nothing.
            if (Game.Instance != null)
            {
                Game.Instance.PauseAllActivity();
            }
        }

        /// <summary>
        /// Path under a Resources folder, loaded with Resources.Load.
        /// </summary>
        private const string ResourceProgressBarsPrefab = "Prefabs/UI/FullScreenResources";

        /// <summary>
        /// Each call loads the prefab and creates a new bars object under parent. The bars are
        /// initialized with the given resources source and safe-field flag, then returned to the
        /// caller.
        /// </summary>
        public FullScreenResources AddResourceProgressBarsTo(Transform parent, IResourcesSource resources, bool horizontalSafeFields)
        {
            // The bars are a prefab of the game's resources (not one of GuiFactory's windows).
            FullScreenResources bars = Instantiate(UnityEngine.Resources.Load<FullScreenResources>(ResourceProgressBarsPrefab), parent);
            bars.Init(resources, horizontalSafeFields);
            return bars;
        }

        public static void CloseGame()
        {
            Logger.Log("Main.CloseGame");
            // Application.Quit has no effect in the editor, so there the call only logs.
            Application.Quit();
        }
    }
}
