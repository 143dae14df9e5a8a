/*
 * Keeps OnlineCustomerQBEntry items in an ordered, indexable list, with add, insert and remove
 * taken from Collection.
 */
using OnlineDataProcessingsImportClass;

namespace OnlineDataProcessingsImportClass
{

    public class OnlineCustomerQBEntryCollection : global::System.Collections.ObjectModel.Collection<global::OnlineDataProcessingsImportClass.OnlineCustomerQBEntry>

    {


        /// <summary>
        /// Starts empty, and the inherited Collection accepts duplicate entries.
        /// </summary>
        public OnlineCustomerQBEntryCollection()

        {

        }


    }

}
