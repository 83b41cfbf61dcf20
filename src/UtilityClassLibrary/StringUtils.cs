using System.Collections.Generic;

namespace UtilityClassLibrary
{
    public static class StringUtils
    {
        /// <summary>
        /// The items joined by the separator, for messages.
        /// </summary>
        public static string Format(List<string> items, string separator)
        {
            return string.Join(separator, items);
        }
    }
}
