/// <summary>
/// Names and parameter keys for custom in-app analytics events, plus one button-name value.
/// </summary>
public class CustomInAppEvents
{
    public const string CLICK_BUTTON = "af_click_button";
    public const string ALIVE_TIME = "af_alive_time";
    public const string BUTTON_NAME = "af_button_name";
    public const string TIME = "af_time";

    public const string START_TRIAL_BUTTON = "start_trial";
}
