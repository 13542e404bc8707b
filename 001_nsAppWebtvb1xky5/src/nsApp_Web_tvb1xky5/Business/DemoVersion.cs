public class DemoVersion
{
}
