/// <summary>
/// An empty class declaration with no fields or methods.
/// </summary>
public class ResetPwd
{
}
