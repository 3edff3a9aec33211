// Stand-in for Utilities.PlayerPrefs, a type the code only names (typeof); nothing of it is used.
namespace Utilities
{
    public class PlayerPrefs
    {
    }
}
