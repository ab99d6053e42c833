// Stand-in for Unity UI (UnityEngine.UI), its event system (UnityEngine.EventSystems), UnityEvent
// (UnityEngine.Events), scene management (UnityEngine.SceneManagement) and immediate-mode GUI buttons.
// Pointer events reach their handlers through EventSystem.Press/Release/Drag, which the host calls for its input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Internal;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>( T0 arg0 );
	public delegate void UnityAction<T0, T1>( T0 arg0, T1 arg1 );

	[Serializable]
	public class UnityEvent {
		readonly List<UnityAction> _listeners = new List<UnityAction>();
		public void AddListener( UnityAction call ) { _listeners.Add(call); }
		public void RemoveListener( UnityAction call ) { _listeners.Remove(call); }
		public void RemoveAllListeners() { _listeners.Clear(); }
		/// <summary>
		/// Only listeners added in code run here; Unity's Invoke also calls the persistent
		/// listeners set in the Inspector.
		/// </summary>
		public void Invoke() { foreach( var l in _listeners.ToArray() ) l(); }
	}
	[Serializable]
	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();
		public void AddListener( UnityAction<T0> call ) { _listeners.Add(call); }
		public void RemoveListener( UnityAction<T0> call ) { _listeners.Remove(call); }
		public void RemoveAllListeners() { _listeners.Clear(); }
		public void Invoke( T0 arg ) { foreach( var l in _listeners.ToArray() ) l(arg); }
	}
}

namespace UnityEngine.EventSystems {
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown( PointerEventData eventData ); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp( PointerEventData eventData ); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick( PointerEventData eventData ); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter( PointerEventData eventData ); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit( PointerEventData eventData ); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag( PointerEventData eventData ); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag( PointerEventData eventData ); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag( PointerEventData eventData ); }

	public class BaseEventData {
		public bool used { get; private set; }
		public void Use() { used = true; }
	}
	public class PointerEventData : BaseEventData {
		public enum InputButton { Left, Right, Middle }
		public Vector2 position { get; set; }
		public Vector2 pressPosition { get; set; }
		public Vector2 delta { get; set; }
		public InputButton button { get; set; }
		public int clickCount { get; set; } = 1;
		public int pointerId { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerEnter { get; set; }
		public PointerEventData( EventSystem eventSystem ) { }
	}

	public class UIBehaviour : MonoBehaviour {
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour {
		public static EventSystem current { get; set; }

		/// <summary> A touch goes down on the object, as the standalone input module delivers it: pointer down to the
		/// nearest object up the hierarchy that handles it. </summary>
		public static bool Press( GameObject target, Vector2 screenPoint ) {
			var data = new PointerEventData(current) { position = screenPoint, pressPosition = screenPoint };
			return Execute<IPointerDownHandler>(target, h => h.OnPointerDown(data));
		}

		/// <summary> The touch comes up: pointer up, then pointer click when it did not move away. </summary>
		public static bool Release( GameObject target, Vector2 screenPoint, bool click ) {
			var data = new PointerEventData(current) { position = screenPoint, pressPosition = screenPoint };
			bool handled = Execute<IPointerUpHandler>(target, h => h.OnPointerUp(data));
			if( click ) handled |= Execute<IPointerClickHandler>(target, h => h.OnPointerClick(data));
			return handled;
		}

		/// <summary> The touch moves by delta while down on the object: begin drag (first move), drag. </summary>
		public static bool Drag( GameObject target, Vector2 from, Vector2 delta, bool first ) {
			var data = new PointerEventData(current) { position = from + delta, pressPosition = from, delta = delta };
			bool handled = first && Execute<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
			return Execute<IDragHandler>(target, h => h.OnDrag(data)) | handled;
		}

		public static bool EndDrag( GameObject target, Vector2 position ) {
			var data = new PointerEventData(current) { position = position };
			return Execute<IEndDragHandler>(target, h => h.OnEndDrag(data));
		}

		static bool Execute<T>( GameObject target, Action<T> call ) where T : class {
			for( var t = target.transform; t != null; t = t.parent ) {
				var handlers = t.gameObject.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToArray();
				if( handlers.Length == 0 ) continue;
				foreach( var h in handlers ) {
					if( h is UnityEngine.UI.Selectable s && !s.IsInteractable() ) continue;
					try { call(h); } catch( Exception e ) { Engine.ReportException(e); }
				}
				return true;
			}
			return false;
		}
	}
}

namespace UnityEngine.UI {
	public class Graphic : UIBehaviour {
		public Color color = Color.white;
		public bool raycastTarget = true;
		public Material material;
		public RectTransform rectTransform { get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); } }
		/// <summary>
		/// The alpha is written straight into color and duration is ignored here; Unity fades the
		/// CanvasRenderer's alpha over the duration and leaves color unchanged.
		/// </summary>
		public void CrossFadeAlpha( float alpha, float duration, bool ignoreTimeScale ) { color = new Color(color.r, color.g, color.b, alpha); }
	}
	public class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic {
		public string text = "";
		public int fontSize = 14;
		public Font font;
		public TextAnchor alignment;
		public FontStyle fontStyle;
	}
	public class Image : MaskableGraphic {
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite;
		public Sprite overrideSprite;
		public Type type;
		public float fillAmount = 1;
		public bool preserveAspect;
		/// <summary>
		/// Does nothing in this stub; Unity resizes the RectTransform to the sprite's native size.
		/// </summary>
		public void SetNativeSize() { }
	}
	public class RawImage : MaskableGraphic { public Texture texture; }

	public class Selectable : UIBehaviour {
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
		public bool IsInteractable() { return interactable; }
	}
	public class Button : Selectable, IPointerClickHandler {
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		/// <summary>
		/// eventData.button is not checked here, so any button clicks; Unity's Button reacts to the
		/// left button only.
		/// </summary>
		public void OnPointerClick( PointerEventData eventData ) { if( IsActive() && IsInteractable() ) onClick.Invoke(); }
	}
	public class Toggle : Selectable, IPointerClickHandler {
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] bool m_IsOn;
		public bool isOn { get { return m_IsOn; } set { if( m_IsOn == value ) return; m_IsOn = value; onValueChanged.Invoke(value); } }
		public void OnPointerClick( PointerEventData eventData ) { if( IsActive() && IsInteractable() ) isOn = !isOn; }
	}
	public class Slider : Selectable {
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue, maxValue = 1;
		[SerializeField] float m_Value;
		/// <summary>
		/// Every set invokes onValueChanged here, even when the value is unchanged; Unity's Slider
		/// invokes it only when the clamped value differs from the current one.
		/// </summary>
		public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, minValue, maxValue); onValueChanged.Invoke(m_Value); } }
	}
	public class CanvasScaler : UIBehaviour { }
	public class GraphicRaycaster : UIBehaviour { }
	public class LayoutElement : UIBehaviour { }
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }

	public struct Scene {
		public string name { get; internal set; }
		public int buildIndex { get { return Engine.SceneIndex(name); } }
		public bool isLoaded { get { return Engine.LoadedScene == name; } }
		public bool IsValid() { return name != null; }
	}

	public static class SceneManager {
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		internal static void RaiseLoaded( string name, bool additive ) {
			sceneLoaded?.Invoke(new Scene { name = name }, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
		}
		public static Scene GetActiveScene() { return new Scene { name = Engine.LoadedScene }; }
		/// <summary>
		/// Always 0 in this stub, whatever scenes exist; Unity gives the number of scenes in the
		/// build settings.
		/// </summary>
		public static int sceneCountInBuildSettings { get { return 0; } }
		public static void LoadScene( string sceneName ) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene( string sceneName, LoadSceneMode mode ) { Engine.QueueLoad(sceneName, mode == LoadSceneMode.Additive); }
		public static void LoadScene( int sceneBuildIndex ) { LoadScene(Engine.SceneName(sceneBuildIndex)); }
		public static AsyncOperation LoadSceneAsync( string sceneName ) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync( string sceneName, LoadSceneMode mode ) { return Engine.QueueLoad(sceneName, mode == LoadSceneMode.Additive); }
		public static AsyncOperation LoadSceneAsync( int sceneBuildIndex ) { return LoadSceneAsync(Engine.SceneName(sceneBuildIndex)); }
	}
}

