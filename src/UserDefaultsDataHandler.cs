/*
 * Handler for the "userDefaults" table with no config URL. OnInit sets both and then reloads user
 * data. DropDB swaps in an empty dictionary and saves it.
 */
using UnityEngine;
using System.Collections.Generic;

sealed class UserDefaultsDataHandler : DataHandler<UserDefaultsDataHandler>
{
    public UserDefaultsDataHandler()
    {
    }

    public override void DropDB()
    {
        _userData = new Dictionary<string, object>();
        SaveUserData();
    }

    protected override void OnInit()
    {
        _configRelativeURL = null;
        _tableName = "userDefaults";
        ReloadUserData();
    }
}
