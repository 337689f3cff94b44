/*
 * Raised by ExtractAndReplaceTranslationExtractor when a requested or default language has no
 * column in the table header; the message lists the available languages.
 */
using System;
using System.Runtime.Serialization;

namespace LanguageGenerator.Exceptions
{
    [Serializable]
    internal class LanguageNotAvailableException : Exception
    {
        public LanguageNotAvailableException()
        {
        }

        public LanguageNotAvailableException(string message) : base(message)
        {
        }

        public LanguageNotAvailableException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected LanguageNotAvailableException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
