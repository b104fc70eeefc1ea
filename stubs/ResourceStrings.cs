// Stand-in for the hidden string table of the original build (m.ResourceStrings). The program reads
// its captions, names and formats only by number; this stand-in decodes nothing and holds no texts:
// it returns a placeholder made from the number alone, e.g. atf(1454) gives "_1454".
namespace m
{
    internal static class ResourceStrings
    {
        internal static string atf(int id)
        {
            return "_" + id;
        }
    }
}
