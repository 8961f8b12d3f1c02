/*
 * Loads one named picture into both a left and a right IconLoader and shows them. Init with the
 * same name as last time returns at once, so nothing is reloaded.
 */
using Sh.ResourceLoading.Icons;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.News
{
	public class NewsMessageBackPicture : MonoBehaviour
	{
		[SerializeField] private IconLoader _leftIconLoader;
		[SerializeField] private IconLoader _rightIconLoader;
		
		private string _loadedImage;

		
		
		public void Init(string image)
		{
			if (_loadedImage == image)
			{
				return;
			}

			_leftIconLoader.SetIconName(image);
			_leftIconLoader.LoadIcon();
			_leftIconLoader.gameObject.SetActive(true);
			
			_rightIconLoader.SetIconName(image);
			_rightIconLoader.LoadIcon();
			_rightIconLoader.gameObject.SetActive(true);
			
			_loadedImage = image;
		}
	}
}
