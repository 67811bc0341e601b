/*
 * Builds guide steps and triggers by reflection. The configured name is resolved with Type.GetType
 * and checked to derive from GuideStep or GuideTrigger, then instantiated with its parameterless
 * constructor and initialized with the guide config. An unresolved or unsuitable type logs an
 * error naming the guide and returns null, which GuideConfig skips.
 */
using System;
using UnityEngine;

public class GuideObjectFactory
{
	public static GuideStep NewGuideStep(GuideStepConfig stepConfig , GuideConfig guideConfig)
	{
		// Without an assembly-qualified name, Type.GetType searches only the calling assembly and
		// mscorlib.
		var type = Type.GetType(stepConfig.InstanceName);
		if(type == null || !typeof(GuideStep).IsAssignableFrom(type))
		{
			string err = string.Format("没找到步骤实例：guideId:{0}, guideName:{1}, stepId:{2}, step instanceName:{3}" , guideConfig.Id , guideConfig.GuideName ,  stepConfig.Id , stepConfig.InstanceName);
			Debug.LogError(err);
			return null;
		}
		
		var instance = Activator.CreateInstance(type) as GuideStep;
		instance.Init(stepConfig, guideConfig);
		return instance;
	}

	public static GuideTrigger NewGuideTrigger(string triggerName , GuideConfig guideConfig)
	{
		var type = Type.GetType(triggerName);
		if(type == null || !typeof(GuideTrigger).IsAssignableFrom(type))
		{
			string err = string.Format("没找到触发实例：guideId:{0}, guideName:{1}, triggerName:{2}" , guideConfig.Id , guideConfig.GuideName , triggerName);
			Debug.LogError(err);
			return null;
		}
		var instance = Activator.CreateInstance(type) as GuideTrigger;
		instance.Init(guideConfig);
		return instance;
	}
}
