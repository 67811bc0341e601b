// Stand-in for FairyGUI's GObject: position, size, scale, pivot and rotation in its parent, the display flags,
// events, tweens and the point transforms between objects (GRoot's space is the global one).
using System;
using UnityEngine;

namespace FairyGUI
{
	public class GObject : EventDispatcher
	{
		public string name = string.Empty;
		public object data;

		private float _x, _y, _width, _height, _scaleX = 1, _scaleY = 1, _pivotX, _pivotY, _rotation;
		private int _sortingOrder;
		private bool _grayed;
		internal bool onStage;
		internal string resourceURL;

		public GObject()
		{
			displayObject = CreateDisplayObject();
			displayObject.gOwner = this;
		}

		internal virtual DisplayObject CreateDisplayObject()
		{
			return new DisplayObject();
		}

		public DisplayObject displayObject { get; protected set; }
		public GComponent parent { get; internal set; }
		public GRoot root { get { return GRoot.inst; } }
		public bool isDisposed { get; private set; }
		public float alpha { get; set; } = 1;
		public bool visible { get; set; } = true;
		public bool touchable { get; set; } = true;
		/// <summary>
		/// Only stored here, so no drag ever starts; in FairyGUI a draggable object starts a drag
		/// on touch and raises onDragStart, onDragMove and onDragEnd.
		/// </summary>
		public bool draggable { get; set; }
		public bool pivotAsAnchor { get; set; }

		// A disabled object is grayed and takes no touch.
		public bool enabled
		{
			get { return !_grayed && touchable; }
			set { _grayed = !value; touchable = value; }
		}

		public virtual string text { get { return null; } set { } }
		public virtual string icon { get { return null; } set { } }

		public GComponent asCom { get { return this as GComponent; } }
		public GButton asButton { get { return this as GButton; } }
		public GLoader asLoader { get { return this as GLoader; } }
		public GTextField asTextField { get { return this as GTextField; } }

		public float x { get { return _x; } set { SetXY(value, _y); } }
		public float y { get { return _y; } set { SetXY(_x, value); } }
		public Vector2 xy { get { return new Vector2(_x, _y); } set { SetXY(value.x, value.y); } }
		public Vector3 position { get { return new Vector3(_x, _y, 0); } set { SetXY(value.x, value.y); } }

		internal void SetXY(float xv, float yv)
		{
			if (_x == xv && _y == yv)
				return;
			_x = xv;
			_y = yv;
			HandlePositionChanged();
		}

		protected virtual void HandlePositionChanged()
		{
		}

		public float width { get { return _width; } set { SetSize(value, _height); } }
		public float height { get { return _height; } set { SetSize(_width, value); } }
		public Vector2 size { get { return new Vector2(_width, _height); } set { SetSize(value.x, value.y); } }
		/// <summary>
		/// The stub multiplies by the signed scale, so a flipped object (scaleX -1, width 100)
		/// gives -100; FairyGUI uses the scale's absolute value and gives 100.
		/// </summary>
		public float actualWidth { get { return _width * _scaleX; } }
		public float actualHeight { get { return _height * _scaleY; } }

		public void SetSize(float wv, float hv)
		{
			if (_width == wv && _height == hv)
				return;
			_width = wv;
			_height = hv;
			HandleSizeChanged();
		}

		protected virtual void HandleSizeChanged()
		{
		}

		public float scaleX { get { return _scaleX; } set { SetScale(value, _scaleY); } }
		public float scaleY { get { return _scaleY; } set { SetScale(_scaleX, value); } }
		public Vector2 scale { get { return new Vector2(_scaleX, _scaleY); } set { SetScale(value.x, value.y); } }

		public void SetScale(float wv, float hv)
		{
			if (_scaleX == wv && _scaleY == hv)
				return;
			_scaleX = wv;
			_scaleY = hv;
			HandleScaleChanged();
		}

		protected virtual void HandleScaleChanged()
		{
		}

		public float pivotX { get { return _pivotX; } set { _pivotX = value; } }
		public float pivotY { get { return _pivotY; } set { _pivotY = value; } }

		public void SetPivot(float xv, float yv)
		{
			SetPivot(xv, yv, false);
		}

		public void SetPivot(float xv, float yv, bool asAnchor)
		{
			_pivotX = xv;
			_pivotY = yv;
			pivotAsAnchor = asAnchor;
		}

		// Degrees, clockwise on the screen.
		public float rotation { get { return _rotation; } set { _rotation = value; } }

		// Children with a sortingOrder stay above the others, in that order.
		public int sortingOrder
		{
			get { return _sortingOrder; }
			// A negative order is stored as it is and the parent is re-sorted on every set, even
			// to the same value; FairyGUI clamps a negative order to zero and tells the parent
			// only when the order changes.
			set
			{
				_sortingOrder = value;
				if (parent != null)
					parent.SortChildren();
			}
		}

		public void Center()
		{
			GComponent r = parent ?? GRoot.inst;
			float ox = pivotAsAnchor ? _pivotX * _width : 0, oy = pivotAsAnchor ? _pivotY * _height : 0;
			SetXY((int)((r.width - _width) / 2) + ox, (int)((r.height - _height) / 2) + oy);
		}

