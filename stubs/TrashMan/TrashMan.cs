// Stand-in for the TrashMan object-pool plugin: the game instantiates its prefab "TrashManObject" and reads and clears
// the pool's static instance; it takes no object from the pool. The prefab is registered as the editor would have saved it.
using System.Runtime.CompilerServices;
using UnityEngine;

public class TrashMan : MonoBehaviour
{
	public static TrashMan instance;

	[ModuleInitializer]
	internal static void RegisterPrefab()
	{
		Resources.RegisterPrefab("TrashManObject", go => go.AddComponent<TrashMan>());
	}

	private void Awake()
	{
		if (instance == null)
			instance = this;
	}

	private void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}
}
