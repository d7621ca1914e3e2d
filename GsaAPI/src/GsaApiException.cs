/*
 * An exception type carrying an ApiExceptionCode and optional extra text beside the usual message.
 */
namespace GsaAPI
{
    using System;

    public class GsaApiException : Exception
    {
        private ApiExceptionCode m_exceptionCode;
        private string m_extraInformation;

        /// <summary>
        /// All three values are fixed here; no member changes them later.
        /// </summary>
        public GsaApiException(ApiExceptionCode exceptionCode, string message, string extraInformation) : base(message)
        {
            this.m_exceptionCode = exceptionCode;
            this.m_extraInformation = extraInformation;
        }

        public GsaApiException(ApiExceptionCode exceptionCode, string message) : base(message)
        {
            // ExtraInformation stays null with this constructor.
            this.m_exceptionCode = exceptionCode;
        }

        /// <summary>
        /// With only a message, Code keeps the default ApiExceptionCode value and ExtraInformation
        /// stays null.
        /// </summary>
        public GsaApiException(string message) : base(message)
        {
        }

        public ApiExceptionCode Code
        {
            get
            {
                return this.m_exceptionCode;
            }
        }

        public string ExtraInformation
        {
            get
            {
                return this.m_extraInformation;
            }
        }
    }
}
