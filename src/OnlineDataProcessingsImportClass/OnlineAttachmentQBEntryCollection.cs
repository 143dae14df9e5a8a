/*
 * Holds OnlineAttachmentQBEntry items as an ordinary Collection with no added behavior.
 */
using System.Collections.ObjectModel;

namespace OnlineDataProcessingsImportClass
{
    public class OnlineAttachmentQBEntryCollection : Collection<OnlineAttachmentQBEntry>
    {


        public OnlineAttachmentQBEntryCollection() : base()
		{
		}
    }
}
