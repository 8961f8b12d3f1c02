/*
 * Shows the crusade ship in one of three looks, each a state object that answers whether the sail,
 * cannons and kraken are on. SetState swaps the sail mesh and toggles the kraken immediately,
 * while cannon changes run in a coroutine at end of frame and only while the object is active in
 * the hierarchy. OnEnable reapplies the cannon state, so a change made while inactive takes effect
 * once the ship is shown again. Disabled shows nothing, Active shows the sail and cannons, and
 * Available shows the sail plus the kraken when a free run is available.
 */
using System.Collections;
using UnityEngine;

namespace Sh.BattleMap
{
	public class CrusadeShipViewController : MonoBehaviour
	{
		/// <summary>
		/// Disabled and Active hold no data and are shared. Available is created per call because
		/// it carries the free-run flag.
		/// </summary>
		private static readonly IShipViewState Disabled = new DisabledState();
		private static readonly IShipViewState Active = new ActiveState();

		[SerializeField]
		private Animator _cannons;

		[SerializeField]
		private GameObject _kraken;

		[SerializeField]
		private MeshFilter _sail;
		[SerializeField]
		private Mesh _sailNone;
		[SerializeField]
		private Mesh _sailFull;

		/// <summary>
		/// The ship starts disabled until the controller sets a state.
		/// </summary>
		private IShipViewState _state = Disabled;

		private void OnEnable()
		{
			UpdateCannonsState(_state);
		}

		public void SetActiveState()
		{
			SetState(Active);
		}

		public void SetDisabledState()
		{
			SetState(Disabled);
		}

		public void SetAvailableState(bool freeRunAvailable)
		{
			SetState(new AvailableState(freeRunAvailable));
		}

		private void SetState(IShipViewState state)
		{
			_state = state;
			_sail.mesh = _state.IsSailEnabled() ? _sailFull : _sailNone;
			_kraken.SetActive(_state.IsKrakenEnabled());
			UpdateCannonsState(_state);
		}

		private void UpdateCannonsState(IShipViewState state)
		{
			if (state.IsCannonsEnabled())
			{
				CannonsOn();
			}
			else
			{
				CannonsOff();
			}
		}

		private void CannonsOff()
		{
			if (!gameObject.activeInHierarchy)
			{
				return;
			}
			// Cancels any pending on/off coroutine, so the latest call wins.
			StopAllCoroutines();
			StartCoroutine(StopCannonsAnimations());
		}

		private void CannonsOn()
		{
			if (!gameObject.activeInHierarchy)
			{
				return;
			}
			StopAllCoroutines();
			StartCoroutine(StartCannonsAnimations());
		}

		/// <summary>
		/// Plays "OFF" at the end of one frame and disables the Animator at the end of the next.
		/// Each step is skipped if the object has become inactive in the meantime.
		/// </summary>
		IEnumerator StopCannonsAnimations()
		{
			yield return new WaitForEndOfFrame();
			if (gameObject.activeInHierarchy)
			{
				_cannons.Play("OFF");
			}
			yield return new WaitForEndOfFrame();
			if (gameObject.activeInHierarchy)
			{
				_cannons.enabled = false;
			}
		}

		IEnumerator StartCannonsAnimations()
		{
			yield return new WaitForEndOfFrame();
			if (gameObject.activeInHierarchy)
			{
				_cannons.enabled = true;
				_cannons.Play("ON");
			}
		}

		private class DisabledState : IShipViewState
		{
			public bool IsSailEnabled()
			{
				return false;
			}

			public bool IsCannonsEnabled()
			{
				return false;
			}

			public bool IsKrakenEnabled()
			{
				return false;
			}
		}

		private class ActiveState : IShipViewState
		{
			public bool IsSailEnabled()
			{
				return true;
			}

			public bool IsCannonsEnabled()
			{
				return true;
			}

			public bool IsKrakenEnabled()
			{
				return false;
			}
		}

		private class AvailableState : IShipViewState
		{
			private readonly bool _isFreeRunAvailable;

			public AvailableState(bool isFreeRunAvailable)
			{
				_isFreeRunAvailable = isFreeRunAvailable;
			}

			public bool IsSailEnabled()
			{
				return true;
			}

			public bool IsCannonsEnabled()
			{
				return false;
			}

			public bool IsKrakenEnabled()
			{
				return _isFreeRunAvailable;
			}
		}

		private interface IShipViewState
		{
			bool IsSailEnabled();
			bool IsCannonsEnabled();
			bool IsKrakenEnabled();
		}
	}
}