		public void InvalidateBatchingState()
		{
		}

		internal void RemoveFromParent()
		{
			if (parent != null)
				parent.RemoveChild(this);
		}

		public virtual void Dispose()
		{
			if (isDisposed)
				return;
			RemoveFromParent();
			isDisposed = true;
			displayObject.isDisposed = true;
			GTween.Kill(this);
		}

		public EventListener onClick { get { return GetListener("onClick", true); } }
		public EventListener onTouchBegin { get { return GetListener("onTouchBegin", true); } }
		public EventListener onTouchMove { get { return GetListener("onTouchMove", true); } }
		public EventListener onTouchEnd { get { return GetListener("onTouchEnd", true); } }
		public EventListener onDragStart { get { return GetListener("onDragStart"); } }
		public EventListener onDragMove { get { return GetListener("onDragMove"); } }
		public EventListener onDragEnd { get { return GetListener("onDragEnd"); } }
		public EventListener onAddedToStage { get { return GetListener("onAddedToStage"); } }
		public EventListener onRemovedFromStage { get { return GetListener("onRemovedFromStage"); } }

		internal override EventDispatcher bubbleParent { get { return parent; } }

		// Raises the stage events of this object and of all below it.
		internal virtual void SetStage(bool value)
		{
			if (onStage == value)
				return;
			onStage = value;
			FindListener(value ? "onAddedToStage" : "onRemovedFromStage")?.Call();
		}

		// A point of this object's space in its parent's space.
		internal Vector2 ToParent(Vector2 p)
		{
			float px = _pivotX * _width, py = _pivotY * _height;
			float dx = (p.x - px) * _scaleX, dy = (p.y - py) * _scaleY;
			if (_rotation != 0)
			{
				double a = _rotation * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
				float rx = (float)(dx * c - dy * s);
				dy = (float)(dx * s + dy * c);
				dx = rx;
			}
			Vector2 r = new Vector2(_x + dx + (pivotAsAnchor ? 0 : px), _y + dy + (pivotAsAnchor ? 0 : py));
			return parent == null ? r : r - parent.scrollOffset;
		}

		internal Vector2 FromParent(Vector2 p)
		{
			if (parent != null)
				p += parent.scrollOffset;
			float px = _pivotX * _width, py = _pivotY * _height;
			float dx = p.x - _x - (pivotAsAnchor ? 0 : px), dy = p.y - _y - (pivotAsAnchor ? 0 : py);
			if (_rotation != 0)
			{
				double a = -_rotation * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
				float rx = (float)(dx * c - dy * s);
				dy = (float)(dx * s + dy * c);
				dx = rx;
			}
			return new Vector2(dx / _scaleX + px, dy / _scaleY + py);
		}

		public Vector2 LocalToGlobal(Vector2 pt)
		{
			for (GObject o = this; o != null; o = o.parent)
				pt = o.ToParent(pt);
			return pt;
		}

		public Vector2 GlobalToLocal(Vector2 pt)
		{
			if (parent != null)
				pt = parent.GlobalToLocal(pt);
			return FromParent(pt);
		}

		public Vector2 TransformPoint(Vector2 pt, GObject targetSpace)
		{
			pt = LocalToGlobal(pt);
			return targetSpace == null ? pt : targetSpace.GlobalToLocal(pt);
		}

		public Rect TransformRect(Rect rect, GObject targetSpace)
		{
			Vector2 a = TransformPoint(new Vector2(rect.xMin, rect.yMin), targetSpace);
			Vector2 b = TransformPoint(new Vector2(rect.xMax, rect.yMin), targetSpace);
			Vector2 c = TransformPoint(new Vector2(rect.xMin, rect.yMax), targetSpace);
			Vector2 d = TransformPoint(new Vector2(rect.xMax, rect.yMax), targetSpace);
			float x0 = Math.Min(Math.Min(a.x, b.x), Math.Min(c.x, d.x)), y0 = Math.Min(Math.Min(a.y, b.y), Math.Min(c.y, d.y));
			float x1 = Math.Max(Math.Max(a.x, b.x), Math.Max(c.x, d.x)), y1 = Math.Max(Math.Max(a.y, b.y), Math.Max(c.y, d.y));
			return new Rect(x0, y0, x1 - x0, y1 - y0);
		}

		public GTweener TweenMove(Vector2 endValue, float duration)
		{
			return GTween.To(this, xy, endValue, duration, v => xy = v);
		}

		public GTweener TweenMoveY(float endValue, float duration)
		{
			return GTween.To(this, new Vector2(0, y), new Vector2(0, endValue), duration, v => y = v.y);
		}

		public GTweener TweenScale(Vector2 endValue, float duration)
		{
			return GTween.To(this, scale, endValue, duration, v => scale = v);
		}

		public GTweener TweenResize(Vector2 endValue, float duration)
		{
			return GTween.To(this, size, endValue, duration, v => size = v);
		}

		public GTweener TweenFade(float endValue, float duration)
		{
			return GTween.To(this, new Vector2(alpha, 0), new Vector2(endValue, 0), duration, v => alpha = v.x);
		}
	}
}
