/*
 * Holds a player's level, read from a dictionary that each reload merges into.
 */
using System.Collections.Generic;

public class PlayerData : IReloadData {
    public Dictionary<string, object> Data { get { return _data; } }
    protected Dictionary<string, object> _data = new Dictionary<string, object>();

    public int userLevel { get; protected set; }

    public virtual void ReloadData(Dictionary<string, object> data) {
        if (DictionaryConvert.isEmpty(data)) {
            return;
        }
        DictionaryConvert.addEntriesFromDictionary<string, object>(_data, data);

        // Reads "userLevel", falling back to "level" when it is absent.
        userLevel = DictionaryConvert.intValue(_data, "userLevel",
            DictionaryConvert.intValue(_data, "level")
        );
    }

}
