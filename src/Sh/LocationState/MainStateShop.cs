/*
 * Keeps the shop dialog open as a location state. It records the state active when it was built,
 * opens ShopDialog on enter (optionally on a category) and hides it on exit. Exit returns to a
 * previous visit state, or otherwise to MainStateDefault.
 */
using System;
using Sh.UnityUI.GuiSystem;
using Sh.Settings;
using Sh.UnityUI;
using UnityEngine;

namespace Sh.LocationState
{
	public class MainStateShop : MainStateBase
	{
		private readonly ILocationState _previousLocationState;
		private ShopDialog _dialog;
		private CategoryType? _category;

		public MainStateShop(CategoryType? category) : this()
		{
			_category = category;
		}

		public MainStateShop() : base()
		{
			_previousLocationState = Game.Instance.Location.GetState();
		}

		protected override bool HasMainButtons()
		{
			return false;
		}

		public override void OnEnter()
		{
			if (_previousLocationState is MainStateBase)
			{
				ShowMainScreenOnly();
			}

			_dialog = Main.Instance.GuiManager.ShowDialog<ShopDialog>();
			if (_category.HasValue)
			{
				_dialog.OpenCategory(_category.Value);
			}
		}

		public override void OnExit()
		{
			if (_dialog != null)
			{
				_dialog.Hide(false);
				_dialog = null;
			}
		}

		public bool HasCurrentCategory()
		{
			return _category.HasValue;
		}

		/// <summary>
		/// Nullable.Value throws when no category was given, so check HasCurrentCategory first.
		/// </summary>
		public CategoryType GetCurrentCategory()
		{
			return _category.Value;
		}

		protected override bool SwitchToEditorAllowed()
		{
			return false;
		}

		public void Exit()
		{
			// The close callbacks are taken before switching state, because OnExit hides the
			// dialog and nulls it. They run only after the new state is set.
			Action callbacks = _dialog != null ? _dialog.MoveCloseCallbacks() : null;
			if (_previousLocationState is VisitStateBase)
			{
				Game.Instance.Location.SetState(_previousLocationState);
			}
			else
			{
				Game.Instance.Location.SetState(MainStateDefault.Instance);
			}
			if (callbacks != null)
			{
				callbacks();
			}
		}

		public override bool TryForceExitOnShowWindow()
		{
			Game.Instance.Location.SetState(MainStateDefault.Instance);
			return true;
		}
	}
}
