/*
 * Scene component hosting the current location. Awake publishes it through the static Instance
 * wrapper and sets up the camera, camera navigator and a timed-objects collection registered with
 * the time updater; InitInstance later builds the location from a factory. Once a location exists,
 * Update drives the camera navigator and location each frame, and OnDestroy undoes the
 * registration and tears the location down. Static helpers report the current location type
 * through Instance, answering as if there were no location when no game or location exists.
 */
namespace Sh
{
    using System.Collections;
    using Location;
    using Rooms;
    using Settings;
    using UnityEngine;
    using UnityUI;
    using UnityUI.Screens;
	using Utils;
	using Utils.Log;
	using Logger = Utils.Log.Logger;

    public class Game : MonoBehaviour, IGame
    {
        [SerializeField]
        private LocationTouchHandler _touchHandler;

        [SerializeField]
        private GameObject _touchProvider;

        private MainScreen _mainScreen;

        public Camera MainCamera { get; private set; }

        public LocationTouchHandler TouchHandler
        {
            get { return _touchHandler; }
        }

        /// <summary>
        /// One wrapper for the whole process; Awake hands each new Game to it through SetGame, and
        /// Instance returns it.
        /// </summary>
        private static readonly GameWrapper.MutableGameWrapper Wrapper = new GameWrapper.MutableGameWrapper();

        private static LocationType LocationType
        {
            // Falls back to None when there is no instance or no location yet, so the static
            // queries below work before InitInstance.
            get { return Instance != null && Instance.Location != null ? Instance.Location.Type : LocationType.None; }
        }

        public BaseLocation Location { get; private set; }

        public float TimeBetweenFrames { get; private set; }

        public CameraNavigator CameraNavigator { get; private set; }

        public static int Id { get; private set; }
        public static void SetGameId( int value )
        {
            Id = value;
        }

        public ITimeDependedObjectsCollection TimedGameObjectsCollection
        {
            get { return m_TimedGameObjectsCollection; }
        }


        private TimedGameObjectsCollection m_TimedGameObjectsCollection;

        public static GameWrapper Instance
        {
            get { return Wrapper; }
        }

        private void Update()
        {
            // Nothing runs until a location exists, nor after OnBeforeDestruction has set the
            // flag.
            if ( !this.IsAliveWithLocation() )
            {
                return;
            }
            if ( this._willBeDestroyed )
            {
                return;
            }
            if (( Main.Instance.FpsMeter.GetFps() < 20f ))
            {
                // Below 20 fps a frame delay is derived from camera depth: at z -5 (not below -9)
                // it is 0.05; at z -12 it is 0.05 × (12 − 6) = 0.3. At 20 fps or more it is 0.
                this.TimeBetweenFrames = 0.05f * (( this.MainCamera.transform.position.z >= -9f ) ? 1f : (-( this.MainCamera.transform.position.z ) - 6f));
            }
            else
            {
                this.TimeBetweenFrames = 0f;
            }
            this.CameraNavigator.Update();
            this.Location.Update();
        }

        private void EnableTouches()
        {
            this._touchProvider.SetActive( true );
        }

        public bool IsAliveWithLocation()
        {
            // Unity's overloaded equality makes this false once the component has been destroyed,
            // not only when the reference is null.
            return this != null && this.Location != null;
        }

        protected void Awake()
        {
            // Registering before the rest of setup means Instance already resolves to this game
            // during the remaining steps.
            Wrapper.SetGame( this );
            this.MainCamera = Camera.main;
            this.m_TimedGameObjectsCollection = new TimedGameObjectsCollection();
            Main.Instance.TimeUpdater.AddCollection( this.m_TimedGameObjectsCollection );
            CameraNavigator = new CameraNavigator( this.MainCamera );
            RoomPartsBatcher.Init();
        }

        protected void Start()
        {
            StartCoroutine( this.SendFpsAndMemoryStatistics() );
        }

        /// <summary>
        /// Runs once, 30 seconds after Start. It sends nothing if the location is gone by then,
        /// uses level 0 when there is no level manager, tags both metrics 10 for the own normal
        /// location and 20 otherwise, and skips memory when the reported value is not positive.
        /// </summary>
        private IEnumerator SendFpsAndMemoryStatistics()
        {
            yield return new WaitForSeconds( 30f );
            if ( !this.IsAliveWithLocation() )
                yield break;
            int locationLevel = this.Location.LevelManager != null
                ? this.Location.LevelManager.CurrentLevel.Level_
                : 0;
            Statistics.SendMetric( Statistics.Metric.Fps, ( int ) Main.Instance.FpsMeter.GetFps(), locationLevel, LocationType == LocationType.OurNormal ? 10 : 20 );
            var applicationMemory = ( int )DeviceUtils.GetApplicationMemory();
            if ( applicationMemory > 0 )
            {
                Statistics.SendMetric( Statistics.Metric.Memory, applicationMemory, locationLevel, LocationType == LocationType.OurNormal ? 10 : 20 );
            }
        }

