/*
 * A text popup over a unit waits as plain text and theme until the popup queue asks for content;
 * it then borrows a text object from the shared pool, puts it under the container and gives it
 * back on release.
 */
using Sh.UnityUI.LocationObjectsElements;
using UnityEngine;

namespace Sh.Battle.View
{
    /// <summary>
    /// A text popup over a unit (damage, heal, dodge), its look picked by the theme.
    /// </summary>
    public class TextOnUnitRecord : IUnitBattlePopupRecord
    {
        private readonly string _text;
        private readonly string _themeId;
        private readonly BattleUiEffectsPool _pool;
        private TextOnUnitContent _content;

        public TextOnUnitRecord(string text, string themeId, BattleUiEffectsPool pool)
        {
            _text = text;
            _themeId = themeId;
            _pool = pool;
        }

        public void CreateContent(RectTransform container)
        {
            _content = _pool.GetTextOnUnit();
            _content.transform.SetParent(container, false);
            _content.Init(_text, _themeId);
        }

        public void ReleaseContent()
        {
            // The null check lets release run twice, or before any content was made, without
            // handing the same object to the pool again.
            if (_content != null)
            {
                _pool.ReleaseTextOnUnit(_content.gameObject);
                _content = null;
            }
        }
    }
}
