using System.Collections.ObjectModel;
namespace Streams {
public class QBItemDetails {}
public class QBPurchaseOrderCollection : Collection<QBPurchaseOrderList> {}
public class QBVendorCreditListCollection : Collection<VendorCreditList> {}
public class QBJournalEntryListCollection : Collection<JournalEntryList> {}
public class QBUnitOfMeasureListCollection : Collection<UnitOfMeasureList> {}
public class QBClassListCollection : Collection<ClassList> {}
public class QBVehicleListCollection : Collection<QBVehicleList> {}
public class QBOtherListCollection : Collection<OtherList> {}
public class QBItemGroupListCollection : Collection<ItemGroupList> {}
public class GeneralDetailReportCollection : Collection<GeneralDetailReport> {}
}
namespace QBPOSStreams {
public class POSDepartmentCollection : Collection<POSDepartmentList> {}
public class POSEmployeeCollection : Collection<POSEmployeeList> {}
}
