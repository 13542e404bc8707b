/// <summary>
/// An empty class with no members, so it does nothing.
/// </summary>
public class Email_Triggering
{
}
