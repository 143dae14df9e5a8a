/*
 * Keeps one lazily created, shared ImportVendorCreditClass instance that carries a public
 * isIgnoreAll flag.
 */
namespace DataProcessingBlocks
{
	public partial class ImportVendorCreditClass
	{
		private static ImportVendorCreditClass m_ImportVendorCreditClass;

		public bool isIgnoreAll;

		public ImportVendorCreditClass()
		{
		}

		/// <summary>
		/// Creates the instance on the first call and returns that same object afterwards, though
		/// the public constructor still permits separate instances.
		/// </summary>
		public static ImportVendorCreditClass GetInstance()
		{
			if (ImportVendorCreditClass.m_ImportVendorCreditClass == null)
			{
				ImportVendorCreditClass.m_ImportVendorCreditClass = new ImportVendorCreditClass();
			}
			return ImportVendorCreditClass.m_ImportVendorCreditClass;
		}
	}
}
