// Stand-in for FairyGUI's display layer (DisplayObject, Container, Stage, NGraphics, NTexture, NAudioClip, GoWrapper):
// nothing is drawn; a display object follows its GObject and a container lists its component's children.
using UnityEngine;

namespace FairyGUI
{
	public class DisplayObject : EventDispatcher
	{
		internal GObject gOwner;
		private NGraphics _graphics;
		private Transform _transform;

		public bool isDisposed { get; internal set; }
		public NGraphics graphics { get { return _graphics ?? (_graphics = new NGraphics()); } }
		public NGraphics paintingGraphics { get; private set; }
		public float width { get { return gOwner == null ? 0 : gOwner.width; } }
		public float height { get { return gOwner == null ? 0 : gOwner.height; } }
		public EventListener onTouchBegin { get { return GetListener("onTouchBegin", true); } }

		// The object's place in Unity's hierarchy; not part of any scene.
		public Transform cachedTransform
		{
			get { return _transform ?? (_transform = new GameObject(GetType().Name, false).transform); }
		}

		// Drawing into a texture: it has the object's size and stays blank.
		public void EnterPaintingMode(int requestorId, Margin? margin)
		{
			RenderTexture texture = new RenderTexture();
			texture.width = (int)width;
			texture.height = (int)height;
			paintingGraphics = new NGraphics();
			paintingGraphics.texture = new NTexture(texture);
		}

		public void LeavePaintingMode(int requestorId)
		{
			paintingGraphics = null;
		}
	}

	public class Container : DisplayObject
	{
		public int numChildren { get { return ((GComponent)gOwner).numChildren; } }

		public DisplayObject GetChildAt(int index)
		{
			return ((GComponent)gOwner).GetChildAt(index).displayObject;
		}
	}

	// The top of the display list: touch events bubble here after GRoot.
	public class Stage : Container
	{
		private static Stage _inst;

		private readonly System.Collections.Generic.SortedDictionary<int, Vector2> _touches = new System.Collections.Generic.SortedDictionary<int, Vector2>();

		public static Stage inst { get { return _inst ?? (_inst = new Stage()); } }

		// A finger down (or moved) at this stage position; null lifts it. There is no pointer: tests touch here.
		public void SetTouch(int touchId, Vector2? position)
		{
			if (position.HasValue)
				_touches[touchId] = position.Value;
			else
				_touches.Remove(touchId);
		}

		public int[] GetAllTouch(int[] result)
		{
			int[] ids = new int[_touches.Count];
			_touches.Keys.CopyTo(ids, 0);
			return ids;
		}

		public Vector2 GetTouchPosition(int touchId)
		{
			Vector2 position;
			_touches.TryGetValue(touchId, out position);
			return position;
		}
	}

	public struct Margin
	{
	}

	public class NGraphics
	{
		// The sorting layer the game's objects draw in.
		public static string sortingLayer = "Default";

		private MeshRenderer _meshRenderer;

		public MeshRenderer meshRenderer
		{
			get
			{
				if (_meshRenderer == null)
				{
					_meshRenderer = new MeshRenderer();
					_meshRenderer.sortingLayerName = sortingLayer;
				}
				return _meshRenderer;
			}
		}

		public NTexture texture { get; set; }
	}

	public class NTexture
	{
		public NTexture(Texture texture)
		{
			nativeTexture = texture;
		}

		public NTexture(Texture texture, Rect region) : this(texture)
		{
		}

		public Texture nativeTexture { get; private set; }
	}

	public class NAudioClip
	{
		private readonly AudioClip _clip;

		public NAudioClip(AudioClip audioClip)
		{
			_clip = audioClip;
		}
	}

	// Holds a Unity GameObject (a spine animation) in the UI; a GGraph shows it through SetNativeObject.
	public class GoWrapper : DisplayObject
	{
		public bool supportStencil;

		public GoWrapper()
		{
		}

		public GoWrapper(GameObject go)
		{
			wrapTarget = go;
		}

		public GameObject wrapTarget { get; set; }
	}
}
