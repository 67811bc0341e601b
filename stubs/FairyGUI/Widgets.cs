// Stand-in for FairyGUI's widgets: GButton, GLabel, GTextField, GRichTextField, GImage, GGraph, GLoader, GGroup,
// GMovieClip, GProgressBar, GComboBox, and the SwipeGesture and TypingEffect helpers. Nothing is drawn or measured.
using System;
using UnityEngine;

namespace FairyGUI
{
	// A button's title and icon go to its children named "title" and "icon" when it has them;
	// its controller named "button" shows "down" while selected, else "up".
	public class GButton : GComponent
	{
		public NAudioClip sound;
		private string _title, _icon;
		private bool _selected;

		public string title
		{
			get { return _title; }
			set { _title = value; SetChildText("title", value); }
		}

		public override string text { get { return title; } set { title = value; } }

		public override string icon
		{
			get { return _icon; }
			set { _icon = value; SetChildIcon("icon", value); }
		}

		public bool selected
		{
			get { return _selected; }
			set
			{
				_selected = value;
				Controller c = GetController("button");
				if (c != null)
					c.selectedPage = value ? "down" : "up";
			}
		}
	}

	public class GLabel : GComponent
	{
		private string _title, _icon;

		public string title
		{
			get { return _title; }
			set { _title = value; SetChildText("title", value); }
		}

		public override string text { get { return title; } set { title = value; } }

		public override string icon
		{
			get { return _icon; }
			set { _icon = value; SetChildIcon("icon", value); }
		}
	}

	public enum AutoSizeType { None, Both, Height }

	public class TextFormat
	{
		public int size = 24;
		public Color color = Color.black;
	}

	public class GTextField : GObject
	{
		private string _text = string.Empty;
		private TextFormat _textFormat = new TextFormat();

		public override string text { get { return _text; } set { _text = value ?? string.Empty; } }
		public AutoSizeType autoSize { get; set; } = AutoSizeType.Both;
		public TextFormat textFormat { get { return _textFormat; } set { _textFormat = value; } }
		public Color color { get { return _textFormat.color; } set { _textFormat.color = value; } }
	}

	public class GRichTextField : GTextField
	{
	}

	public class GImage : GObject
	{
	}

	public class GGraph : GObject
	{
		// Shows a native object (a GoWrapper) in the graph's place; null puts back a plain one.
		public void SetNativeObject(DisplayObject obj)
		{
			displayObject.gOwner = null;
			displayObject = obj ?? new DisplayObject();
			displayObject.gOwner = this;
		}
	}

	public class GLoader : GObject
	{
		private NTexture _texture;

		public string url { get; set; }
		public override string icon { get { return url; } set { url = value; } }

		public NTexture texture
		{
			get { return _texture; }
			set { _texture = value; url = null; }
		}
	}

	public class GGroup : GObject
	{
	}

	public class GMovieClip : GObject
	{
	}

	public class GProgressBar : GComponent
	{
		public double value { get; set; }

		public GTweener TweenValue(double value, float duration)
		{
			return GTween.To(this, new Vector2((float)this.value, 0), new Vector2((float)value, 0), duration,
				v => this.value = v.x == (float)value ? value : v.x);
		}
	}

	// Clicking the box renders its dropdown list and shows it on GRoot; clicking an item there selects it.
	public class GComboBox : GComponent
	{
		protected GList _list = new GList();
		private string[] _items = new string[0], _values = new string[0];
		private int _selectedIndex = -1;
		private string _text;

		public GComboBox()
		{
			onClick.Add(ShowDropdown);
			_list.onClickItem.Add(ClickItem);
		}

		public EventListener onChanged { get { return GetListener("onChanged"); } }

		public string[] items
		{
			get { return _items; }
			set
			{
				_items = value ?? new string[0];
				if (_selectedIndex >= _items.Length)
					_selectedIndex = _items.Length - 1;
				else if (_selectedIndex < 0 && _items.Length > 0)
					_selectedIndex = 0;
				text = _selectedIndex >= 0 ? _items[_selectedIndex] : string.Empty;
			}
		}

		public string[] values { get { return _values; } set { _values = value ?? new string[0]; } }

		public int selectedIndex
		{
			get { return _selectedIndex; }
			set
			{
				_selectedIndex = value >= 0 && value < _items.Length ? value : -1;
				text = _selectedIndex >= 0 ? _items[_selectedIndex] : string.Empty;
			}
		}

		public string value
		{
			get { return _selectedIndex >= 0 && _selectedIndex < _values.Length ? _values[_selectedIndex] : null; }
			set { selectedIndex = Array.IndexOf(_values, value); }
		}

		public override string text
		{
			get { return _text; }
			set { _text = value; SetChildText("title", value); }
		}

		protected virtual void RenderDropdownList()
		{
			foreach (GObject item in _list.GetChildren())
				item.Dispose();
			for (int i = 0; i < _items.Length; i++)
			{
				GButton item = new GButton();
				item.name = i < _values.Length ? _values[i] : string.Empty;
				item.title = _items[i];
				_list.AddChild(item);
			}
		}

		private void ShowDropdown()
		{
			RenderDropdownList();
			GRoot.inst.AddChild(_list);
		}

		private void ClickItem(EventContext context)
		{
			_list.RemoveFromParent();
			selectedIndex = _list.GetChildIndex((GObject)context.data);
			onChanged.Call();
		}
	}

	// A swipe on its host; delta is the last move.
	public class SwipeGesture : EventDispatcher
	{
		public Vector2 delta;

		public SwipeGesture(GObject host)
		{
			this.host = host;
		}

		internal GObject host;
		internal bool enabled = true;
		public EventListener onMove { get { return GetListener("onSwipeMove"); } }
		public EventListener onEnd { get { return GetListener("onSwipeEnd"); } }

		public void Enable(bool value)
		{
			enabled = value;
		}

		public void Dispose()
		{
			enabled = false;
			host = null;
		}
	}

	// A two-finger pinch on its host; delta is the last change of scale (the distance ratio less one).
	public class PinchGesture : EventDispatcher
	{
		public GObject host;
		public float delta;
		internal bool enabled = true;

		public PinchGesture(GObject host)
		{
			this.host = host;
		}

		public EventListener onBegin { get { return GetListener("onPinchBegin"); } }
		public EventListener onAction { get { return GetListener("onPinchAction"); } }
		public EventListener onEnd { get { return GetListener("onPinchEnd"); } }

		public void Enable(bool value)
		{
			enabled = value;
		}

		public void Dispose()
		{
			enabled = false;
			host = null;
		}
	}

	// Shows a text field's text a character at a time.
	public class TypingEffect
	{
		private readonly GTextField _textField;
		private string _text;
		private int _printed;

		public TypingEffect(GTextField textField)
		{
			_textField = textField;
			_text = textField.text;
			textField.text = string.Empty;
		}

		// Prints the next character; false when all is printed.
		public bool Print()
		{
			if (_text == null || _printed >= _text.Length)
				return false;
			_printed++;
			_textField.text = _text.Substring(0, _printed);
			return true;
		}

		public void Cancel()
		{
			if (_text != null)
				_textField.text = _text;
			_text = null;
		}
	}
}
