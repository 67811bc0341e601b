/*
 * Plate state (id, status, foodInstanceId) that can be built directly, loaded from a dictionary by
 * ReloadData, or written back out by toDictionary using the same three keys.
 */
using UnityEngine;
using System.Collections.Generic;


public class PlateData : IReloadData
{
	public int id { get; private set; } // plateId

    public int status;
	public int foodInstanceId;

	/// <summary>
	/// Builds a fresh dictionary from the three fields only; any other entries in Data are not
	/// carried over.
	/// </summary>
	public Dictionary<string, object> toDictionary()
	{
		var dict = new Dictionary<string, object>();
		dict.Add("id", id);
        dict.Add("status", status);
        dict.Add("foodInstanceId", foodInstanceId);

        return dict;
	}

	#region 客户端

	public Dictionary<string, object> Data { get; private set; }

	public PlateData()
	{
	}

	public PlateData(int id, int status, int foodInstanceId) {
		this.id = id;
		this.status = status;
		this.foodInstanceId = foodInstanceId;
	}

	public void ReloadData(Dictionary<string, object> data)
	{
		// Data keeps the dictionary as passed, and all three fields are overwritten from it.
		Data = data;
		// extract data
		id = DictionaryConvert.intValue(data, "id");
		status = DictionaryConvert.intValue(data, "status");
		foodInstanceId = DictionaryConvert.intValue(data, "foodInstanceId");
	}

	#endregion
}
