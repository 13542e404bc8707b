/// <summary>
/// Declares an empty class that holds no data and no methods.
/// </summary>
public class EmployeeEventData
{
}
