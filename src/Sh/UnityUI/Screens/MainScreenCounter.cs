/*
 * Badge whose background and optional text show only for positive counts; repeated values are
 * ignored.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens
{
    public class MainScreenCounter : MonoBehaviour
    {
        [SerializeField] private Image _background;
        [SerializeField] private Text _count;
        private int _newCount;

        public virtual void SetCount(int count)
        {
            // _newCount starts at 0, so a first SetCount(0) changes nothing and leaves the objects
            // as set up in the scene.
            if (_newCount == count)
                return;
            _newCount = count;

            _background.gameObject.SetActive(_newCount > 0);
            if (_count != null)
            {
                _count.gameObject.SetActive(_newCount > 0);
                _count.text = _newCount.ToString();
            }
        }
    }
}
