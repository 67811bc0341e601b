/*
 * Base profile of a player: id, name, avatar and last login, read from a merged dictionary. It
 * also checks whether the record is the local player and whether it has aged past 180 time units.
 */
using System.Collections.Generic;

public class PlayerBaseData : IReloadData {

	public const string DefaultAvatarId = "1";
    public const int PlayOutDatedInterval = 180;

    private string _userName;
    public bool notCheckMySelf = false;
	public Dictionary<string, object> Data { get { return _data; } }
    protected Dictionary<string, object> _data = new Dictionary<string, object>();
    public string userId { get; protected set; }
    public string userName {
        get {
            // For the local player the name is read live from UserBaseDataHandler, so renames show
            // without a reload.
            if (isMySelf) {
                return DataHandler<UserBaseDataHandler>.Instance.GetUserDataString("userName");
            }
            return _userName;
        }
        protected set {
            _userName = value;
        }
    }
	public string avatar { get; protected set; }
	public int lastLoginTime { get; protected set; }
	public bool isMySelf {
		get {
			// Setting notCheckMySelf makes even the local player's record act like another
			// player's.
			if (notCheckMySelf) {
				return false;
			}
			return userId == DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId;
		}
	}

    public int updateTime { get; protected set; }
    public bool outdated {
        get {
            // Example: updateTime 1000 becomes outdated at time 1180. ReloadData here does not set
            // updateTime.
            return updateTime + PlayOutDatedInterval <= NTPManger.Instance.time;
        }
    }

    public virtual void ReloadData(Dictionary<string, object> data) {
        if (DictionaryConvert.isEmpty(data)) {
            return;
        }
        DictionaryConvert.addEntriesFromDictionary(_data, data);
        userId = DictionaryConvert.stringValue<string,object>(_data, "userId");
        userName = DictionaryConvert.stringValue<string, object>(_data, "userName");

        // "avatar" wins when the key exists; otherwise "userAvatar" is used, with "1" as the
        // default in both cases.
        if (_data.ContainsKey("avatar")) {
            avatar = DictionaryConvert.stringValue(_data, "avatar", DefaultAvatarId);
        }
        else {
            avatar = DictionaryConvert.stringValue(_data, "userAvatar", DefaultAvatarId);
        }

        lastLoginTime = DictionaryConvert.intValue(_data, "lastLoginTime", 0);
	}

}
