// Stand-in for the NGUI user-interface kit: labels, slider, sprite, panel, tweens, event
// delegates, the typewriter effect and sound. Nothing is drawn and no sound is played; each
// widget keeps its values, and the tweens and the typewriter run over time.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	float mValue = 1;

	public float value {
		get { return mValue; }
		set { mValue = System.Math.Clamp(value, 0f, 1f); }
	}
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UIPanel : MonoBehaviour
{
	public int sortingOrder;
}

public class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1;
	public float tweenFactor;
	public Direction direction = Direction.Forward;

	public void PlayForward() { Play(Direction.Forward); }
	public void PlayReverse() { Play(Direction.Reverse); }

	void Play(Direction dir)
	{
		direction = dir;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		tweenFactor = direction == Direction.Reverse ? 1 : 0;
	}

	void Update()
	{
		tweenFactor += (int)direction * (duration > 0 ? Time.deltaTime / duration : 1);
		if (style == Style.Loop) {
			if (tweenFactor > 1) tweenFactor -= 1;
			if (tweenFactor < 0) tweenFactor += 1;
		} else if (style == Style.PingPong && (tweenFactor > 1 || tweenFactor < 0)) {
			tweenFactor = tweenFactor > 1 ? 2 - tweenFactor : -tweenFactor;
			direction = direction == Direction.Forward ? Direction.Reverse : Direction.Forward;
		} else if (tweenFactor >= 1 || tweenFactor <= 0) {
			tweenFactor = System.Math.Clamp(tweenFactor, 0f, 1f);
			enabled = false;
		}
	}
}

public class TweenAlpha : UITweener
{
	public float to = 1;
}

public class TweenColor : UITweener
{
	public Color to = new Color(1, 1, 1);
}

public class TweenPosition : UITweener { }

public class TweenScale : UITweener { }

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray()) del.mCallback();
	}
}

/// <summary>
/// Types its label's text a few characters at a time, then fires onFinished once.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	string mFullText;
	float mOffset;
	bool mActive = true;

	public void ResetToBeginning()
	{
		mFullText = null;
		mOffset = 0;
		mActive = true;
	}

	void Update()
	{
		if (!mActive) return;
		UILabel label = GetComponent<UILabel>();
		if (mFullText == null) mFullText = label.text;
		mOffset += charsPerSecond * Time.deltaTime;
		label.text = mFullText.Substring(0, System.Math.Min((int)mOffset, mFullText.Length));
		if (mOffset >= mFullText.Length) {
			mActive = false;
			EventDelegate.Execute(onFinished);
		}
	}
}

public static class NGUITools
{
	// No audio device here: the clip is only named in the log.
	public static void PlaySound(AudioClip clip) { PlaySound(clip, false); }

	public static void PlaySound(AudioClip clip, bool loop)
	{
		if (clip) Debug.Log("sound " + clip.name);
	}
}
