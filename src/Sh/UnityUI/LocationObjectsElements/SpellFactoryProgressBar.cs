/*
 * Factory progress bar anchored over a room with an icon, a label and a fill: CreateForRoom builds
 * it through the GUI factory, the Init overloads set the icon from an id or a sprite, and SetTime
 * fills the bar.
 */
using System;
using Sh.ResourceLoading.Icons;
using Sh.Rooms;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.ProgressBars;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.LocationObjectsElements
{
	public class SpellFactoryProgressBar : MonoBehaviour
	{
		[SerializeField]
		private ValueProgressBar _progressBar;
		[SerializeField]
		private Image _icon;
		[SerializeField]
		private Text _label;
		[SerializeField]
		private GameObject _throbber;

		public static SpellFactoryProgressBar CreateForRoom(RoomBase room)
		{
			AnchoredUiObjectWithComponent<SpellFactoryProgressBar> holder = Main.Instance.GuiFactory.CreateAnchoredUiObject<SpellFactoryProgressBar>();
			holder.GetAnchoredUiObject().Init(room.transform, new Vector3(room.GetWidthInMeters() / 2f, 0.3f, -0.2f));
			// Set after Init, whose SetParent already ordered siblings as DEFAULT; the new rank
			// applies at the next SetParent.
			holder.GetAnchoredUiObject().SetSortOrder(AnchoredUiObject.SortOrder.FACTORY_PROGRESS_BAR);
			return holder.GetComponent();
		}

		public void Init(String icon, String text)
		{
			// The throbber shows until the loader's callback swaps it for the icon.
			_icon.gameObject.SetActive(false);
			_throbber.gameObject.SetActive(true);
			RawIconLoader.GetOrCreate(_icon.gameObject).Load(_icon, () =>
			{
				_icon.gameObject.SetActive(true);
				_throbber.gameObject.SetActive(false);
			}, icon);
			_label.text = text;
		}

		public void Init(Sprite icon, String text)
		{
			_icon.sprite = icon;
			_icon.gameObject.SetActive(true);
			_throbber.gameObject.SetActive(false);
			_label.text = text;
		}

		public void SetTime(Int32 fullTime, Int32 completedTime)
		{
			_progressBar.SetProgress(fullTime, completedTime);
		}

		public void Destroy()
		{
			Destroy(gameObject);
		}
	}
}
