/*
 * Gives a named, ordered collection of XeroPaySlipEntry items, with every list operation inherited
 * unchanged from Collection<T>.
 */
namespace DataProcessingBlocks
{
    public class XeroPaySlipEntryCollection  : System.Collections.ObjectModel.Collection<XeroPaySlipEntry>
    {
    }
}
