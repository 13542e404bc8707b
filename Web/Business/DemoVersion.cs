/// <summary>
/// Declares an empty class: no fields, methods or behaviour at all.
/// </summary>
public class DemoVersion
{
}
