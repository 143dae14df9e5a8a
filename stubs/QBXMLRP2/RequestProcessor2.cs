// Stand-in for QuickBooks Desktop's request processor (the QBXMLRP2 COM library), written from
// the program's calls. No COM and no QuickBooks: sessions open a company file kept as XML at the
// path given to BeginSession, and every qbXML request is answered from the records stored there
// (see QBCompanyFile.cs).

using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Interop.QBXMLRP2Lib
{
    /// <summary>
    /// How BeginSession opens the company file. The stand-in opens the file the same way for
    /// every mode.
    /// </summary>
    public enum QBFileMode
    {
        qbFileOpenSingleUser,
        qbFileOpenMultiUser,
        qbFileOpenDoNotCare
    }

    /// <summary>
    /// Request processor: begins sessions on a company file and answers qbXML request sets.
    /// Sessions, iterators and the company files are shared by all instances, the way one running
    /// QuickBooks serves every connection; one lock serialises all calls.
    /// </summary>
    public class RequestProcessor2
    {
        #region Private Members

        /// <summary>Serialises every call of every instance (both workers of the program may call at once).</summary>
        private static readonly object s_Lock = new object();

        /// <summary>Open sessions: ticket -> company file path.</summary>
        private static readonly Dictionary<string, string> s_Sessions = new Dictionary<string, string>(StringComparer.Ordinal);

        /// <summary>Company file of the last BeginSession; used when BeginSession gets no path.</summary>
        private static string s_LastCompanyFile;

        private string m_AppID;
        private string m_AppName;

        #endregion

        #region Properties

        /// <summary>Gets the application ID given to OpenConnection.</summary>
        public string AppID
        {
            get { return m_AppID; }
        }

        /// <summary>Gets the application name given to OpenConnection.</summary>
        public string AppName
        {
            get { return m_AppName; }
        }

        #endregion

        #region Connection and Sessions

        /// <summary>
        /// Opens the connection. Only the names are kept; sessions do not require it.
        /// </summary>
        public void OpenConnection(string appID, string appName)
        {
            m_AppID = appID;
            m_AppName = appName;
        }

        /// <summary>
        /// Closes the connection. Open sessions stay valid until EndSession.
        /// </summary>
        public void CloseConnection()
        {
            m_AppID = null;
            m_AppName = null;
        }

        /// <summary>
        /// Begins a session on the company file at qbFile (created with an empty company when it
        /// does not exist) and returns a new ticket. An empty qbFile means the company file of the
        /// last session, as QuickBooks uses the file that is open.
        /// </summary>
        public string BeginSession(string qbFile, QBFileMode mode)
        {
            lock (s_Lock)
            {
                string path = string.IsNullOrWhiteSpace(qbFile) ? s_LastCompanyFile : qbFile.Trim();
                if (path == null)
                {
                    throw new Exception("Could not start QuickBooks. No company file was given and no company file is open.");
                }
                QBCompanyFile.Open(path);
                s_LastCompanyFile = path;
                string ticket = Guid.NewGuid().ToString("B").ToUpperInvariant();
                s_Sessions[ticket] = path;
                return ticket;
            }
        }

        /// <summary>
        /// Ends the session of the ticket. Null, unknown and already ended tickets are ignored.
        /// </summary>
        public void EndSession(string ticket)
        {
            lock (s_Lock)
            {
                if (ticket != null)
                {
                    s_Sessions.Remove(ticket);
                }
            }
        }

        #endregion

        #region Requests

        /// <summary>
        /// Answers a qbXML request set on the session's company file. The file is read again
        /// whenever it changed on disk, and written back when a request changed the records. Throws, as the COM library does, for
        /// an unknown ticket or text that is not a qbXML request set.
        /// </summary>
        public string ProcessRequest(string ticket, string qbXMLRequest)
        {
            return Process(ticket, qbXMLRequest, "QBXML");
        }

        /// <summary>
        /// Answers a request set whose root is rootName ("QBXML", or "QBPOSXML" for Point of
        /// Sale) with a response set of the same root.
        /// </summary>
        internal static string Process(string ticket, string qbXMLRequest, string rootName)
        {
            lock (s_Lock)
            {
                string path;
                if (ticket == null || !s_Sessions.TryGetValue(ticket, out path))
                {
                    throw new Exception("The ticket parameter is invalid. Begin a session first.");
                }
                XElement msgsRq = ParseRequest(qbXMLRequest, rootName);
                bool stopOnError = (string)msgsRq.Attribute("onError") != "continueOnError";
                QBCompanyFile company = QBCompanyFile.Open(path);
                company.PointOfSale = rootName == "QBPOSXML";
                List<XElement> replies = new List<XElement>();
                foreach (XElement request in msgsRq.Elements())
                {
                    XElement reply = Answer(company, request);
                    replies.Add(reply);
                    if (stopOnError && (string)reply.Attribute("statusSeverity") == "Error")
                    {
                        break;
                    }
                }
                if (company.Changed)
                {
                    company.Save();
                }
                else if (replies.Exists(r => (string)r.Attribute("statusSeverity") == "Error"))
                {
                    company.Forget();
                }
                return BuildResponse(replies, rootName);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Parses the request text and returns its QBXMLMsgsRq element.
        /// </summary>
        private static XElement ParseRequest(string qbXMLRequest, string rootName)
        {
            const string parseError = "QuickBooks found an error when parsing the provided XML text stream.";
            XDocument document;
            try
            {
                document = XDocument.Parse((qbXMLRequest ?? string.Empty).Trim());
            }
            catch (XmlException ex)
            {
                throw new Exception(parseError + " " + ex.Message, ex);
            }
            XElement msgsRq = document.Root == null || document.Root.Name.LocalName != rootName ? null : document.Root.Element(rootName + "MsgsRq");
            if (msgsRq == null)
            {
                throw new Exception(parseError + " The request has no " + rootName + "/" + rootName + "MsgsRq element.");
            }
            return msgsRq;
        }

        /// <summary>
        /// Answers one XxxRq element with its XxxRs element. Status attributes always come in the
        /// order requestID, statusCode, statusSeverity, statusMessage, then iterator attributes.
        /// </summary>
        private static XElement Answer(QBCompanyFile company, XElement request)
        {
            string name = request.Name.LocalName;
            string kind = name.EndsWith("Rq", StringComparison.Ordinal) ? name.Substring(0, name.Length - 2) : name;
            XElement response = new XElement(kind + "Rs");
            XAttribute requestID = request.Attribute("requestID");
            if (requestID != null)
            {
                response.Add(new XAttribute("requestID", requestID.Value));
            }
            QBReply reply;
            try
            {
                reply = Dispatch(company, kind, request);
            }
            catch (QBStatusException ex)
            {
                reply = new QBReply { Code = ex.Code, Severity = "Error", Message = ex.Message };
            }
            catch (Exception ex)
            {
                company.Forget();
                reply = new QBReply { Code = "-1", Severity = "Error", Message = "The request " + name + " could not be processed: " + ex.Message };
            }
            response.Add(new XAttribute("statusCode", reply.Code));
            response.Add(new XAttribute("statusSeverity", reply.Severity));
            response.Add(new XAttribute("statusMessage", reply.Message));
            response.Add(reply.Attributes);
            response.Add(reply.Rets);
            return response;
        }

        /// <summary>
        /// Routes a request by its name: the few special requests by name, every other one by its
        /// Add, Mod or Query ending, generic over the record type in front of it.
        /// </summary>
        private static QBReply Dispatch(QBCompanyFile company, string kind, XElement request)
        {
            switch (kind)
            {
                case "HostQuery":
                    return company.HostQuery();
                case "CompanyQuery":
                    return company.CompanyQuery();
                case "ListMerge":
                    return company.ListMerge(request);
                case "ClearedStatusMod":
                    return company.ClearedStatusMod(request.Element("ClearedStatusMod") ?? request);
                case "DataExtAdd":
                case "DataExtMod":
                    return company.DataExt(Body(request, kind), kind == "DataExtAdd");
                case "GeneralSummaryReportQuery":
                    return company.Report(request, false);
                case "GeneralDetailReportQuery":
                    return company.Report(request, true);
            }
            if (kind.Length > 3 && kind.EndsWith("Add", StringComparison.Ordinal))
            {
                return company.Add(kind.Substring(0, kind.Length - 3), Body(request, kind));
            }
            if (kind.Length > 3 && kind.EndsWith("Mod", StringComparison.Ordinal))
            {
                return company.Mod(kind.Substring(0, kind.Length - 3), Body(request, kind));
            }
            if (kind.Length > 5 && kind.EndsWith("Query", StringComparison.Ordinal))
            {
                return company.Query(kind.Substring(0, kind.Length - 5), request);
            }
            throw new QBStatusException("-1", "Unknown request \"" + request.Name.LocalName + "\".");
        }

        /// <summary>
        /// Returns the XxxAdd / XxxMod element inside an XxxAddRq / XxxModRq.
        /// </summary>
        private static XElement Body(XElement request, string kind)
        {
            XElement body = request.Element(kind);
            if (body == null)
            {
                throw new QBStatusException("-1", "The request " + request.Name.LocalName + " has no " + kind + " element.");
            }
            return body;
        }

        /// <summary>
        /// Wraps the replies in the response envelope. The declaration is written exactly as
        /// QuickBooks writes it, since the export code joins iterator pages by text replacement.
        /// </summary>
        private static string BuildResponse(List<XElement> replies, string rootName)
        {
            StringBuilder text = new StringBuilder();
            text.Append("<?xml version=\"1.0\" ?>\n<" + rootName + ">\n<" + rootName + "MsgsRs>\n");
            foreach (XElement reply in replies)
            {
                text.Append(reply.ToString()).Append('\n');
            }
            text.Append("</" + rootName + "MsgsRs>\n</" + rootName + ">\n");
            return text.ToString();
        }

        #endregion
    }
}
