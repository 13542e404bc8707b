public class Licensing
{
}
