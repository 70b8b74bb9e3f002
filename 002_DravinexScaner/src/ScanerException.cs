/*
 * Defines an exception that carries a message and can optionally wrap the exception that caused
 * it.
 */
using System;

namespace Dravinex.Scaner
{
    public class ScanerException : Exception
    {
        public ScanerException(string msg)  :base(msg)
        {

        }
        public ScanerException(string msg, Exception innerException) : base(msg,innerException)
        {

        }
    }
}
