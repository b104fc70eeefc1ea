// Stand-in for the start-up hook of the protector that built the original program. The real hook
// is not part of this source; here WarmUp does nothing, so the constructors that call it run on.
namespace Stubs
{
    internal static class Bootstrapper
    {
        internal static void WarmUp()
        {
        }
    }
}
