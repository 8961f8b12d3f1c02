/*
 * Builds defence objects from records. It loads the prefab for the record's graphics name, grade
 * and placement, trying lower grades when one is missing. The instance gets a
 * LocationDefenceObject component, which is then initialised with the record. The virtual
 * CreateForRecord lets subclasses add placement and click handling around the shared creation
 * step.
 */
using UnityEngine;
using Log = Sh.Utils.Log;

namespace Sh.Defence
{
	public class LocationDefenceObjectFactory
	{
		private readonly LocationDefenceObject.PlacementType _placementType;

		public LocationDefenceObjectFactory(LocationDefenceObject.PlacementType placementType)
		{
			_placementType = placementType;
		}

		public virtual ILocationDefenceObject CreateForRecord(IDefenceSubtypeRecord record)
		{
			return CreateForRecordInternal(record);
		}

		protected LocationDefenceObject CreateForRecordInternal(IDefenceSubtypeRecord record)
		{
			int grade = record.Grade;
			GameObject prefab = null;
			string path;
			// Steps down one grade at a time until a prefab loads. For example, grade 3 tries 3,
			// then 2, then 1. If none loads, or the grade starts at zero or below, prefab stays
			// null.
			while (grade > 0)
			{
				path = LocationDefenceObjectsNaming.GetPrefabName(record.Data.GraphicsName, grade, _placementType);
				prefab = Resources.Load<GameObject>(path);
				if (prefab != null)
				{
					break;
				}
				Log.Logger.Warning(string.Format("no prefab for defence {0} grade {1}. looking for lower grade...", record.Id, grade));
				grade--;
			}
			GameObject instance;
			if (prefab != null)
			{
				instance = Object.Instantiate(prefab);
			}
			else
			{
				Log.Logger.Error(string.Format("no prefab for defence {0}", record.Id));
				// An empty object stands in so callers still receive a working
				// LocationDefenceObject.
				instance = new GameObject("defence_stub");
			}
			// Resets the local transform so the caller can position the instance from a known
			// state.
			instance.transform.localScale = Vector3.one;
			instance.transform.localEulerAngles = Vector3.zero;
			instance.transform.localPosition = Vector3.zero;
			
			LocationDefenceObject result = instance.AddComponent<LocationDefenceObject>();
			result.Init(record, _placementType);
			return result;
		}
	}
}
