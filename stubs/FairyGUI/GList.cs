// Stand-in for FairyGUI's GList, ScrollPane and GObjectPool. A list lays its items out in one column; a virtual
// list makes all its items as well, so its item and child indexes are the same.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
	public delegate void ListItemRenderer(int index, GObject item);
	public delegate string ListItemProvider(int index);

	public class GList : GComponent
	{
		public string defaultItem;
		public ListItemRenderer itemRenderer;
		public ListItemProvider itemProvider;
		public bool scrollItemToViewOnClick = true;
		private readonly GObjectPool _pool = new GObjectPool(null);

		public EventListener onClickItem { get { return GetListener("onClickItem"); } }

		/// <summary>
		/// Does nothing here, while in FairyGUI this call makes the list create only the items in
		/// view and reuse them as it scrolls.
		/// </summary>
		public void SetVirtual()
		{
		}

		public int ChildIndexToItemIndex(int index)
		{
			return index;
		}

		// Makes or removes items to the count (each of the url the itemProvider gives, else the default item),
		// then renders each.
		public int numItems
		{
			get { return _children.Count; }
			set
			{
				for (int i = 0; i < value; i++)
				{
					string url = itemProvider == null ? defaultItem : itemProvider(i) ?? defaultItem;
					if (i >= _children.Count)
						AddChild(GetFromPool(url));
					else if (itemProvider != null && _children[i].resourceURL != UIPackage.NormalizeURL(url))
					{
						RemoveChildToPool(_children[i]);
						AddChildAt(GetFromPool(url), i);
					}
				}
				while (_children.Count > value)
					RemoveChildToPool(_children[_children.Count - 1]);
				if (itemRenderer != null)
				{
					for (int i = 0; i < value; i++)
						itemRenderer(i, _children[i]);
				}
			}
		}

		private GObject GetFromPool(string url)
		{
			return _pool.GetObject(url);
		}

		private void RemoveChildToPool(GObject child)
		{
			RemoveChild(child);
			_pool.ReturnObject(child);
		}

		public override GObject AddChildAt(GObject child, int index)
		{
			base.AddChildAt(child, index);
			child.onClick.Remove(ClickItem);
			child.onClick.Add(ClickItem);
			Layout();
			return child;
		}

		internal override GObject RemoveChildAt(int index, bool dispose = false)
		{
			GObject child = base.RemoveChildAt(index, dispose);
			child.onClick.Remove(ClickItem);
			Layout();
			return child;
		}

		private void Layout()
		{
			float y = 0;
			foreach (GObject child in _children)
			{
				child.SetXY(0, y);
				y += child.height;
			}
		}

		/// <summary>
		/// Only raises onClickItem with the clicked item; FairyGUI's GList also changes the
		/// selection for button items and, with scrollItemToViewOnClick, scrolls the item into
		/// view, neither of which happens here.
		/// </summary>
		private void ClickItem(EventContext context)
		{
			onClickItem.Call(context.sender);
		}
	}

	// Scrolls its component's content; the position stays within the content.
	public class ScrollPane : EventDispatcher
	{
		private readonly GComponent _owner;
		private float _posY;

		internal ScrollPane(GComponent owner)
		{
			_owner = owner;
		}

		public bool touchEffect { get; set; } = true;
		public EventListener onScroll { get { return GetListener("onScroll"); } }
		public float posY { get { return _posY; } set { SetPosY(value); } }

		internal float contentHeight
		{
			get
			{
				float bottom = 0;
				foreach (GObject child in _owner._children)
					bottom = Math.Max(bottom, child.y + child.height);
				return bottom;
			}
		}

		public void SetPosY(float value)
		{
			value = Mathf.Clamp(value, 0, Math.Max(0, contentHeight - _owner.height));
			if (value == _posY)
				return;
			_posY = value;
			onScroll.Call();
		}
	}

	public class GObjectPool
	{
		private readonly Dictionary<string, Queue<GObject>> _objects = new Dictionary<string, Queue<GObject>>();

		public GObjectPool(Transform manager)
		{
		}

		public GObject GetObject(string url)
		{
			url = UIPackage.NormalizeURL(url);
			Queue<GObject> queue;
			if (url != null && _objects.TryGetValue(url, out queue) && queue.Count > 0)
				return queue.Dequeue();
			return UIPackage.CreateObjectFromURL(url);
		}

		public void ReturnObject(GObject obj)
		{
			string url = obj.resourceURL ?? string.Empty;
			Queue<GObject> queue;
			if (!_objects.TryGetValue(url, out queue))
				_objects[url] = queue = new Queue<GObject>();
			queue.Enqueue(obj);
		}

		public void Clear()
		{
			foreach (Queue<GObject> queue in _objects.Values)
			{
				foreach (GObject obj in queue)
					obj.Dispose();
			}
			_objects.Clear();
		}
	}
}
