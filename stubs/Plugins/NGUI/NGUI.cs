// Stand-in for NGUI (the UI plug-in): widgets and labels keep their values, panels are listed, a grid lays its
// children out in a row, centring moves the list so a child sits at x = 0, and UICamera delivers touches as
// NGUI's camera does (OnPress, OnDrag, OnClick to the touched object's components; a drag moves a scroll view).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIRect : MonoBehaviour {
	public float alpha = 1;
}

public class UIWidget : UIRect {
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public Vector3 worldCenter { get { return transform.position; } }
	public UIPanel panel { get { return GetComponentInParent<UIPanel>(); } }
	public Vector2 localSize { get { return new Vector2(width, height); } }
	public void MarkAsChanged() { }
}

public class UILabel : UIWidget {
	public string text = "";
	public int fontSize = 16;
}

public class UISprite : UIWidget {
	public string spriteName = "";
	public float fillAmount = 1;
}

public class UITexture : UIWidget {
	public Texture mainTexture;
	public float fillAmount = 1;
}

public class UIPanel : UIRect {
	static readonly List<UIPanel> _list = new List<UIPanel>();
	public static List<UIPanel> list { get { return _list; } }
	public int depth;
	public int sortingOrder;
	void OnEnable() { if( !_list.Contains(this) ) _list.Add(this); }
	void OnDisable() { _list.Remove(this); }
}

/// <summary> Lays its active children out left to right, cellWidth apart, in name order when sorted. </summary>
public class UIGrid : MonoBehaviour {
	public float cellWidth = 200;
	public float cellHeight = 200;
	public bool sorting;
	public bool hideInactive = true;
	public List<Transform> GetChildList() {
		var children = transform.Cast<Transform>().Where(t => !hideInactive || t.gameObject.activeSelf).ToList();
		if( sorting ) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return children;
	}
	public void Reposition() {
		int i = 0;
		foreach( var t in GetChildList() ) t.localPosition = new Vector3(i++ * cellWidth, 0, 0);
	}
}

/// <summary> Centres a child of its object on the panel's centre (world x = 0) by moving its object there with a
/// spring over a few frames, as NGUI's SpringPanel does. </summary>
public class UICenterOnChild : MonoBehaviour {
	public float springStrength = 8f;
	public GameObject centeredObject { get; private set; }
	public System.Action onFinished;
	Transform _target;

	public void CenterOn( Transform target ) {
		if( target == null ) return;
		_target = target;
		centeredObject = target.gameObject;
	}
	void Update() {
		if( _target == null ) return;
		var offset = _target.position.x;
		if( Mathf.Abs(offset) < 0.1f ) {
			transform.position -= new Vector3(offset, 0, 0);
			_target = null;
			onFinished?.Invoke();
			return;
		}
		transform.position -= new Vector3(offset * Mathf.Min(1f, springStrength * Time.deltaTime), 0, 0);
	}
	/// <summary> Centres the child nearest to the centre (after a drag). </summary>
	public void Recenter() {
		var nearest = transform.Cast<Transform>().Where(t => t.gameObject.activeInHierarchy).OrderBy(t => Mathf.Abs(t.position.x)).FirstOrDefault();
		CenterOn(nearest);
	}
}

/// <summary> A tap on a child of a centred list centres it. </summary>
public class UICenterOnClick : MonoBehaviour {
	void OnClick() {
		var center = GetComponentInParent<UICenterOnChild>();
		if( center == null ) return;
		for( var t = transform; t != null; t = t.parent ) {
			if( t.parent == center.transform ) { center.CenterOn(t); return; }
		}
	}
}

/// <summary> Drags on this object scroll the list above it horizontally, then the list centres the nearest child. </summary>
public class UIDragScrollView : MonoBehaviour {
	void OnDrag( Vector2 delta ) {
		var center = GetComponentInParent<UICenterOnChild>();
		if( center != null ) center.transform.position += new Vector3(delta.x * UICamera.WorldUnitsPerPixel, 0, 0);
	}
	void OnPress( bool pressed ) {
		if( pressed ) return;
		GetComponentInParent<UICenterOnChild>()?.Recenter();
	}
}

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate( GameObject go );
	public delegate void BoolDelegate( GameObject go, bool state );
	public delegate void VectorDelegate( GameObject go, Vector2 delta );
	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;
	public object parameter;
	void OnClick() { onClick?.Invoke(gameObject); }
	void OnPress( bool isPressed ) { onPress?.Invoke(gameObject, isPressed); }
	void OnDrag( Vector2 delta ) { onDrag?.Invoke(gameObject, delta); }
	public static UIEventListener Get( GameObject go ) {
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}

public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
}

/// <summary> NGUI's input: messages to the components of the object that was touched. </summary>
public class UICamera : MonoBehaviour {
	/// <summary> World units per screen pixel for drags (the UI root's scale). </summary>
	public static float WorldUnitsPerPixel = 1f;
	public static GameObject hoveredObject;
	public static GameObject selectedObject;
	public static Vector2 lastTouchPosition;

	static bool Clickable( GameObject go ) {
		var c = go.GetComponent<Collider>();
		return go.activeInHierarchy && (c == null || c.enabled);
	}

	/// <summary> A touch goes down on the object: OnPress(true). False when it has no enabled collider. </summary>
	public static bool Press( GameObject target, Vector2 screenPoint ) {
		if( target == null || !Clickable(target) ) return false;
		lastTouchPosition = screenPoint;
		hoveredObject = selectedObject = target;
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary> The touch comes up: OnPress(false), then OnClick when it did not move away (a tap). </summary>
	public static void Release( GameObject target, bool click ) {
		if( target == null || !target.activeInHierarchy ) return;
		target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if( click && Clickable(target) ) target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary> The touch moves while down on the object: OnDrag(delta in pixels). </summary>
	public static void Drag( GameObject target, Vector2 delta ) {
		if( target == null || !target.activeInHierarchy ) return;
		target.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUITools {
	/// <summary> Instantiates the prefab under the parent, keeping the prefab's local position, rotation and scale. </summary>
	public static GameObject AddChild( GameObject parent, GameObject prefab ) {
		var go = (GameObject)Object.Instantiate(prefab);
		if( parent != null ) {
			var t = go.transform;
			var p = prefab.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = p.localPosition;
			t.localRotation = p.localRotation;
			t.localScale = p.localScale;
			go.layer = parent.layer;
		}
		return go;
	}
	public static GameObject AddChild( GameObject parent ) {
		var go = new GameObject();
		if( parent != null ) go.transform.SetParent(parent.transform, false);
		return go;
	}
	/// <summary> Raises the depth of every widget under the object above the others under its panel. </summary>
	public static void BringForward( GameObject go ) {
		var panel = go.GetComponentInParent<UIPanel>();
		var others = panel != null ? panel.GetComponentsInChildren<UIWidget>(true) : new UIWidget[0];
		int top = others.Length == 0 ? 0 : others.Max(w => w.depth);
		foreach( var w in go.GetComponentsInChildren<UIWidget>(true) ) w.depth += top + 1;
	}
	public static void SetActive( GameObject go, bool state ) { if( go != null ) go.SetActive(state); }
	public static void Destroy( Object obj ) { if( obj != null ) Object.Destroy(obj); }
}
