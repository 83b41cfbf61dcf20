using System;

namespace UtilityClassLibrary.Logger
{
    public static class LOGGER
    {
        /// <summary>
        /// Writes the exception to standard error.
        /// </summary>
        public static void HandleException(Exception excp)
        {
            Console.Error.WriteLine(excp);
        }
    }
}
