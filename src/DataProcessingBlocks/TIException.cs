using System;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Encapsulates a custom exception thrown by Transaction Importer. 
    /// </summary>
    public class TIException : Exception
    {
        private string m_Message;
        private string m_ErrorCode;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="errorCode"></param>
        public TIException(string errorCode)
        {
            this.m_Message = MessageCodes.GetValue(errorCode);
            this.m_ErrorCode = errorCode;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="Path"></param>
        public TIException(string errorCode, string Path)
        {
            // The looked-up message is a format string; the path fills its {0} placeholder.
            this.m_Message = string.Format(MessageCodes.GetValue(errorCode), Path);
            this.m_ErrorCode = errorCode;
        }

        /// <summary>
        /// Get the error message
        /// </summary>
        public override string Message
        {
            get { return this.m_Message; }
        }

        /// <summary>
        /// Get the error code
        /// </summary>
        public string ErrorCode
        {
            get { return this.m_ErrorCode; }
        }
    }
}
