// Stand-in for Unity's Java bridge. There is no Android here: java.util.Locale and java.util.TimeZone
// answer from this machine's culture and time zone; any other class is not found, as on a device without it.
using System;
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

		public AndroidJavaObject(string className, params object[] args)
		{
			if (className != "java.util.Locale" && className != "java.util.TimeZone")
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			_className = className;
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
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + _className + "." + methodName);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			throw new AndroidJavaException("java.lang.NoSuchFieldError: " + _className + "." + fieldName);
		}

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
