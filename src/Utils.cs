/*
 * Wraps Alpha.Util.Log's Logger: setError logs the exception text and stack trace, then the
 * message with the exception unless it is blank; setDebug skips blank messages.
 */
using System;
using Alpha.Util.Log;

namespace Alpha.Contable.InsertaCAE
{
    public static class Utils
    {
        public static void setError(Exception error, string message = "")
        {
            Logger.Error(error.ToString());
            Logger.Error(error.StackTrace);

            if (!string.IsNullOrEmpty(message.Trim()))
            {
                Logger.Error(message, error);
            }
        }


        public static void setDebug(string message)
        {
            if (!string.IsNullOrEmpty(message.Trim()))
            {
                Logger.Debug(message);
            }
        }
    }
}
