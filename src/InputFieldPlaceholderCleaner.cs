/*
 * Clears the input field's placeholder text when the field is selected; the placeholder must carry
 * a Text component.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(InputField))]
public class InputFieldPlaceholderCleaner : MonoBehaviour, ISelectHandler
{
	public void OnSelect(BaseEventData data)
	{
		var input = GetComponent<InputField>();
		var inputLabel = input.placeholder.GetComponent<Text>();
		inputLabel.text = string.Empty;
	}
}
