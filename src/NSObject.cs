// The root of the unit classes.
public class NSObject
{
}
