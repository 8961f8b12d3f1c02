/*
 * Fills a player header with name, level, clan name and emblem, and formatted power. UpdatePower
 * refreshes the power text alone, and the clan argument is dereferenced, so it must not be null.
 */
using Sh.Clans;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class CrusadeManagementPlayerInfo : MonoBehaviour
	{
		public void Init(string playerName, int level, IClanDataFull clan, int power)
		{
			_name.text = playerName;
			_level.text = level.ToString();
			_clan.Init(clan.Name, clan.Emblem);
			UpdatePower(power);
		}

		public void UpdatePower(int power)
		{
			_power.text = StringUtils.FormatInt(power);
		}

		[SerializeField] private Text _name;
		[SerializeField] private Text _level;
		[SerializeField] private Text _power;
		[SerializeField] private ClanNameWithEmblem _clan;
	}
}
