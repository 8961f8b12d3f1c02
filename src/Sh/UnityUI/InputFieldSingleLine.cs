/*
 * Strips tabs and line breaks from an InputField as the user types, listening to onValueChanged
 * from Awake until OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	[RequireComponent(typeof(InputField))]
	public sealed class InputFieldSingleLine : MonoBehaviour
	{
		private static readonly Char[] Separators = {'\t', '\r', '\n'};

		private InputField _inputField;

		private void Awake()
		{
			_inputField = GetComponent<InputField>();
			if (_inputField != null)
			{
				_inputField.onValueChanged.AddListener(OnTextChanged);
			}
		}

		private void OnDestroy()
		{
			if (_inputField != null)
			{
				_inputField.onValueChanged.RemoveListener(OnTextChanged);
			}
		}

		private void OnTextChanged(String text)
		{
			if (_inputField == null)
			{
				return;
			}

			Boolean isChanged = false;

			for (Int32 i = 0; i < Separators.Length; ++i)
			{
				const Int32 defaultIndex = -1;
				Int32 index;
				while ((index = text.IndexOf(Separators[i])) != defaultIndex)
				{
					// Remove(index) cuts the string at the separator, dropping it and everything
					// after; e.g. "ab\ncd" becomes "ab".
					text = text.Remove(index);
					isChanged = true;
				}
			}

			if (isChanged)
			{
				// Only a changed string is written back; a rerun on the cleaned text finds nothing
				// and stops.
				_inputField.text = text;
			}
		}
	}
}
