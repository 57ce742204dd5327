/*
 * Extension helpers that walk an exception's InnerException chain, recover the last message from a
 * SOAP error text, and check whether an exception is in progress on the current thread.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Selvadex.Core.Utils
{
    public static class ExceptionUtils
    {
        public static string GetCompleteExceptionMessage(this Exception e)
        {
            Exception exception = e;
            string message = exception.Message;

            // Messages are joined outer to inner, so three levels give "A --> B --> C".
            while (exception.InnerException != null)
            {
                message = message + " --> " + exception.InnerException.Message;
                exception = exception.InnerException;
            }

            return message;
        }

        public static Exception GetCausingException(this Exception e)
        {
            Exception exception = e;

            while (exception.InnerException != null)
            {
                exception = exception.InnerException;
            }

            return exception;
        }

        public static string GetCausingExceptionMessage(this Exception e)
        {
            return e.GetCausingException().Message;
        }

        public static string RepairSoapExceptionMessage(this string message)
        {
            // Keeps the trimmed text after the last "-->"; text without an arrow comes back
            // trimmed, and an empty string gives null.
            return message.Split(new[] { "-->" }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault()?.Trim();
        }

        public static bool IsInException()
        {
            return Marshal.GetExceptionPointers() != IntPtr.Zero || Marshal.GetExceptionCode() != 0;
        }
    }
}
