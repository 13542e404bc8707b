public class EmployeeEventData
{
}
