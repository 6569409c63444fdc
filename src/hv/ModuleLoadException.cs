/*
 * Defines exceptions for a module that fails to load. The derived type adds a nested exception
 * raised while the primary failure was being handled. The nested exception survives serialization:
 * GetObjectData stores it under the key NestedException, and the serialization constructor reads
 * it back. ToString lays out the type, message, primary exception and nested exception in fixed
 * sections.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security;

namespace hv
{
    [Serializable]
    internal class ModuleLoadException : Exception
    {
        /// <summary>
        /// Message text for a second failure that follows the first; neither class inserts it
        /// automatically.
        /// </summary>
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base (info, context)
        {
        }

        public ModuleLoadException(string message, Exception innerException) : base(message, innerException)
        {}

        public ModuleLoadException(string message) : base(message)
        {}
    }

    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// Placeholders: {0} is the runtime type, {1} the message, {2} the inner (primary)
        /// exception and {3} the nested exception.
        /// </summary>
        const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

        Exception nestedException;

        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // This key must match the one GetObjectData writes. If the entry is missing,
            // SerializationInfo.GetValue throws and deserialization fails.
            this.NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
        }

        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            this.NestedException = nestedException;
        }

        public Exception NestedException
        {
            get
            {
                return this.nestedException;
            }
            set
            {
                this.nestedException = value;
            }
        }

        public override string ToString()
        {
            // A null exception or message becomes an empty string, so the format always receives
            // four values and a missing part leaves an empty section between its markers.
            string stringNestedException = (this.NestedException != null) ? this.NestedException.ToString() : string.Empty;
            string stringInnerException = (InnerException != null) ? InnerException.ToString() : string.Empty;
            return string.Format(CultureInfo.InvariantCulture, formatString, this.GetType(), (Message != null) ? Message : string.Empty, stringInnerException, stringNestedException);
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Calling the base method keeps Message and InnerException in the serialized data
            // alongside NestedException.
            base.GetObjectData(info, context);
            info.AddValue("NestedException", this.NestedException, typeof(Exception));
        }
    }
}
