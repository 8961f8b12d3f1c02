using System;

namespace Sh
{
    using LocationState;

    using Sh.UnityUI.GuiSystem;

    /// <summary>
    /// Хранит и управляет состоянием локации.
    /// Загружает и выгружает состояния операторами.
    /// </summary>
    public class LocationStateManager
    {
        #region Fields

        /// <summary>
        /// Оператор в текущем состояниии.
        /// Передаёт ему управление через Update.
        /// </summary>
        private ILocationState _currentState;

        /// <summary>
        /// Хранит ссылку на GUI локации.
        /// Передаёт её состояниям через Init.
        /// </summary>
        private IMutableScreenManager _screenManager;

        public event Action<ILocationState> OnStateChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Инициализация и запуск менеджера.
        /// </summary>
        /// <param name="screenManager">Ссылка на GUI локации.</param>
        public void Init(ILocationState state, IMutableScreenManager screenManager)
        {
            // Must be called before SetState, which calls OnExit on the previous state without a
            // null check.
            this._currentState = state;
            this._screenManager = screenManager;

            // Init always runs before OnEnter, so a state can use the screen manager when it
            // enters.
            this._currentState.Init(this._screenManager);
            this._currentState.OnEnter();
        }

        /// <summary>
        /// Передаёт управление текущему состоянию.
        /// </summary>
        public void Update()
        {
            // Update does nothing until Init has run.
            if (this._currentState == null)
            {
                return;
            }

            this._currentState.Update();
        }

        /// <summary>
        /// Смена состояния.
        /// Полезно вызывать изнутри состояний.
        /// </summary>
        /// <param name="state">Новое состояние.</param>
        public void SetState(ILocationState state)
        {
            var oldState = _currentState;

            // The field is replaced before the old OnExit runs. Any code that calls GetState from
            // inside OnExit already sees the new state.
            this._currentState = state;

            // The order is: old OnExit, then new Init, then new OnEnter, then the event. States
            // that call SetState from OnEnter re-enter this method before the event fires.
            oldState.OnExit();
            _currentState.Init(this._screenManager);

            _currentState.OnEnter();
            // Subscribers are told only after the new state has fully entered.
            if(OnStateChanged != null)
                OnStateChanged(_currentState);
        }

        /// <summary>
        /// Позволяет получить текущее состояние.
        /// Используется за пределами LocationStateManager и состояний - например в Dragger.
        /// </summary>
        /// <returns>Текущее состояние.</returns>
        public ILocationState GetState()
        {
            return this._currentState;
        }

        public void Destroy()
        {
            if (_currentState != null)
                _currentState.OnLocationDestroy();
        }
        #endregion
    }
}
