// Stand-in for the 2D Toolkit (tk2d) UI kit: buttons, text inputs, scrollbars, toggles, drop-downs, scroll areas, UI audio.
// The host drives them as a finger would: SimulateClick, Type, Value, IsOn, Choose.
using System.Collections.Generic;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";
	public event System.Action OnClick;
	public event System.Action<tk2dUIItem> OnClickUIItem;

	// A tap: nothing happens on a disabled item, a hidden object or a disabled collider.
	public bool SimulateClick()
	{
		Collider hitArea = GetComponent<Collider>();
		if (!enabled || !gameObject.activeInHierarchy || (hitArea != null && !hitArea.enabled))
			return false;
		Engine.Guard(() =>
		{
			if (OnClick != null)
				OnClick();
			if (OnClickUIItem != null)
				OnClickUIItem(this);
			Send(sendMessageTarget, SendMessageOnClickMethodName, this);
		});
		return true;
	}

	internal static void Send(GameObject target, string methodName, object argument)
	{
		if (target != null && !string.IsNullOrEmpty(methodName))
			target.SendMessage(methodName, argument, SendMessageOptions.RequireReceiver);
	}
}

public class tk2dUITextInput : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnTextChangeMethodName = "";
	public tk2dTextMesh inputLabel;
	public event System.Action<tk2dUITextInput> OnTextChange;
	[SerializeField] private string text = "";
	private bool isFocus;

	public string Text
	{
		get { return text; }
		set
		{
			text = value;
			if (inputLabel != null)
			{
				inputLabel.text = value;
				inputLabel.Commit();
			}
		}
	}

	public bool IsFocus { get { return isFocus; } }

	public void SetFocus(bool focus)
	{
		isFocus = focus;
	}

	// A tap on the field, the text replaced key by key, then the keyboard closed.
	public bool Type(string typed)
	{
		if (!enabled || !gameObject.activeInHierarchy)
			return false;
		SetFocus(true);
		if (text != "")
			Change("");
		for (int i = 0; i < typed.Length; i++)
			Change(text + typed[i]);
		SetFocus(false);
		return true;
	}

	void Change(string newText)
	{
		Text = newText;
		if (OnTextChange != null)
			OnTextChange(this);
		tk2dUIItem.Send(sendMessageTarget, SendMessageOnTextChangeMethodName, this);
	}
}

// The kit's custom text input; it types as the plain one does.
public class tk2dUITextInputCustom : tk2dUITextInput
{
}

public class tk2dUIScrollbar : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnScrollMethodName = "";
	public float scrollBarLength;
	public float thumbLength;
	public tk2dUIItem ThumbBtn;
	public Transform thumbTransform;
	public event System.Action<tk2dUIScrollbar> OnScroll;
	[SerializeField] private float percent;

	public float Value
	{
		get { return percent; }
		set
		{
			value = System.Math.Clamp(value, 0f, 1f);
			if (value == percent)
				return;
			percent = value;
			if (OnScroll != null)
				OnScroll(this);
			tk2dUIItem.Send(sendMessageTarget, SendMessageOnScrollMethodName, this);
		}
	}
}

public class tk2dUIToggleButton : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnToggleMethodName = "";
	public event System.Action<tk2dUIToggleButton> OnToggle;
	[SerializeField] private bool isOn;

	public bool IsOn
	{
		get { return isOn; }
		set
		{
			if (value == isOn)
				return;
			isOn = value;
			if (OnToggle != null)
				OnToggle(this);
			tk2dUIItem.Send(sendMessageTarget, SendMessageOnToggleMethodName, this);
		}
	}
}

public class tk2dUIDropDownMenu : MonoBehaviour
{
	public tk2dTextMesh selectedTextMesh;
	public List<string> startingItemList = new List<string>();
	// A tap on the menu and then on the item showing that text.
	public bool Choose(string item)
	{
		int chosen = startingItemList.IndexOf(item);
		if (chosen < 0 || !enabled || !gameObject.activeInHierarchy)
			return false;
		selectedTextMesh.text = item;
		selectedTextMesh.Commit();
		return true;
	}
}

public class tk2dUIDropDownMenuCustom : tk2dUIDropDownMenu
{
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public GameObject contentContainer;
	public float ContentLength;

	// How far the content reaches down from the container's top.
	public float MeasureContentLength()
	{
		float length = 0;
		if (contentContainer != null)
			foreach (Transform part in contentContainer.transform)
				length = System.Math.Max(length, contentContainer.transform.position.y - part.position.y);
		return length;
	}
}

public class tk2dUIAudioManager : MonoBehaviour
{
	private static tk2dUIAudioManager instance;

	public static tk2dUIAudioManager Instance
	{
		get
		{
			if (instance == null)
				instance = (tk2dUIAudioManager)FindObjectOfType(typeof(tk2dUIAudioManager));
			if (instance == null)
				instance = new GameObject("tk2dUIAudioManager").AddComponent<tk2dUIAudioManager>();
			return instance;
		}
	}

	void Awake()
	{
		if (audio == null)
			gameObject.AddComponent<AudioSource>();
	}

	public void PlayHelpAudio(AudioClip clip)
	{
		audio.clip = clip;
		audio.Play();
	}

	public void StopHelpAudio()
	{
		audio.Stop();
	}
}
