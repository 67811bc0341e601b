/*
 * Saved progress for one guide. ReloadData takes the dictionary as Data on first load or merges it
 * into the existing Data, then reads the counts, the completion flag and the step id back from it,
 * using 0 or false for absent keys.
 */
using System.Collections.Generic;

public class GuideData
{
	public int CompleteCount;
	public int TriggerCount;
	public bool Complete;
	public int StepId;
	public GuideConfig GuideConfig {get; private set;}
	public Dictionary<string , object> Data{get; private set;}
	public void ReloadData(Dictionary<string , object> data)
	{
		// An empty dictionary returns early and leaves Data and every field unchanged.
		if( data.isEmpty())
		{
			return;
		}
		if(Data == null)
		{
			Data = data;
		}
		else
		{
			Data.addEntriesFromDictionary(data);
		}
		
		CompleteCount = Data.intValue("completeCount" , 0);
		TriggerCount = Data.intValue("triggerCount" , 0);
		Complete = Data.boolValue("complete" , false);
		StepId = Data.intValue("stepId" , 0);
	}

	public void UpdateGuideConfig(GuideConfig config)
	{
		GuideConfig = config;
	}
}
