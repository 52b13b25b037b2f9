/// <summary>
/// Declares an empty class whose only constructor takes no arguments and does nothing.
/// </summary>
public class IOSLocalNotification
{
    public IOSLocalNotification()
    {
    }
}
