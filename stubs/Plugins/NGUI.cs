// Stand-in for the NGUI plugin (UI widgets, buttons, sliders, inputs, panels, grids, scroll views,
// tweens, event delegates, NGUITools, Localization): nothing is drawn; each keeps the values the
// game sets and raises the events the game listens to (a click, a slider or popup change, a
// finished tween or centring).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();
	public MonoBehaviour target;
	public string methodName;
	[NonSerialized] Callback callback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { callback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public void Execute()
	{
		if (callback != null) { callback(); return; }
		if (target == null || string.IsNullOrEmpty(methodName)) return;
		MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) { Debug.LogError("Could not find method '" + methodName + "' on " + target.GetType()); return; }
		// Each parameter gets its type's default here (0, false or null); NGUI's EventDelegate
		// fills parameters from the values set on the delegate.
		object[] args = m.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
		m.Invoke(target, args);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToList()) d.Execute();
	}

	/// <summary>
	/// This stub always appends a new delegate; NGUI's Add returns the existing entry instead when
	/// the same callback is already in the list.
	/// </summary>
	public static void Add(List<EventDelegate> list, Callback call) { list.Add(new EventDelegate(call)); }
}

public static class NGUITools
{
	/// <summary>Activating an object whose children are all inactive activates them too.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		go.SetActive(state);
		if (state && go.transform.childCount > 0 && go.transform.Cast<Transform>().All(c => !c.gameObject.activeSelf))
			foreach (Transform child in go.transform) SetActive(child.gameObject, true);
	}

	public static T AddMissingComponent<T>(GameObject go) where T : Component
	{
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public static class Localization
{
	static string current;

	/// <summary>The languages named in the header row of Resources/Localization ("KEY,English,...").</summary>
	public static string[] knownLanguages
	{
		get
		{
			TextAsset table = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
			if (table == null) return null;
			string[] header = table.text.Split('\n')[0].Trim().Split(',');
			return header.Skip(1).ToArray();
		}
	}

	public static string language
	{
		get { return current ?? PlayerPrefs.GetString("Language", knownLanguages != null ? knownLanguages[0] : ""); }
		set { current = value; PlayerPrefs.SetString("Language", value); }
	}
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 100;
	public float alpha { get { return color.a; } set { color = new Color(color.r, color.g, color.b, value); } }
	public void SetDirty() { }
	public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UILabel : UIWidget
{
	public string text = "";
	public NGUIText.Alignment alignment;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
	public Material material = new Material();
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }
	public State state;
}

public class UIButton : UIButtonColor
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public bool isEnabled
	{
		get { return enabled && (collider == null || collider.enabled); }
		set { if (collider != null) collider.enabled = value; else enabled = value; }
	}

	void OnClick()
	{
		if (!isEnabled) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;
	public float pitch = 1f;

	void OnClick()
	{
		if (!enabled || audioClip == null) return;
		AudioSource source = NGUITools.AddMissingComponent<AudioSource>(gameObject);
		source.pitch = pitch;
		source.PlayOneShot(audioClip, volume);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;
	public static UIEventListener Get(GameObject go) { return NGUITools.AddMissingComponent<UIEventListener>(go); }
	void OnClick() { if (onClick != null) onClick(gameObject); }
}

public class UIProgressBar : UIWidget
{
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float current01;

	/// <summary>Clamped to 0..1; a change runs onChange while the bar is active and enabled.</summary>
	public float value
	{
		get { return current01; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == current01) return;
			current01 = v;
			if (isActiveAndEnabled) Notify();
		}
	}

	/// <summary>NGUI runs onChange once when the bar starts.</summary>
	protected void Start() { Notify(); }

	void Notify()
	{
		if (current != null) return;
		current = this;
		EventDelegate.Execute(onChange);
		current = null;
	}
	public float sliderValue { get { return value; } set { this.value = value; } }
	public void ForceUpdate() { }
}

public class UISlider : UIProgressBar { }

public class UIInput : MonoBehaviour
{
	public string value = "";
	public string text { get { return value; } set { this.value = value; } }
}

public class UIPopupList : UIWidget
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string selection;

	public string value
	{
		get { return selection; }
		set
		{
			if (selection == value) return;
			selection = value;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

public class UIPanel : MonoBehaviour
{
	public int depth;
	public float alpha = 1f;
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;
	public Vector4 clipRange { get { return baseClipRegion; } set { baseClipRegion = value; } }
	public void Refresh() { }
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f, cellHeight = 200f;
	public int maxPerLine;
	public bool repositionNow;

	/// <summary>Lays the active children out in rows of maxPerLine (one row when 0).</summary>
	public void Reposition()
	{
		repositionNow = false;
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(x * cellWidth, -y * cellHeight, child.localPosition.z);
			i++;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
}

/// <summary>Centres on a child; the panel's spring finishes, and onFinished runs, on the next frame.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public SpringPanel.OnFinished onFinished;
	public GameObject centeredObject { get; private set; }
	bool springing;

	public void CenterOn(Transform target)
	{
		if (target == null) return;
		centeredObject = target.gameObject;
		springing = true;
	}

	void Update()
	{
		if (!springing) return;
		springing = false;
		if (onFinished != null) onFinished();
	}
}

public class UICenterOnClick : MonoBehaviour
{
	void OnClick()
	{
		for (Transform t = transform.parent; t != null; t = t.parent)
		{
			UICenterOnChild center = t.GetComponent<UICenterOnChild>();
			if (center != null) { center.CenterOn(transform); return; }
		}
	}
}

public class UICamera : MonoBehaviour { }

/// <summary>A tween runs its factor from 0 to 1 over its duration while enabled (back to 0 when
/// played in reverse), applies it, then runs onFinished and disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public int tweenGroup;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public float tweenFactor { get; private set; }
	float direction = 1f;

	public void AddOnFinished(EventDelegate del) { onFinished.Add(del); }
	public void ResetToBeginning() { tweenFactor = direction > 0 ? 0f : 1f; Apply(tweenFactor); }
	public void PlayForward() { Play(true); }
	public void Play() { Play(true); }
	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}

	void Update()
	{
		// This stub advances by scaled Time.deltaTime, linearly, with no delay, curve or looping
		// style. NGUI tweens ignore the time scale by default and shape the factor with their
		// animation curve and style.
		tweenFactor = Mathf.Clamp01(tweenFactor + direction * Time.deltaTime / Mathf.Max(duration, 1e-4f));
		Apply(tweenFactor);
		if ((direction > 0 && tweenFactor >= 1f) || (direction < 0 && tweenFactor <= 0f))
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected abstract void Apply(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Apply(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Apply(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Apply(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void Apply(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = Mathf.Lerp(from, to, f);
	}
}

/// <summary>Plays the tweens of its group on the target (its own object when none is set).</summary>
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup;

	public void Play(bool forward)
	{
		GameObject target = tweenTarget != null ? tweenTarget : gameObject;
		foreach (UITweener tween in target.GetComponentsInChildren<UITweener>(true))
			if (tween.tweenGroup == tweenGroup) tween.Play(forward);
	}
}
