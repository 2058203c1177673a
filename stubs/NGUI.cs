// Stand-in for NGUI, the UI kit of the scene: plain widgets that hold what src/ writes to them, so
// a start can show them. UIToggle calls the handler the scene gives it; UIEventListener passes on
// the OnClick the engine sends to its object.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UIButton : MonoBehaviour
{
	public Color hover;
	public Color defaultColor;
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public class UISlider : UIProgressBar
{
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public Color color;
}

public class UIToggle : MonoBehaviour
{
	bool current = true;
	public System.Action onChange;

	/// <summary>Setting a new value notifies the scene's handler, as a tap on the toggle does.</summary>
	public bool value
	{
		get { return current; }
		set
		{
			if (current != value)
			{
				current = value;
				Notify();
			}
		}
	}

	void Start()
	{
		Notify();
	}

	void Notify()
	{
		if (onChange != null)
		{
			onChange();
		}
	}
}

public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;
	public static Camera currentCamera;
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}
}
