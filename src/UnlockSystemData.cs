/*
 * Holds unlock state for a system and its children. Each key in the merged data becomes a child
 * whose IsUnlocked is that key's value converted to bool.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnlockSystemData
{
    public Dictionary<string, object> Data { get { return _data; } }
    private Dictionary<string, object> _data;
    public Dictionary<string, UnlockSystemData> _childSystems;
    public string System { get; set; }
	public bool IsUnlocked { get; private set; }

	public void ReloadData (Dictionary<string, object> data) {
		if (DictionaryConvert.isEmpty (data)) {
			return;
		}

		if (_data == null) {
			_data = new Dictionary<string, object> ();
		}
		DictionaryConvert.addEntriesFromDictionary (_data, data);

        if (_childSystems == null) {
            _childSystems = new Dictionary<string, UnlockSystemData>();
        }

        // Walks all merged keys, not only the new ones, so every child is refreshed. Existing
        // children are reused rather than replaced.
        foreach (var item in _data) {
            var childSystem = GetChildSystem(item.Key);
            if (childSystem ==  null) {
                childSystem = new UnlockSystemData();
                childSystem.System = item.Key;
                _childSystems.Add(item.Key, childSystem);
            }
            // Children get only a flag, and their own data stays null.
            childSystem.ReloadUnlocked(ObjectConvert.toBool(item.Value));
        }

	}

    public UnlockSystemData GetChildSystem(string key) {
        return DictionaryConvert.objectValue(_childSystems, key, (UnlockSystemData)null);
    }

    public void ReloadUnlocked(bool isUnlocked) {
        IsUnlocked = isUnlocked;
    }

    public object toObject(UnlockSystemType type)
    {
        // Leaves report their flag; parents report their raw dictionary.
        if (type == UnlockSystemType.System) {
            return IsUnlocked;
        }
        return Data;
    }
}
