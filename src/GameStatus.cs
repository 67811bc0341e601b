/// <summary>
/// Five game states in declaration order; Prepare is 0, the value of an unset field.
/// </summary>
public enum GameStatus
{
    Prepare,
    Start,
    Progress,
    Stop,
    Over,
}
