// STAND-IN entry point: starts the NIMS web API stand-in by hand (see README).
namespace Stubs
{
    public static class Program
    {
        public static void Main(string[] args)
        {
        }
    }
}
