// Stand-in for FairyGUI's GRoot (the screen, Screen.width x Screen.height), Window, IUISource and UIPanel.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
	public class GRoot : GComponent
	{
		private static GRoot _inst;
		private GGraph _modalLayer;

		public static GRoot inst
		{
			get
			{
				if (_inst == null)
				{
					_inst = new GRoot();
					_inst.onStage = true;
					_inst.SetSize(Screen.width, Screen.height);
					_ = Timers.inst;
				}
				return _inst;
			}
		}

		internal override EventDispatcher bubbleParent { get { return Stage.inst; } }

		// Lies under the top modal window while one is shown.
		public GGraph modalLayer
		{
			get
			{
				if (_modalLayer == null)
				{
					_modalLayer = new GGraph();
					_modalLayer.name = "ModalLayer";
					_modalLayer.SetSize(width, height);
				}
				return _modalLayer;
			}
		}

		internal void ShowWindow(Window win)
		{
			AddChild(win);
			AdjustModalLayer();
		}

		public void HideWindowImmediately(Window win)
		{
			HideWindowImmediately(win, false);
		}

		public void HideWindowImmediately(Window win, bool dispose)
		{
			if (win.parent == this)
				RemoveChild(win, dispose);
			else if (dispose)
				win.Dispose();
			AdjustModalLayer();
		}

		public Window GetTopWindow()
		{
			for (int i = _children.Count - 1; i >= 0; i--)
			{
				if (_children[i] is Window)
					return (Window)_children[i];
			}
			return null;
		}

		internal void AdjustModalLayer()
		{
			for (int i = _children.Count - 1; i >= 0; i--)
			{
				Window win = _children[i] as Window;
				if (win != null && win.modal)
				{
					int index = GetChildIndex(modalLayer);
					AddChildAt(modalLayer, index >= 0 && index < i ? i - 1 : i);
					return;
				}
			}
			if (_modalLayer != null && _modalLayer.parent == this)
				RemoveChild(_modalLayer);
		}
	}

	public delegate void UILoadCallback();

	public interface IUISource
	{
		string fileName { get; set; }
		bool loaded { get; }
		void Load(UILoadCallback callback);
	}

	// Shown on GRoot: the first time, once its UI sources are loaded, OnInit runs; then DoShowAnimation,
	// which calls OnShown. Hide runs DoHideAnimation, which hides it at once; OnHide runs when it leaves GRoot.
	public class Window : GComponent
	{
		private readonly List<IUISource> _uiSources = new List<IUISource>();
		private GComponent _contentPane;
		private bool _inited, _loading;

		public bool modal;

		public Window()
		{
			onAddedToStage.Add(AddedToStage);
			onRemovedFromStage.Add(OnHide);
			onTouchBegin.AddCapture(TouchBegin);
		}

		public GComponent contentPane
		{
			get { return _contentPane; }
			set
			{
				if (_contentPane == value)
					return;
				if (_contentPane != null)
					RemoveChild(_contentPane);
				_contentPane = value;
				if (value != null)
				{
					AddChild(value);
					SetSize(value.width, value.height);
				}
			}
		}

		private bool isShowing { get { return parent != null; } }

		public void AddUISource(IUISource source)
		{
			_uiSources.Add(source);
		}

		public void Show()
		{
			GRoot.inst.ShowWindow(this);
		}

		public void Hide()
		{
			if (isShowing)
				DoHideAnimation();
		}

		private void HideImmediately()
		{
			GRoot.inst.HideWindowImmediately(this);
		}

		private void Init()
		{
			if (_inited || _loading)
				return;
			_loading = true;
			foreach (IUISource source in _uiSources.ToArray())
			{
				if (!source.loaded)
					source.Load(UILoaded);
			}
			_loading = false;
			UILoaded();
		}

		private void UILoaded()
		{
			if (_inited || _loading || !_uiSources.TrueForAll(s => s.loaded))
				return;
			_inited = true;
			OnInit();
			if (isShowing)
			{
				GRoot.inst.AdjustModalLayer();
				DoShowAnimation();
			}
		}

		protected virtual void OnInit()
		{
		}

		protected virtual void OnShown()
		{
		}

		protected virtual void OnHide()
		{
		}

		protected virtual void DoShowAnimation()
		{
			OnShown();
		}

		protected virtual void DoHideAnimation()
		{
			HideImmediately();
		}

		private void AddedToStage()
		{
			if (!_inited)
				Init();
			else
				DoShowAnimation();
		}

		// A touch on it brings it to the front.
		private void TouchBegin(EventContext context)
		{
			// This stub always brings a touched window to the front. FairyGUI does so only while
			// the window's bringToFontOnClick is set.
			if (parent == GRoot.inst)
				GRoot.inst.ShowWindow(this);
		}

		public override void Dispose()
		{
			if (isShowing)
				HideImmediately();
			base.Dispose();
		}
	}

	// Makes its component when CreateUI is called and shows it at the bottom of GRoot; it goes with the behaviour.
	public class UIPanel : MonoBehaviour
	{
		public string packageName;
		public string componentName;

		public GComponent ui { get; private set; }

		public void CreateUI()
		{
			if (ui != null)
				ui.Dispose();
			ui = UIPackage.CreateObject(packageName, componentName).asCom;
			GRoot.inst.AddChildAt(ui, 0);
		}

		private void OnDestroy()
		{
			if (ui != null)
				ui.Dispose();
			ui = null;
		}
	}
}
