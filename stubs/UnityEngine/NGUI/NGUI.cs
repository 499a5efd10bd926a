// Stand-in for the NGUI plug-in (not NGUI's code): widgets that hold their values, tweens that
// advance in unscaled time and call onFinished, sliders with onChange, the event listener.
using System;
using System.Collections.Generic;
using UnityEngine;

// A serialized call of a script's method, as NGUI's inspector wires onFinished and onChange.
[Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
			if (d.target != null) Host.Invoke(d.target, d.methodName, null, false);
	}
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class UIButton : MonoBehaviour
{
	public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;
	/// <summary>
	/// The first camera to wake stays current for good in this stub; NGUI sets currentCamera to
	/// whichever camera is handling the current event.
	/// </summary>
	void Awake() { if (currentCamera == null) currentCamera = GetComponent<Camera>(); }
}

public static class RealTime
{
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		go.name = prefab.name;
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = prefab.transform.localPosition;
		go.transform.localRotation = prefab.transform.localRotation;
		go.transform.localScale = prefab.transform.localScale;
		go.layer = parent.layer;
		return go;
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	[NonSerialized] protected float m_Factor;
	[NonSerialized] float m_Direction = 1f;


	public void ResetToBeginning()
	{
		m_Factor = 0f;
		m_Direction = 1f;
		OnUpdate(0f);
	}

	protected virtual void Update()
	{
		m_Factor += m_Direction * (duration > 0f ? RealTime.deltaTime / duration : 1f);
		if (style == Style.Loop && m_Factor > 1f) m_Factor -= (float)Math.Floor(m_Factor);
		if (style == Style.PingPong && (m_Factor > 1f || m_Factor < 0f))
		{
			m_Direction = -m_Direction;
			m_Factor = Mathf.Clamp01(m_Factor);
		}
		OnUpdate(Mathf.Clamp01(m_Factor));
		if (style == Style.Once && m_Factor >= 1f)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	[NonSerialized] float m_Value = 1f;
	public float value { get { return m_Value; } set { m_Value = value; } }
	/// <summary>
	/// Only the stored value changes in this stub; NGUI's TweenAlpha also writes the alpha onto the
	/// widget or renderer.
	/// </summary>
	protected override void OnUpdate(float f) { m_Value = Mathf.Lerp(from, to, f); }
}

public class UIProgressBar : UIWidget
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float m_Value = 1f;
	public float value
	{
		get { return m_Value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == m_Value) return;
			m_Value = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIEventListener : MonoBehaviour
{
	public delegate void BoolDelegate(GameObject go, bool state);
	[NonSerialized] public BoolDelegate onPress;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}

	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
}
