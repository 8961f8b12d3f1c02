using Scripts.UnityUI.Dialogs.Clans;
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	/// <summary>
	/// A clan's name beside its emblem; a null or absent (default) emblem shows the empty one (a
	/// player without clan).
	/// </summary>
	public class ClanNameWithEmblem : MonoBehaviour
	{
		[SerializeField] private Text _name;
		[SerializeField] private ClanEmblemView _emblem;

		public void Init(string clanName, ClanInfo.Types.ClanEmblem emblem)
		{
			_name.text = clanName;
			if (emblem == null || emblem == ClanInfo.Types.ClanEmblem.DefaultInstance)
			{
				_emblem.InitEmpty();
			}
			else
			{
				_emblem.Init(emblem);
			}
		}
	}
}
