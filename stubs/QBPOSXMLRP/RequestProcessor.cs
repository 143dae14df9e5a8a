// Stand-in for QuickBooks Point of Sale's request processor (the QBPOSXMLRP COM library), written
// from the program's calls. It keeps the company data as XML at the path given to BeginSession and
// answers qbposXML requests with the same record store as the QuickBooks Desktop stand-in.

using Interop.QBXMLRP2Lib;

namespace Interop.QBPOSXMLRPLib
{
    /// <summary>
    /// Opens sessions on a Point of Sale company file and answers qbposXML request sets.
    /// </summary>
    public class RequestProcessor
    {
        private readonly RequestProcessor2 m_Processor = new RequestProcessor2();

        /// <summary>
        /// Opens a session on the company file at the given path and returns its ticket.
        /// </summary>
        public string BeginSession(string companyFile)
        {
            return m_Processor.BeginSession(companyFile, QBFileMode.qbFileOpenDoNotCare);
        }

        /// <summary>
        /// Ends a session; unknown tickets are ignored.
        /// </summary>
        public void EndSession(string ticket)
        {
            m_Processor.EndSession(ticket);
        }

        /// <summary>
        /// Answers a QBPOSXML request set.
        /// </summary>
        public string ProcessRequest(string ticket, string request)
        {
            return RequestProcessor2.Process(ticket, request, "QBPOSXML");
        }
    }
}
