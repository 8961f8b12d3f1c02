/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace Sh.Clans.ClanWars.MapInfo
{
    public class ClanWarSquadsCashe
	{
		public ClanWarSquadsCashe()
		{
        }
	}
}
