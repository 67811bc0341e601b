// Stand-in for FairyGUI's UIPackage, UIObjectFactory and UIConfig: a package is a view file, Resources/UI/<name>.xml;
// CreateObject builds a component's tree from it, making the class registered for its
// ui://<package id><item id> URL, whose ConstructFromXML then binds its fields.
using System;
using System.Collections.Generic;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
	public class UIPackage
	{
		private static readonly Dictionary<string, UIPackage> _byId = new Dictionary<string, UIPackage>();
		private static readonly Dictionary<string, UIPackage> _byName = new Dictionary<string, UIPackage>();
		private static readonly Dictionary<string, string> _strings = new Dictionary<string, string>();
		private readonly Dictionary<string, XML> _itemsById = new Dictionary<string, XML>();
		private readonly Dictionary<string, XML> _itemsByName = new Dictionary<string, XML>();

		private UIPackage(XML xml)
		{
			id = xml.GetAttribute("id");
			name = xml.GetAttribute("name");
			foreach (XML item in xml.Elements())
			{
				_itemsById[item.GetAttribute("id")] = item;
				_itemsByName[item.GetAttribute("name")] = item;
			}
		}

		public string id { get; private set; }
		public string name { get; private set; }

		/// <summary>
		/// Reads a package from an XML text asset at Resources/UI/&lt;name&gt;, not from the binary
		/// description file that FairyGUI's editor publishes, so FairyGUI's published packages
		/// cannot be loaded by this stub.
		/// </summary>
		public static UIPackage AddPackage(string name)
		{
			UIPackage pkg = GetByName(name);
			if (pkg != null)
				return pkg;
			TextAsset asset = Resources.Load<TextAsset>("UI/" + name);
			if (asset == null)
				throw new ArgumentException("FairyGUI: package not found: UI/" + name);
			pkg = new UIPackage(new XML(asset.text));
			_byId[pkg.id] = pkg;
			_byName[pkg.name] = pkg;
			return pkg;
		}

		/// <summary>
		/// An id or name that matches no loaded package is ignored here without a word, whereas
		/// FairyGUI throws for it.
		/// </summary>
		public static void RemovePackage(string packageIdOrName)
		{
			UIPackage pkg = GetById(packageIdOrName) ?? GetByName(packageIdOrName);
			if (pkg == null)
				return;
			_byId.Remove(pkg.id);
			_byName.Remove(pkg.name);
		}

		private static UIPackage GetById(string id)
		{
			UIPackage pkg;
			_byId.TryGetValue(id ?? string.Empty, out pkg);
			return pkg;
		}

		public static UIPackage GetByName(string name)
		{
			UIPackage pkg;
			_byName.TryGetValue(name ?? string.Empty, out pkg);
			return pkg;
		}

		// The translations: <string name="<component item id>-<child name>">text</string>, for the children's text.
		public static void SetStringsSource(XML source)
		{
			_strings.Clear();
			foreach (XML e in source.Elements())
				_strings[e.GetAttribute("name")] = e.text;
		}

		public static GObject CreateObject(string pkgName, string resName)
		{
			UIPackage pkg = GetByName(pkgName);
			XML item;
			if (pkg == null || !pkg._itemsByName.TryGetValue(resName, out item))
			{
				Debug.LogError("FairyGUI: resource not found - " + resName + " in " + pkgName);
				return null;
			}
			return pkg.Create(item);
		}

		public static GObject CreateObjectFromURL(string url)
		{
			url = NormalizeURL(url);
			foreach (UIPackage pkg in _byId.Values)
			{
				XML item;
				if (url != null && url.StartsWith("ui://" + pkg.id) && pkg._itemsById.TryGetValue(url.Substring(5 + pkg.id.Length), out item))
					return pkg.Create(item);
			}
			Debug.LogError("FairyGUI: resource not found - " + url);
			return null;
		}

		// ui://<package name>/<item name> becomes ui://<package id><item id>; other URLs stay as they are.
		public static string NormalizeURL(string url)
		{
			if (url == null || !url.StartsWith("ui://"))
				return url;
			int slash = url.IndexOf('/', 5);
			if (slash < 0)
				return url;
			UIPackage pkg = GetByName(url.Substring(5, slash - 5));
			XML item;
			if (pkg == null || !pkg._itemsByName.TryGetValue(url.Substring(slash + 1), out item))
				return url;
			return "ui://" + pkg.id + item.GetAttribute("id");
		}

		private GObject Create(XML item)
		{
			string url = "ui://" + id + item.GetAttribute("id");
			Type type;
			GObject obj;
			if (UIObjectFactory.extensions.TryGetValue(url, out type))
				obj = (GObject)Activator.CreateInstance(type);
			else
				obj = UIObjectFactory.NewObject(item.name == "component" ? item.GetAttribute("extension") ?? "component" : item.name);
			obj.resourceURL = url;
			obj.name = item.GetAttribute("name");
			Vector2 size = Pair(item.GetAttribute("size"), new Vector2(100, 100));
			obj.SetSize(size.x, size.y);
			GComponent com = obj as GComponent;
			if (com != null)
			{
				com.xml = item;
				com.package = this;
				com.ConstructFromResource();
			}
			return obj;
		}

		// Makes the controllers, children and transitions of a component's view.
		internal static void Construct(GComponent com)
		{
			string itemId = com.xml.GetAttribute("id");
			foreach (XML e in com.xml.Elements())
			{
				if (e.name == "controller")
				{
					Controller controller = new Controller();
					controller.name = e.GetAttribute("name");
					string pages = e.GetAttribute("pages");
					if (!string.IsNullOrEmpty(pages))
						controller.pageNames.AddRange(pages.Split(','));
					if (controller.pageNames.Count > 0)
						controller.selectedIndex = 0;
					com._controllers.Add(controller);
				}
				else if (e.name == "transition")
				{
					Transition transition = new Transition();
					transition.name = e.GetAttribute("name");
					transition.owner = com;
					transition.showsOwner = e.GetAttribute("visible") == "true";
					com._transitions.Add(transition);
				}
				else
					com.AddChild(com.package.CreateChild(e, itemId));
			}
		}

		private GObject CreateChild(XML e, string parentId)
		{
			string src = e.GetAttribute("src");
			GObject child;
			if (src != null)
			{
				string pkgRef = e.GetAttribute("pkg");
				UIPackage pkg = pkgRef == null ? this : GetById(pkgRef) ?? GetByName(pkgRef);
				XML item;
				if (pkg == null || !pkg._itemsById.TryGetValue(src, out item))
					throw new ArgumentException("FairyGUI: " + name + " needs item " + src + " of package " + (pkgRef ?? name) + ", which is not loaded");
				child = pkg.Create(item);
			}
			else
			{
				child = UIObjectFactory.NewObject(e.name);
				child.SetSize(100, 100);
			}
			child.name = e.GetAttribute("name") ?? string.Empty;
			string size = e.GetAttribute("size");
			if (size != null)
				child.size = Pair(size, child.size);
			child.xy = Pair(e.GetAttribute("xy"), Vector2.zero);
			child.visible = e.GetAttribute("visible") != "false";
			child.touchable = e.GetAttribute("touchable") != "false";
			string text = e.GetAttribute("text"), translated;
			if (_strings.TryGetValue(parentId + "-" + child.name, out translated))
				text = translated;
			if (text != null)
				child.text = text;
			string url = e.GetAttribute("url");
			if (url != null)
				child.icon = url;
			string page = e.GetAttribute("page"), controllerName = e.GetAttribute("controller");
			if (page != null)	// a button that selects a page of its parent's controller when clicked
				child.onClick.Add(() => child.parent.GetController(controllerName).selectedPage = page);
			GList list = child as GList;
			if (list != null)
			{
				list.defaultItem = NormalizeURL(e.GetAttribute("item"));
				foreach (XML itemElement in e.Elements())
				{
					string itemSrc = itemElement.GetAttribute("src");
					list.AddChild(itemSrc.StartsWith("ui://") ? CreateObjectFromURL(itemSrc) : CreateChild(itemElement, parentId));
				}
			}
			return child;
		}

		private static Vector2 Pair(string value, Vector2 otherwise)
		{
			if (string.IsNullOrEmpty(value))
				return otherwise;
			string[] parts = value.Split(',');
			return new Vector2(float.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture),
				float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	/// <summary>
	/// FairyGUI's ObjectType also has Slider, ScrollBar, Tree and Loader3D, which this stub lacks;
	/// NewObject turns Component, and any other kind it has no case for, into a plain GComponent.
	/// </summary>
	public enum ObjectType { Image, MovieClip, Graph, Loader, Group, Text, RichText, Component, List, Label, Button, ComboBox, ProgressBar }

	public class UIObjectFactory
	{
		internal static readonly Dictionary<string, Type> extensions = new Dictionary<string, Type>();

		public static void SetPackageItemExtension(string url, Type type)
		{
			extensions[url] = type;
		}

		internal static GObject NewObject(string typeName)
		{
			return NewObject((ObjectType)Enum.Parse(typeof(ObjectType), typeName, true));
		}

		public static GObject NewObject(ObjectType type)
		{
			switch (type)
			{
				case ObjectType.Image: return new GImage();
				case ObjectType.MovieClip: return new GMovieClip();
				case ObjectType.Graph: return new GGraph();
				case ObjectType.Loader: return new GLoader();
				case ObjectType.Group: return new GGroup();
				case ObjectType.Text: return new GTextField();
				case ObjectType.RichText: return new GRichTextField();
				case ObjectType.List: return new GList();
				case ObjectType.Label: return new GLabel();
				case ObjectType.Button: return new GButton();
				case ObjectType.ComboBox: return new GComboBox();
				case ObjectType.ProgressBar: return new GProgressBar();
				default: return new GComponent();
			}
		}
	}

	public static class UIConfig
	{
		public static NAudioClip buttonSound;
		public static string defaultFont = string.Empty;
		public static Color modalLayerColor = new Color(0, 0, 0, 0.4f);
		public static int touchDragSensitivity = 10;
		public static int touchScrollSensitivity = 20;
	}
}

namespace FairyGUI.Utils
{
	// Stand-in for FairyGUI's XML reader.
	public class XML
	{
		private readonly System.Xml.Linq.XElement _element;

		public XML(string text) : this(System.Xml.Linq.XElement.Parse(text))
		{
		}

		private XML(System.Xml.Linq.XElement element)
		{
			_element = element;
		}

		internal string name { get { return _element.Name.LocalName; } }
		internal string text { get { return _element.Value; } }

		internal string GetAttribute(string attrName)
		{
			return _element.Attribute(attrName)?.Value;
		}

		internal IEnumerable<XML> Elements()
		{
			foreach (System.Xml.Linq.XElement e in _element.Elements())
				yield return new XML(e);
		}
	}

	public static class ToolSet
	{
		public static void SetParent(UnityEngine.Transform t, UnityEngine.Transform parent)
		{
			t.SetParent(parent);
		}
	}
}
