/*
 * Lazily created singleton that relays tutorial battle signals: WaitBattleScenario raises
 * OnBattleDialogBegin and ContinueBattleScenario raises OnContinueBattleScenario, each only when
 * subscribed. Destroy clears both events and drops the instance, so the next Instance access
 * creates a fresh one. Static helpers start an offline battle from an initial state and play a
 * timed burn effect on a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Sh;
using Sh.Battle;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.GuiSystem;
using Sh.Utils;
using UnityEngine;

public class TutorialScenarioManager
{
	public event System.Action OnBattleDialogBegin;

	public event System.Action OnContinueBattleScenario;

	private TutorialScenarioManager() { }

	private static TutorialScenarioManager _instance;
	public static TutorialScenarioManager Instance
	{
		get { return _instance ?? (_instance = new TutorialScenarioManager()); }
	}

	public static bool HasInstance
	{
		get { return _instance != null; }
	}

	public static void Destroy()
	{
		if (null != _instance)
		{
			_instance.OnContinueBattleScenario = null;
			_instance.OnBattleDialogBegin = null;
		}
		_instance = null;
	}

	public static void BeginBattleScenario(BattleInitialState battleState)
	{
		// Does nothing while a battle is running; otherwise starts an offline battle with an empty
		// resource collection.
		if (!Main.Instance.BattleState.IsInBattle())
		{
			Main.Instance.SceneController.GoToBattle(BattleData.CreateWithInitialStateOffline(battleState), ResourcesCollection.CreateEmpty());
		}
	}

	public void ContinueBattleScenario()
	{
		if (OnContinueBattleScenario != null)
			OnContinueBattleScenario();
	}

	public void WaitBattleScenario()
	{
		if (OnBattleDialogBegin != null)
			OnBattleDialogBegin();
	}

	public static void PlayBurnEffect(System.Action onDestroyUnits, System.Action onBurnComplete)
	{
		// The coroutine runs on Game.Instance, so it stops if that behaviour is disabled or
		// destroyed.
		Game.Instance.StartCoroutine(PlayBurnEffectAsync(onDestroyUnits, onBurnComplete));
	}

	private static IEnumerator PlayBurnEffectAsync(System.Action onDestroyUnits, System.Action onBurnComplete)
	{
		// Подгружаем префаб с эффектами
		var effectPrefab = UnityEngine.Resources.Load<GameObject>("Prefabs/Effects/TutorialEffect");
		var effectObject = Object.Instantiate(effectPrefab);

		// Timeline from the start: sound at 0 s, units removed at 1 s, completion callback at 2 s,
		// effect destroyed at 12 s.
		Main.Instance.Audio.PlaySound("UI_Bombom", 1f);
		// Время до взрыва
		yield return new WaitForSeconds(1f);

		// удаляем юнитов каждой стороны
		if (onDestroyUnits != null)
			onDestroyUnits();

		// через секунду вызываем колбек
		yield return new WaitForSeconds(1f);

		if (onBurnComplete != null)
			onBurnComplete();

		// удаляем эффект
		yield return new WaitForSeconds(10f);

		Object.Destroy(effectObject);
	}
}
