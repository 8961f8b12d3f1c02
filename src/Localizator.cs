/*
 * On Awake, replaces this Text's content with the localized string whose key is its trimmed
 * current text.
 */
using Sh;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class Localizator : MonoBehaviour
{
	protected void Awake()
	{
		var label = GetComponent<Text>();
		string key = label.text.Trim();
		label.text = Localization.Get(key);
	}
}
