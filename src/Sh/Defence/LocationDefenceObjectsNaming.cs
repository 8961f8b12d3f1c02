/*
 * Builds the Resources paths that defence prefabs are loaded from, and holds the names the defence
 * code shares, such as the animator attack trigger. Both path builders map a placement to a folder
 * the same way, except that the UI folder exists only for structure prefabs. An unknown placement
 * falls back to the location folder and logs an error. ColorTypeToString turns the three element
 * colours into lowercase words.
 */
using System.Text;
using Sh.Settings;
using UnityEngine;
using Log = Sh.Utils.Log;

namespace Sh.Defence
{
	public static class LocationDefenceObjectsNaming
	{
		public const string DispositionPrefabName = "CustomElements";

		public const string PrefabsFolderRelativeToResources = "Prefabs/Defence";

		/// <summary>
		/// Must match the trigger parameter name in the structures' animators, because any animator
		/// without a parameter of this name never gets the attack trigger.
		/// </summary>
		public const string AttackTriggerName = "OnAttack";

		public const string LocationFolderName = "Location";
		public const string UiFolderName = "UI";
		public const string BattleFolderName = "Battle";
		
		/// <summary>
		/// Unlike the other paths, this one is already complete relative to Resources and is not
		/// combined with a placement folder.
		/// </summary>
		public const string UnderUpgradePrefabName = "Prefabs/Defence/UnderUpgradeGraphics";

		/// <summary>
		/// Example: graphicsName "tower", grade 2 in battle gives
		/// Prefabs/Defence/Battle/tower/tower_2_battle; a location placement gives
		/// Prefabs/Defence/Location/tower/tower_2.
		/// </summary>
		public static string GetPrefabName(string graphicsName, int currentGrade, LocationDefenceObject.PlacementType placementType)
		{
			string folderName;
			// A new PlacementType value needs a case here; otherwise it loads from the location
			// folder and logs an error.
			switch (placementType)
			{
				case LocationDefenceObject.PlacementType.Battle:
					folderName = BattleFolderName;
					break;
				// Own and visited locations share one folder, so both load the same prefab for a
				// given grade.
				case LocationDefenceObject.PlacementType.MyLocation:
				case LocationDefenceObject.PlacementType.VisitLocation:
					folderName = LocationFolderName;
					break;
				case LocationDefenceObject.PlacementType.UI:
					folderName = UiFolderName;
					break;
				default:
					Log.Logger.Error("GetPrefabName unknown placementType " + placementType);
					folderName = LocationFolderName;
					break;
			}
			// The graphics name is used twice, once as the folder and once as the file stem, and
			// no extension is added because Resources.Load takes paths without one.
			return new StringBuilder()
				.Append(PrefabsFolderRelativeToResources).Append("/")
				.Append(folderName).Append("/")
				.Append(graphicsName).Append("/")
				.Append(graphicsName).Append("_")
				.Append(currentGrade)
				.Append(placementType == LocationDefenceObject.PlacementType.Battle ? "_battle" : string.Empty)
				.ToString();
		}

		/// <summary>
		/// UI placement has no disposition prefab and falls back to the location folder, with an
		/// error.
		/// </summary>
		public static string GetDispositionPrefabPath(LocationDefenceObject.PlacementType placement)
		{
			string folderName;
			switch (placement)
			{
				case LocationDefenceObject.PlacementType.Battle:
					folderName = BattleFolderName;
					break;
				case LocationDefenceObject.PlacementType.MyLocation:
				case LocationDefenceObject.PlacementType.VisitLocation:
					folderName = LocationFolderName;
					break;
				default:
					Log.Logger.Error("GetDispositionPrefabPath wrong placement type " + placement);
					folderName = LocationFolderName;
					break;
			}
			
			return new StringBuilder()
				.Append(PrefabsFolderRelativeToResources).Append("/")
				.Append(folderName).Append("/")
				.Append(DispositionPrefabName)
				.ToString();
		}

		public static string ColorTypeToString(DefenceSubtype.Types.GraphicsColor color)
		{
			switch (color)
			{
				case DefenceSubtype.Types.GraphicsColor.BLUE:
					return "blue";
				case DefenceSubtype.Types.GraphicsColor.GREEN:
					return "green";
				case DefenceSubtype.Types.GraphicsColor.RED:
					return "red";
				default:
					Log.Logger.Error("ColorTypeToString unknown type " + color);
					// An unknown colour gives an empty string, so callers building names from it
					// get a name with that part missing.
					return string.Empty;
			}
		}
	}
}
