// Stand-in for ArabicSupport (ArabicFixer): the text is shown as written (the stand-in UI draws no glyphs to reshape).
namespace ArabicSupport
{
    public static class ArabicFixer
    {
        public static string Fix(string str)
        {
            return str;
        }
    }
}
