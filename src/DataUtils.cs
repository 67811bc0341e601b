using System;
using System.Collections.Generic;

// Makes the restaurant's units, skills and rules from their class names.
public class DataUtils : SingletonData<DataUtils>
{
    public Dictionary<string, SkillConfigObject> unitSkillConfig = new Dictionary<string, SkillConfigObject>();

    public static Type getType(string className)
    {
        return Type.GetType(className, true);
    }

    public T getObject<T>(string className)
    {
        return getSkillActivator<T>(getType(className));
    }

    public T getSkillActivator<T>(Type type)
    {
        return (T)Activator.CreateInstance(type);
    }
}
