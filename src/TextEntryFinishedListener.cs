// Raises onFocusLost when the text input on its object loses focus.
using UnityEngine;

public class TextEntryFinishedListener : MonoBehaviour
{
	public System.Action onFocusLost;

	private tk2dUITextInput textInput;
	private bool hadFocus;

	void Awake()
	{
		textInput = GetComponent<tk2dUITextInput>();
		textInput.OnTextChange += OnTextChanged;
	}

	// Text changes only while the input has focus
	private void OnTextChanged(tk2dUITextInput input)
	{
		hadFocus = true;
	}

	void Update()
	{
		if (textInput.IsFocus)
		{
			hadFocus = true;
		}
		else if (hadFocus)
		{
			hadFocus = false;
			if (onFocusLost != null)
			{
				onFocusLost();
			}
		}
	}
}
