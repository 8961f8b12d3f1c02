/*
 * Counts a tourney score down on a label as battle time passes: it holds at Scores.Max for
 * DescentDelay seconds, falls linearly over DescentPeriod and stops at the final result, which
 * Init raises to at least Scores.Min.
 */
using System;
using Sh.Battle.DisplayController;
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.LocationObjectsElements
{
	public class BattleTourneyScoreUI : MonoBehaviour
	{
		[SerializeField]
		private Text _scoreValue;

		private Int32 _lastValue = -1;
		private Int32 _finalResult;
		private IBattleTimer _battleTimer;
		private BattleInitialState.Types.BattleTourneySettings _settings;

		public void Init(BattleInitialState.Types.BattleTourneySettings settings, Int32 resultValue, IBattleTimer battleTimer)
		{
			_lastValue = -1;
			_battleTimer = battleTimer;
			_settings = settings;
			_scoreValue.text = StringUtils.FormatInt(_settings.Scores.Max);
			_finalResult = Math.Max(resultValue, settings.Scores.Min);
		}

		protected void Update()
		{
			// Once the final value is shown, Update does nothing more.
			if (_lastValue == _finalResult)
			{
				return;
			}

			Int32 displValue = CalculateCurrentScore();
			if (displValue != _lastValue)
			{
				_lastValue = displValue;
				_scoreValue.text = StringUtils.FormatInt(_lastValue);
			}
		}

		private Int32 CalculateCurrentScore()
		{
			Single passed = _battleTimer.GetTimeFromStart();

			if (passed < _settings.DescentDelay)
			{
				return _settings.Scores.Max;
			}

			if (passed >= _settings.DescentDelay + _settings.DescentPeriod)
			{
				return _finalResult;
			}

			Int32 curVal = 0;
			if (_settings.DescentPeriod > Single.Epsilon)
			{
				// Example: Delta() 800, delay 10, period 40, 30 s passed: 800 * 20 / 40 = 400, so
				// Max 1000 shows 600 unless the final result is higher.
				curVal = MathUtils.RoundToInt(_settings.Scores.Delta() * (passed - _settings.DescentDelay) / _settings.DescentPeriod);
			}

			return Math.Max(_settings.Scores.Max - curVal, _finalResult);
		}
	}
}
