/*
 * Keeps the upgrade widget above a defence object in step with its upgrade state. Init stores the
 * record, the anchor and the bar flag, clears any old widget and runs Update right away. Unity
 * then calls Update every frame: it removes the widget once the upgrade ends, creates it when it
 * is missing, and pushes the current upgrade times to it.
 */
using UnityEngine;

namespace Sh.Defence
{
	public class LocationDefenceObjectProgressBarManager : MonoBehaviour
	{
		private DefenceObjectLocationUI _ui;
		private bool _showProgressBar;

		private IDefenceSubtypeRecord _record;
		private Transform _targetPosition;

		public void Init(IDefenceSubtypeRecord record, bool showProgressBar, Transform position)
		{
			_record = record;
			_targetPosition = position;
			_showProgressBar = showProgressBar;
			ClearUI();
			Update();
		}

		private void ClearUI()
		{
			if (_ui != null)
			{
				Destroy(_ui);
				_ui = null;
			}
		}

		protected void OnDestroy()
		{
			ClearUI();
		}

		protected void Update()
		{
			// A missing anchor or a finished upgrade both clear the widget; it is rebuilt as soon
			// as both conditions hold again.
			bool isValid = _targetPosition != null && _record.Type.UpgradeState.IsUpgrading();
			if (!isValid)
			{
				ClearUI();
				return;
			}

			if (_ui == null)
			{
				_ui = DefenceObjectLocationUI.Create(_targetPosition, _showProgressBar);
			}

			_ui.SetValues(_record.Type.UpgradeState.GetFullUpgradeTime(), _record.Type.UpgradeState.GetCompletedUpgradeTime());
		}
	}
}
