/*
 * Writes an exception to standard error, prefixed with the local time to the second, through one
 * shared instance.
 */
using System;

namespace FensaRa.CommonLib.Logging
{
    public class LoggingService
    {
        public static LoggingService Current { get; } = new LoggingService();

        public void Error(Exception e)
        {
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, e);
        }
    }
}