namespace UnityEngine {
	public class GUILayoutOption { }

	/// <summary> Immediate-mode buttons: a button is "pressed" in the OnGUI pass after the host taps its label. </summary>
	public static class GUILayout {
		public static bool Button( string text, params GUILayoutOption[] options ) { return GUI.Button(default, text); }
		public static void Label( string text, params GUILayoutOption[] options ) { GUI.Label(default, text); }
		public static GUILayoutOption Width( float width ) { return new GUILayoutOption(); }
		public static GUILayoutOption Height( float height ) { return new GUILayoutOption(); }
	}

	public static class GUI {
		static readonly HashSet<string> _labels = new HashSet<string>();
		static readonly HashSet<string> _pending = new HashSet<string>();
		public static Color color = Color.white;
		public static bool enabled = true;

		public static bool Button( Rect position, string text ) {
			_labels.Add(text);
			return _pending.Remove(text);
		}
		public static void Label( Rect position, string text ) { _labels.Add(text); }

		/// <summary> The labels drawn in the last GUI pass (for the host's "screen"). </summary>
		public static IEnumerable<string> Labels { get { return _labels.ToArray(); } }
		/// <summary> Presses the button with this label in the next GUI pass; false when no such button was drawn. </summary>
		public static bool Press( string text ) {
			if( !_labels.Contains(text) ) return false;
			_pending.Add(text);
			return true;
		}
		internal static void BeginPass() { _labels.Clear(); }
		internal static void EndPass() { _pending.Clear(); }
	}
}
