/*
 * Base exception for these UI services; it takes a message and an optional inner exception.
 */
using System;

namespace VoyagerDesktopUIServices.Model
{
    public class VoyagerExceptionBase : Exception
    {
        /// <summary>
        /// Returns the same text as Message.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return base.Message.ToString();
            }
        }

        public VoyagerExceptionBase(string errorMessage) : base(errorMessage)
        {
        }

        public VoyagerExceptionBase(string errorMessage, Exception innerEx) : base(errorMessage, innerEx)
        {
        }
    }
}
