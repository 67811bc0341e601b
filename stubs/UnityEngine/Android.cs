// Stand-in for Unity's Java bridge. There is no Android here: java.util.Locale and java.util.TimeZone
// answer from this machine's culture and time zone; an Intent started from the activity (the e-mail the game
// sends) is kept in startedIntents; any other class is not found, as on a device without it.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message)
		{
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		protected readonly string _className;
		private readonly object _value;

		private static readonly string[] _classes = { "java.util.Locale", "java.util.TimeZone", "android.content.Intent", "android.net.Uri", "com.unity3d.player.UnityPlayer" };

		// Each intent's action, data and extras by their Android names.
		public static readonly List<Dictionary<string, object>> startedIntents = new List<Dictionary<string, object>>();

		public AndroidJavaObject(string className, params object[] args)
		{
			if (Array.IndexOf(_classes, className) < 0)
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			_className = className;
			if (className == "android.content.Intent")
				_value = new Dictionary<string, object>();
		}

		internal AndroidJavaObject(string className, object value)
		{
			_className = className;
			_value = value;
		}

		private static CultureInfo culture
		{
			get
			{
				CultureInfo current = CultureInfo.CurrentCulture;
				// Java's Locale.getDefault gives the device's locale; this stub takes the
				// machine's current culture, and uses en-US in its place when that culture is
				// invariant or neutral.
				return current.Name.Length == 0 || current.IsNeutralCulture ? new CultureInfo("en-US") : current;
			}
		}

		public void Call(string methodName, params object[] args)
		{
			Call<object>(methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			if (_value is CultureInfo)
			{
				CultureInfo locale = (CultureInfo)_value;
				RegionInfo region = new RegionInfo(locale.Name);
				switch (methodName)
				{
					case "getLanguage": return (ReturnType)(object)locale.TwoLetterISOLanguageName;
					case "getCountry": return (ReturnType)(object)region.TwoLetterISORegionName;
					case "getISO3Language": return (ReturnType)(object)locale.ThreeLetterISOLanguageName;
					case "getISO3Country": return (ReturnType)(object)region.ThreeLetterISORegionName;
					case "getDisplayLanguage": return (ReturnType)(object)locale.Parent.EnglishName;
					case "getDisplayCountry": return (ReturnType)(object)region.EnglishName;
					case "getDisplayName": return (ReturnType)(object)locale.EnglishName;
				}
			}
			Dictionary<string, object> intent = _value as Dictionary<string, object>;
			if (intent != null && (methodName == "setAction" || methodName == "setData" || methodName == "putExtra"))
			{
				object arg = args[args.Length - 1];
				intent[methodName == "putExtra" ? (string)args[0] : methodName.Substring(3).ToLowerInvariant()] = arg is AndroidJavaObject ? ((AndroidJavaObject)arg)._value : arg;
				return (ReturnType)(object)this;
			}
			if (methodName == "startActivity" && _className == "android.app.Activity")
			{
				startedIntents.Add((Dictionary<string, object>)((AndroidJavaObject)args[0])._value);
				return default(ReturnType);
			}
			if (_value is TimeZoneInfo)
			{
				TimeZoneInfo zone = (TimeZoneInfo)_value;
				switch (methodName)
				{
					case "getRawOffset": return (ReturnType)(object)(int)zone.BaseUtcOffset.TotalMilliseconds;
					case "getDisplayName": return (ReturnType)(object)zone.StandardName;
					case "getID": return (ReturnType)(object)zone.Id;
				}
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + _className + "." + methodName);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			if (methodName == "getDefault" && _className == "java.util.Locale")
				return (ReturnType)(object)new AndroidJavaObject(_className, (object)culture);
			if (methodName == "getDefault" && _className == "java.util.TimeZone")
				return (ReturnType)(object)new AndroidJavaObject(_className, (object)TimeZoneInfo.Local);
			if (methodName == "parse" && _className == "android.net.Uri")
				return (ReturnType)(object)new AndroidJavaObject(_className, args[0]);
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + _className + "." + methodName);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (_className == "android.content.Intent" && fieldName.StartsWith("ACTION_"))
				return (FieldType)(object)("android.intent.action." + fieldName.Substring(7));
			if (_className == "android.content.Intent" && fieldName.StartsWith("EXTRA_"))
				return (FieldType)(object)("android.intent.extra." + fieldName.Substring(6));
			if (_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (FieldType)(object)new AndroidJavaObject("android.app.Activity", (object)null);
			throw new AndroidJavaException("java.lang.NoSuchFieldError: " + _className + "." + fieldName);
		}

		/// <summary>
		/// Dispose does nothing in this stub; in Unity it releases the reference to the Java
		/// object.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
