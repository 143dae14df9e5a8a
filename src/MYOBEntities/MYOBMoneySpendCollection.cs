/*
 * Holds MYOBMoneySpendEntry objects and adds a linear lookup that returns the first entry whose
 * ChequeNumber matches exactly, or null if none does.
 */
using System.Collections.ObjectModel;

namespace MYOBEntities
{
    public class MYOBMoneySpendCollection : System.Collections.ObjectModel.Collection<MYOBEntities.MYOBMoneySpendEntry>
    {
        public MYOBEntities.MYOBMoneySpendEntry FindMYOBMoneySpendEntry(string ChequeNumber)
        {
            foreach (MYOBEntities.MYOBMoneySpendEntry C in this)
            {
                if (C.ChequeNumber == ChequeNumber)
                    return C;
            }
            return null;
        }
    }

}
