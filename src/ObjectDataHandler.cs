/*
 * Loads object definitions from a protobuf file and answers lookups by key or by type and fid. It
 * also checks whether the player holds enough of the listed objects. Shortfalls are computed only
 * for resource objects, through ResourceDataHandler; every other type reports no shortfall. Costs
 * referenced by id are resolved through CostDataHandler before checking, and MergeObjectList and
 * MultiplyObjectConfig build new key-count lists for combining amounts.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class ObjectDataHandler : ConfigHandler<ObjectDataHandler>
{
	public const string ObjectTypeMoney = "money";
	public const string ObjectTypeResource = "resource";
	public const string ObjectTypeFood = "food";
	public const string ObjectTypeSystem = "system";
	public const string ObjectTypeChef = "chef";
	public const string ObjectTypeGourmet = "gourmet";
	
	private Dictionary<string, ObjectConfig> _objectMap;
	public ObjectConfigRoot ConfigRoot {
		get;
		private set;
	}

	protected override void OnInit()
	{
		isProtobuf = true;
		_configRelativeURL = "object.bytes";
		
		_objectMap = new Dictionary<string, ObjectConfig>();
	}

	protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig(textAsset);

		ConfigRoot = ObjectConfigRoot.Parser.ParseFrom(textAsset.bytes);

		_objectMap.Clear();
		foreach (ObjectConfig config in ConfigRoot.Config)
		{
			// Dictionary.Add throws ArgumentException if two configs share a key.
			_objectMap.Add(config.Key, config);
		}
	}

	public void CleanCacheData()
	{
		// Calls CleanCache on every config; CleanDataByKey and CleanDataByType limit this to one
		// key or one type.
		foreach (ObjectConfig config in ConfigRoot.Config) {
			config.CleanCache();
		}
	}

	public Google.Protobuf.Collections.RepeatedField<ObjectConfig> GetObjectConfigs()
	{
		return ConfigRoot.Config;
	}

	public void CleanDataByKey(string key)
	{
		ObjectConfig config = GetObjectConfig(key);
		config.CleanCache();
	}

	public void CleanDataByType(string type)
	{
		foreach (ObjectConfig config in ConfigRoot.Config) {
			if (config.Type == type) {
				config.CleanCache();
			}
		}
	}

	public string GetObjectKey(string type, int fid)
	{
        ObjectConfig config = GetObjectConfig(type, fid);
		return config.Key;
	}

	public ObjectConfig GetObjectConfig(string key)
	{
		// A null or empty key is logged as an error before the lookup.
		if (string.IsNullOrEmpty(key)) {
			Debug.LogError("GetObjectConfig is null ");
		}

		ObjectConfig config;
		if (_objectMap.TryGetValue(key, out config))
			return config;

		Debug.LogError("Can't GetObjectConfig key " + key);
		return null;
	}

	public ObjectConfig GetObjectConfig(string type, int fid)
	{
		// Scans linearly and returns the first config matching both type and fid, or null.
		foreach (ObjectConfig config in ConfigRoot.Config) {
			if (config.Type == type && config.Fid == fid) {
				return config;
			}
		}

		return null;
	}

	/// <summary>
	/// A null item counts as enough. A gold shortfall gives GOLD_NOT_ENOUGH and any other shortfall
	/// gives OBJECT_NOT_ENOUGH. The item's key must have a config, because GetLackCount reads its
	/// type.
	/// </summary>
	public ServerErrorCode CheckEnough(ObjectKeyCount item)
	{
		if (ObjectConvert.isNull(item))
		{ return ServerErrorCode.NO_ERROR; }

		ServerErrorCode result = ServerErrorCode.NO_ERROR;
		ObjectConfig config = GetObjectConfig(item.Key);

		double count = GetLackCount(item);
		if (count > 0)
		{
			if (config.Type == ObjectTypeResource && config.Fid == ResourceData.ResourceGold)
			{
				result = ServerErrorCode.GOLD_NOT_ENOUGH;
			}
			
			if(result == ServerErrorCode.NO_ERROR)
			{ result = ServerErrorCode.OBJECT_NOT_ENOUGH; }
		}
		
		return result;
	}

	public double GetLackCount(ObjectKeyCount item)
	{
		ObjectConfig config = GetObjectConfig(item.Key);

		string type = config.Type;
		int fid = config.Fid;
		// Stays zero for any type other than resource, so those types always count as enough.
		double count = 0;
		if (type == ObjectTypeResource)
		{
			count = DataHandler<ResourceDataHandler>.Instance.GetLackCount(fid, item.Count);
		}

		return count;
	}

	public ServerErrorCode CheckEnough(int costId)
	{
		return CheckEnough(ConfigHandler<CostDataHandler>.Instance.GetCostList(costId));
	}

	/// <summary>
	/// Skips items with a null key and stops at the first item with a shortfall, so the result
	/// reflects only that item: GOLD_NOT_ENOUGH if it is gold, otherwise OBJECT_NOT_ENOUGH. A null
	/// list gives NO_ERROR.
	/// </summary>
	public ServerErrorCode CheckEnough(List<ObjectKeyCount> objects)
	{
		if (ObjectConvert.isNull(objects))
		{
			return ServerErrorCode.NO_ERROR;
		}

		bool isEnoughAllItems = true;
		ServerErrorCode result = ServerErrorCode.NO_ERROR;
		foreach (ObjectKeyCount item in objects)
		{
			if (item.Key == null)
				continue;

			if (GetLackCount(item) > 0)
			{
				isEnoughAllItems = false;
				ObjectConfig config = GetObjectConfig(item.Key);
				if (config.Type == ObjectTypeResource && config.Fid == ResourceData.ResourceGold)
				{
					result = ServerErrorCode.GOLD_NOT_ENOUGH;
				}
				
				break;
			}
		}
		
		if (!isEnoughAllItems && result == ServerErrorCode.NO_ERROR)
		{ result = ServerErrorCode.OBJECT_NOT_ENOUGH; }
		
		return result;
	}

	public double GetFirstLackCount(int costId)
	{
		return GetLackCount(ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costId));
	}

	public List<ObjectKeyCount> GetLackCountList(int costId, bool ignoreZeroCount = false)
	{
		List<ObjectKeyCount> result = GetLackCountList(ConfigHandler<CostDataHandler>.Instance.GetCostList(costId), ignoreZeroCount);
		if (ObjectConvert.isNull(result))
		{
			Debug.LogError("Cannot find lack count from this cost ID : " + costId);
		}
		
		return result;
	}

	/// <summary>
	/// Returns one entry per item with a non-null key, holding the shortfall rather than the
	/// required count. With ignoreZeroCount, items already covered are dropped.
	/// </summary>
	public List<ObjectKeyCount> GetLackCountList(List<ObjectKeyCount> objects, bool ignoreZeroCount = false)
	{
		List<ObjectKeyCount> result = new List<ObjectKeyCount>();
		foreach (ObjectKeyCount item in objects)
		{
			if (item.Key == null)
				continue;

			double count = GetLackCount(item);
			if (ignoreZeroCount && count == 0)
			{ continue; }
			
			result.Add(new ObjectKeyCount(item.Key, count));
		}

		return result;
	}
	
	/// <summary>
	/// Sums counts by key. Entries of objects2 come first, each adding every matching count from
	/// objects1, followed by objects1 keys absent from objects2; for example, [a:2, b:1] and [a:3,
	/// c:4] give [a:5, c:4, b:1]. If either list is null, the other list itself is returned.
	/// </summary>
	public List<ObjectKeyCount> MergeObjectList(List<ObjectKeyCount> objects1, List<ObjectKeyCount> objects2)
	{
		if (objects1 == null)
			return objects2;
		if (objects2 == null)
			return objects1;
		
		List<ObjectKeyCount> result = new List<ObjectKeyCount>();
		
		foreach (ObjectKeyCount item1 in objects2)
		{
			string key = item1.Key;
			double count = item1.Count;
			foreach (ObjectKeyCount item2 in objects1)
			{
				if (key.Equals(item2.Key))
				{
					count += item2.Count;
				}
			}
			
			ObjectKeyCount obj = new ObjectKeyCount(key, count);
			result.Add(obj);
		}
		
		foreach (ObjectKeyCount item1 in objects1)
		{
			string key = item1.Key;
			double count = item1.Count;
			bool exist = false;
			foreach (ObjectKeyCount item2 in objects2)
			{
				if (key.Equals(item2.Key))
				{
					exist = true;
					break;
				}
			}
			
			if (false == exist)
			{
				ObjectKeyCount obj = new ObjectKeyCount(key, count);
				result.Add(obj);
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Scales the count; for example, count 2.5 with multiply 4 gives 10.
	/// </summary>
	public ObjectKeyCount MultiplyObjectConfig(ObjectKeyCount objectKeyCount, long multiply)
	{
		return new ObjectKeyCount(objectKeyCount.Key, objectKeyCount.Count * multiply);
	}
}
