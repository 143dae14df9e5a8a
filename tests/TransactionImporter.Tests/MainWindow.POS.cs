using System.Windows.Forms;
using System.Xml;
using DataProcessingBlocks;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// The main window with QuickBooks Point of Sale chosen and a new POS company file open.
    /// </summary>
    internal sealed partial class MainWindow
    {
        public MainWindow(bool pointOfSale)
        {
            Form.Show();
            Control<RadioButton>(pointOfSale ? "radioButtonQBPOS" : "radioButtonQBDesktop").Checked = true;
            Form.OpenCompanyFile(CompanyFile);
        }

        /// <summary>
        /// Sends a qbposXML query to the open Point of Sale company file and returns the reply.
        /// </summary>
        public XmlDocument QueryPOS(string queryXml)
        {
            CommonUtilities common = CommonUtilities.GetInstance();
            XmlDocument reply = new XmlDocument();
            reply.LoadXml(common.QBPOSRequestProcessor.ProcessRequest(common.QBSessionTicket,
                "<?xml version=\"1.0\"?><?qbposxml version=\"3.0\"?><QBPOSXML><QBPOSXMLMsgsRq onError=\"stopOnError\">" + queryXml + "</QBPOSXMLMsgsRq></QBPOSXML>"));
            return reply;
        }
    }
}
