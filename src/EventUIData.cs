/// <summary>
/// Wraps an EventData with the display values an event list needs. The constructor resolves the
/// event's object config, localized name and icon path. It also links itself back through
/// eventData.uiData. The progress properties format live counters from the event and from the
/// shared EducationData.
/// </summary>
public class EventUIData
{
    public const string EventTypeNameMain = "main";
    public const string EventTypeNameParis = "paris";

    private EducationData mainData;
    public EventData eventData;
    private int id;
    public string idString;
    public string name;
    public ObjectConfig objectConfig;
    public string ShowURL;

    public EventUIData(EventData eventData, EducationData mainData)
    {
        this.mainData = mainData;
        this.eventData = eventData;
        id = eventData.id;
        idString = id.ToString();
        objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(this.eventData.config.Key);
        name = Common.LocalizedStringForKey(objectConfig.Title, true);
        // For example, id 2 resolves the full path of "EventIcon2.png".
        ShowURL = SingletonData<FileUtils>.Instance.GetFullPath(string.Format("EventIcon{0}.png", id));
        this.eventData.uiData = this;
    }
    public string unlockProgressString
    {
        get
        {
            // Relies on conditionConfig, which EventData.updateValue sets only for non-main
            // events. Example: currentMaxId 12 and FoodId 20 give "(12/20)".
            return string.Format("({0}/{1})", mainData.currentMaxId, eventData.conditionConfig.FoodId);
        }
    }
    public string completeProgressString
    {
        get
        {
            return string.Format("({0}/{1})", eventData.currentFoodId, eventData.config.MaxFoodId);
        }
    }

    public string simpleCompleteProgressString
    {
        get
        {
            // Same numbers as completeProgressString but without the parentheses, e.g. "7/30".
            return string.Format("{0}/{1}", eventData.currentFoodId, eventData.config.MaxFoodId);
        }
    }

    public int targetFoodId
    {
        get
        {
            return eventData.conditionConfig.FoodId;
        }
    }

    public void updateValue()
    {

    }
}