        public Vector3 ScreenToRoomCoordinate( Vector2 screen )
        {
            // Passing the negated camera depth as distance places the result on the z = 0 plane
            // for a camera sitting at negative z.
            return this.MainCamera.ScreenToWorldPoint( new Vector3( screen.x, screen.y, -Camera.main.transform.position.z ) );
        }

        public LocationView GetLocationView()
        {
            return this.GetComponent<LocationView>();
        }

        /// <summary>
        /// True if a screen is already cached or the screen manager holds one; the Try methods
        /// below do nothing otherwise.
        /// </summary>
        private bool HasMainScreen()
        {
            return this._mainScreen != null || Main.Instance.ScreenManager.HasScreen<MainScreen>();
        }

        public MainScreen GetMainScreen()
        {
            // Fetched on first use and cached.
            return this._mainScreen ?? ( this._mainScreen = Main.Instance.ScreenManager.GetScreen<MainScreen>() );
        }

        public void TryToUpdateStatsOnMainScreen()
        {
            if ( this.HasMainScreen() )
            {
                this.GetMainScreen().UpdateStatsViews();
            }
        }

        public void TryToPlayEffectWithSprite( Vector3 from, Vector3 to, Sprite sprite, GameObject parentGui, Color spriteColor )
        {
            if ( this.HasMainScreen() )
            {
                this.GetMainScreen().PlayEffectWithSprite( ( Vector2 ) from, ( Vector2 ) to, sprite, parentGui, spriteColor );
            }
        }

        public void TryToPlayResourceCollectEffect( ResourceType? resource, Vector3 screenPos, int max, GameObject parentGui = null )
        {
            if ( this.HasMainScreen() )
            {
                this.GetMainScreen().PlayResourceCollectEffect( resource, ( Vector2 ) screenPos, max, parentGui );
            }
        }

        public void TryToPlayResourceSpendEffect( ResourceType? resource, GameObject consumer, int max, GameObject parentGui = null )
        {
            if ( this.HasMainScreen() )
            {
                this.GetMainScreen().PlayResourceSpendEffect( resource, consumer, max, parentGui );
            }
        }

        public static void InitInstance( ILocationFactory factory, LocationData locationData, Location.CustomizeCastleManager customizeCastle )
        {
            var game = Wrapper.GetGame();
            // Requires a Game that has run Awake and has no location yet; otherwise a critical
            // error is raised and nothing is built.
            if ( game == null || game.IsAliveWithLocation() )
            {
                ErrorHandler.CriticalError( ErrorType.Unhandled, "Game.InitInstance " + ( game == null ? "no instance" : "already inited" ) );
                return;
            }
            game.Location = factory.CreateLocation(customizeCastle);
            ILocationState state = factory.CreateDefaultState( locationData );
            game.Location.Init( state, locationData, game.TimedGameObjectsCollection );
            // The castle's look (its customization items) goes on the location once it is built.
            customizeCastle.Init( locationData.Customize );
            // Touch input is switched on only after the location and its customization are
            // initialized.
            game.EnableTouches();
        }

        protected void OnDestroy()
        {
            // Only a game with a location resets and unregisters its timed collection, runs the
            // before-destroy commands and then destroys the location.
            if ( this.IsAliveWithLocation() )
            {
                Logger.Log( "Game.OnDestroy (alive)" );
                this.m_TimedGameObjectsCollection.Reset();
                Main.Instance.TimeUpdater.RemoveCollection( this.m_TimedGameObjectsCollection );
                AfterLocationLoadedCommands.Instance.CallBeforeLocationDestroy();
                this.Location.OnDestroy();
            }
            else
            {
                Logger.Log( "Game.OnDestroy (dead)" );
            }
        }

        public static bool LocationExists()
        {
            return LocationType != LocationType.None;
        }

        public static bool IsInCrusade()
        {
            return Main.Instance.GuiManager.HasDialog<CrusadeManagementDialog>();
        }

        public static bool IsOurNormalLocation()
        {
            return LocationType == LocationType.OurNormal;
        }

        public static bool IsVisitLocation()
        {
            return LocationType != LocationType.None && LocationType != LocationType.OurNormal;
        }

        public static bool IsNotOurNormalLocation()
        {
            // True when there is no location or it is a visit, the negation of
            // IsOurNormalLocation.
            return !LocationExists() || IsVisitLocation();
        }

        private bool _willBeDestroyed;

        public void OnBeforeDestruction()
        {
            // Set first so Update stops before the touch handler and location are told.
            _willBeDestroyed = true;
            if ( TouchHandler != null )
            {
                TouchHandler.OnBeforeDestruction();
            }
            if ( this.Location != null )
            {
                this.Location.OnBeforeDestruction();
            }
        }

        public void PauseAllActivity()
        {
            if ( Location != null )
            {
                this.Location.PauseAllActivity();
            }
        }

        /// <summary>
        /// Explicit interface members forward to MonoBehaviour so code holding only an IGame can
        /// run coroutines on this component.
        /// </summary>
        Coroutine IGame.StartCoroutine( IEnumerator coroutine )
        {
            return StartCoroutine( coroutine );
        }

        void IGame.StopCoroutine( IEnumerator coroutine )
        {
            StopCoroutine( coroutine );
        }
    }
}
