/*
 * Treats any status code above zero as success; zero and negative codes count as failure.
 */
namespace GooglePlayGames.BasicApi
{
    public class CommonTypesUtil
    {
        /// <summary>
        /// Convenience method to check success or other status codes
        /// </summary>
        /// <param name="status">Status code</param>
        public static bool StatusIsSuccess(ResponseStatus status)
        {
            return (int)status > 0;
        }
    }
}
