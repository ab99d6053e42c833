// Stand-in for LeanTween (the tween plug-in): scale and move tweens that really run over frames of game time,
// with easing, delay and a completion callback.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeOutBack, easeInBack, easeSpring, easeOutBounce, punch }

public class LTDescr {
	internal GameObject target;
	internal Func<Vector3> from;
	internal Action<Vector3> apply;
	internal Vector3 start, to;
	internal float time, passed, delay;
	internal bool started;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action onComplete;
	internal Action<float> onUpdate;

	public LTDescr setEase( LeanTweenType type ) { ease = type; return this; }
	public LTDescr setDelay( float seconds ) { delay = seconds; return this; }
	public LTDescr setOnComplete( Action action ) { onComplete = action; return this; }
	public LTDescr setOnUpdate( Action<float> action ) { onUpdate = action; return this; }
	/// <summary>
	/// The argument is ignored here, so every tween runs on scaled Time.deltaTime, unlike
	/// LeanTween, which runs on unscaled time when this is set to true.
	/// </summary>
	public LTDescr setIgnoreTimeScale( bool ignore ) { return this; }

	static float Ease( LeanTweenType type, float t ) {
		switch( type ) {
			case LeanTweenType.easeOutQuad: return -t * (t - 2);
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
			case LeanTweenType.easeOutBack: { const float s = 1.70158f; var u = t - 1; return u * u * ((s + 1) * u + s) + 1; }
			case LeanTweenType.easeInBack: { const float s = 1.70158f; return t * t * ((s + 1) * t - s); }
			case LeanTweenType.easeSpring:
				return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
			// easeOutBounce and punch land here and run linearly in this stub, unlike LeanTween,
			// which bounces and punches.
			default: return t;
		}
	}

	/// <summary> Advances the tween; true when it is finished. </summary>
	internal bool Tick( float dt ) {
		if( target == null ) return true;
		if( delay > 0 ) { delay -= dt; if( delay > 0 ) return false; dt = -delay; }
		if( !started ) { start = from(); started = true; }
		passed += dt;
		float t = time <= 0 ? 1 : Mathf.Clamp01(passed / time);
		float e = Ease(ease, t);
		apply(t >= 1 ? to : start + (to - start) * e);
		onUpdate?.Invoke(t);
		if( t < 1 ) return false;
		onComplete?.Invoke();
		return true;
	}
}

public class LeanTween : MonoBehaviour {
	static LeanTween _runner;
	static readonly List<LTDescr> _tweens = new List<LTDescr>();

	static LTDescr Add( LTDescr d ) {
		if( _runner == null ) {
			var go = new GameObject("~LeanTween");
			DontDestroyOnLoad(go);
			_runner = go.AddComponent<LeanTween>();
			_tweens.Clear();
		}
		_tweens.Add(d);
		return d;
	}

	void Update() {
		foreach( var d in _tweens.ToArray() ) {
			if( d.Tick(Time.deltaTime) ) _tweens.Remove(d);
		}
	}

	public static LTDescr scale( GameObject go, Vector3 to, float time ) {
		var t = go.transform;
		return Add(new LTDescr { target = go, to = to, time = time, from = () => t.localScale, apply = v => t.localScale = v });
	}
	public static LTDescr move( GameObject go, Vector3 to, float time ) {
		var t = go.transform;
		return Add(new LTDescr { target = go, to = to, time = time, from = () => t.position, apply = v => t.position = v });
	}
	public static LTDescr moveLocal( GameObject go, Vector3 to, float time ) {
		var t = go.transform;
		return Add(new LTDescr { target = go, to = to, time = time, from = () => t.localPosition, apply = v => t.localPosition = v });
	}
	public static void cancel( GameObject go ) { _tweens.RemoveAll(d => d.target == go); }
	public static bool isTweening( GameObject go ) { return _tweens.Exists(d => d.target == go); }
}
