/*
 * Builds a registry of module handlers from module.json and passes game-wide operations on to
 * them: reloading user data, reloading by prefix, dropping storage and changing language. Each
 * config entry names a class whose static Instance is fetched by reflection and filed as a config
 * handler, a data handler, or both. It also derives a device identifier on Android, falling back
 * to a random GUID stored in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public sealed class ModuleManager : ConfigHandler<ModuleManager>
{
	private Dictionary<string, IConfigHandler> _moduleConfigs;
	private Dictionary<string, IDataHandler> _moduleDatas;

	public const string DefaultMacString = "00000000000000000000000000000000";
	public const string DeviceUuidString = "DeviceUuidString";

	public Dictionary<string, IConfigHandler> moduleConfigs
	{ get { return _moduleConfigs; } }
	public Dictionary<string, IDataHandler> moduleDatas
	{ get { return _moduleDatas; } }

	protected override void OnInit()
	{
		_configRelativeURL = "module.json";

		_moduleConfigs = new Dictionary<string, IConfigHandler>();
		_moduleDatas = new Dictionary<string, IDataHandler>();
	}

	protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig(textAsset);

		// Clearing first lets a repeated config load rebuild the registry instead of adding
		// duplicates.
		_moduleConfigs.Clear();
		_moduleDatas.Clear();
		List<object> list = DictionaryConvert.listValue(_config, "config");
		foreach (object obj in list)
		{
			Dictionary<string, object> info = ObjectConvert.toDictionary(obj);
			string classPath = DictionaryConvert.stringValue(info, "class");
			string module = DictionaryConvert.stringValue(info, "module");
			string configPath = DictionaryConvert.stringValue(info, "configPath");
			Type type = Type.GetType(classPath);
			if (!string.IsNullOrEmpty(configPath))
			{
				IConfigHandler handler;
				// An already registered module skips the whole entry, including its data-handler
				// registration below.
				if (_moduleConfigs.TryGetValue(module, out handler))
					continue;

				IConfigHandler moduleInstance = ObjectConvert.getStaticProperty<IConfigHandler>(type, "Instance");
				_moduleConfigs.Add(module, moduleInstance);
			}

			string tableName = DictionaryConvert.stringValue(info, "tableName");
			if (!string.IsNullOrEmpty(tableName))
			{
				IDataHandler handler;
				if (_moduleDatas.TryGetValue(module, out handler))
					continue;

				IDataHandler moduleInstance = ObjectConvert.getStaticProperty<IDataHandler>(type, "Instance");
				_moduleDatas.Add(module, moduleInstance);
			}
		}
	}

	public void ReloadGameData()
	{
		// User defaults reload before the module handlers do.
		UserDefaultsDataHandler.Instance.ReloadUserData();
		foreach (KeyValuePair<string, IDataHandler> pair in _moduleDatas) {
			pair.Value.ReloadUserData();
		}

		string lastVersion = Common.StringFromUserDefaults("AppVersion");
		string currentVrs = Application.version;
		// Stores the running app version whenever it differs from the stored one.
		if (string.IsNullOrEmpty(lastVersion) || !lastVersion.Equals(currentVrs))
			Common.SetStringToUserDefaults(currentVrs, "AppVersion");
	}

	public void ReloadGameConfigByPrefix()
	{
		foreach (KeyValuePair<string, IDataHandler> pair in _moduleDatas) {
			pair.Value.ReloadConfigByPrefix();
		}
	}

	public void ReloadGameDataByPrefix()
	{
		foreach (KeyValuePair<string, IDataHandler> pair in _moduleDatas) {
			pair.Value.ReloadUserDataByPrefix();
		}
	}

	public void DropDB()
	{
		DatabaseManager.Instance.Drop();
		// DeleteAll also removes the stored DeviceUuidString, so GetDeviceUniqueIdentifier creates
		// a new GUID afterwards.
		PlayerPrefs.DeleteAll();
		if (!ObjectConvert.isNull(_moduleDatas))
		{
			foreach (KeyValuePair<string, IDataHandler> pair in _moduleDatas)
			{
				if (!ObjectConvert.isNull(pair.Value))
				{
					pair.Value.DropDB();
				}
			}
		}
	}

	/// <summary>
	/// Data handlers are notified first, then config handlers, then the date formatter.
	/// </summary>
	public override void ChangeLanguage()
	{
		foreach (KeyValuePair<string, IDataHandler> moduleData in _moduleDatas)
		{
			if (!ObjectConvert.isNull(moduleData.Value)) {
				moduleData.Value.ChangeLanguage();
			}
		}

		foreach (KeyValuePair<string, IConfigHandler> moduleConfig in _moduleConfigs)
		{
			if (!ObjectConvert.isNull(moduleConfig.Value)) {
				moduleConfig.Value.ChangeLanguage();
			}
		}

		DateTimeFormatter.ChangeLanguage();
	}

	/// <summary>
	/// Returns the MD5 of the input's Encoding.Default bytes as lowercase hex, two characters per
	/// byte, which gives 32 characters. An empty input returns empty without hashing.
	/// </summary>
	private static string GetMd5Hash(string input) {
		if (input == string.Empty)
			return string.Empty;
		MD5CryptoServiceProvider crypto = new MD5CryptoServiceProvider();
		byte[] data = crypto.ComputeHash(Encoding.Default.GetBytes(input));
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < data.Length; i++) {
			sb.Append(data [i].ToString("x2"));
		}
		return sb.ToString();
	}

	/// <summary>
	/// Tries the telephony device id first. If that call throws, it uses the secure ANDROID_ID
	/// setting. If the result is still empty, it reads the wlan0 MAC address and strips the colons.
	/// A result equal to DefaultMacString, which is kept when the address file can't be read, or
	/// any exception, leads to the stored GUID; any other result is returned as its MD5 hash.
	/// </summary>
	public static string GenerateGlobalUniqueIdentifier() {
		try {
			string result = string.Empty;

			AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject app = cls.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaClass context = new AndroidJavaClass("android.content.Context");
			string TELEPHONY_SERVICE = context.GetStatic<string>("TELEPHONY_SERVICE");
			AndroidJavaObject telephonyService = app.Call<AndroidJavaObject>("getSystemService", TELEPHONY_SERVICE);
			bool isWifiOnly = false;
			try {
				result = telephonyService.Call<string>("getDeviceId");
			} catch {
				isWifiOnly = true;
			}

			// A null device id returned without an exception skips the ANDROID_ID step and goes
			// straight to the MAC address.
			if (result == null) {
				result = string.Empty;
			}

			if (isWifiOnly) {
				AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
				string Secure = secure.GetStatic<string>("ANDROID_ID");
				AndroidJavaObject contentResolver = app.Call<AndroidJavaObject>("getContentResolver");
				result = secure.CallStatic<string>("getString", contentResolver, Secure);
				if (result == null) {
					result = string.Empty;
				}
			}

			if (result == string.Empty) {
				string macAddress = DefaultMacString;
				try {
					System.IO.StreamReader streamReader = new System.IO.StreamReader("/sys/class/net/wlan0/address");
					macAddress = streamReader.ReadLine();
					streamReader.Close();
				} catch (Exception e) {
					Debug.LogWarning(e);
				}
				result = macAddress.Replace(":", string.Empty);
			}

			if (result == DefaultMacString) {
				return GetDeviceUniqueIdentifier();
			}

			return GetMd5Hash(result);
		} catch (Exception e) {
			Debug.LogWarning(e);
		}
		return GetDeviceUniqueIdentifier();
	}

	/// <summary>
	/// Creates the GUID once, saves it immediately, and returns the same value on later calls until
	/// PlayerPrefs is cleared.
	/// </summary>
	public static string GetDeviceUniqueIdentifier() {
		if (PlayerPrefs.HasKey(DeviceUuidString)) {
			return PlayerPrefs.GetString(DeviceUuidString);
		}

		string result = Guid.NewGuid().ToString();
		PlayerPrefs.SetString(DeviceUuidString, result);
		PlayerPrefs.Save();
		return result;
	}
}
