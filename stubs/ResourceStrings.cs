// Stand-in for the add-in's hidden string table, which is not part of this code. Each id reads as a
// reference to itself: no table, no decoding, no guessed text.
internal sealed class ResourceStrings
{
    public ResourceStrings()
    {
    }

    internal static string LookupString(int id)
    {
        return "ResourceStrings:" + id;
    }
}
