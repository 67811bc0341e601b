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

    // Rules are made with their parameters, which the game does not configure: an empty set.
    public T getSkillActivator<T>(Type type)
    {
        if (type.GetConstructor(Type.EmptyTypes) != null)
        {
            return (T)Activator.CreateInstance(type);
        }
        return (T)Activator.CreateInstance(type, new Dictionary<string, object>());
    }
}
