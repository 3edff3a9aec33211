/*
 * Data for one language: an index, a code, a name and a localized name.
 */
namespace Assets.Main.Common.src.GameModels
{
    public class Language
    {
        public int _Index;
        public string _Code;
        public string _Name;
        public string _LocalizedName;
    }
}
