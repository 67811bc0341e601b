/// <summary>
/// Passes timer registration, per-frame update callbacks and removal on to FairyGUI's shared Timers
/// instance. While CommonConfig.DataHandlerCanUseTimer is false, every call returns without doing
/// anything, removal included.
/// </summary>
public sealed class TimerManager : SingletonData<TimerManager> {

	#region implemented abstract members of DataHandler

	protected override void OnInit ()
	{
	}

	#endregion

	public void Add(float interval, int repeat, FairyGUI.TimerCallback callback)
	{ 
		if(!CommonConfig.DataHandlerCanUseTimer)
		{
			return;
		}

		FairyGUI.Timers.inst.Add(interval, repeat, callback);
	}

	public void AddUpdate(FairyGUI.TimerCallback callback)
	{ 
		if(!CommonConfig.DataHandlerCanUseTimer)
		{
			return;
		}

		FairyGUI.Timers.inst.AddUpdate(callback);
	}

	public void Remove(FairyGUI.TimerCallback callback)
	{ 
		if(!CommonConfig.DataHandlerCanUseTimer)
		{
			return;
		}
		FairyGUI.Timers.inst.Remove(callback);
	}
}
