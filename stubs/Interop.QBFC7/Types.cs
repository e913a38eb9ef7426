// Generated stand-in declarations of the QuickBooks SDK 7 (QBFC) interop: only what the client calls.
namespace Interop.QBFC7
{
    public enum ENConnectionType { ctUnknown, ctLocalQBD, ctRemoteQBD, ctLocalQBDLaunchUI, ctRemoteQBOE }
    public enum ENOpenMode { omSingleUser, omMultiUser, omDontCare }
    public enum ENRqOnError { roeStop, roeContinue, roeRollback }
    public enum ENDataExtType { detAMTTYPE, detDATETIMETYPE, detINTTYPE, detPERCENTTYPE, detPRICETYPE, detQUANTYPE, detSTR1024TYPE, detSTR255TYPE }
    public enum ENOtherDataExtType { odeNone, odeCompany }
    public enum ENOREntityRet { orerCustomerRet, orerEmployeeRet, orerOtherNameRet, orerVendorRet }
    public enum ENORItemRet { orirItemServiceRet, orirItemInventoryRet, orirItemNonInventoryRet, orirItemOtherChargeRet, orirItemInventoryAssemblyRet, orirItemFixedAssetRet, orirItemSubtotalRet, orirItemDiscountRet, orirItemPaymentRet, orirItemSalesTaxRet, orirItemSalesTaxGroupRet, orirItemGroupRet }
    public enum ENTxnType { ttARRefundCreditCard, ttBill, ttBillPaymentCheck, ttBillPaymentCreditCard, ttBuildAssembly, ttCharge, ttCheck, ttCreditCardCharge, ttCreditCardCredit, ttCreditMemo, ttDeposit, ttEstimate, ttInventoryAdjustment, ttInvoice, ttItemReceipt, ttJournalEntry, ttLiabilityAdjustment, ttPaycheck, ttPayrollLiabilityCheck, ttPurchaseOrder, ttReceivePayment, ttSalesOrder, ttSalesReceipt, ttSalesTaxPaymentCheck, ttTransfer, ttVendorCredit, ttYTDAdjustment }
    /// <summary>
    /// Unlike the QBFC interop, where a QuickBooks session manager creates the message set and each
    /// Append...Rq call adds a request to it and returns that request to be filled in, nothing here
    /// implements these interfaces, so no request built through them is ever sent to QuickBooks or
    /// answered with an IMsgSetResponse.
    /// </summary>
    public interface IMsgSetRequest
    {
        IRqAttributes Attributes { get; }
        string ToXMLString();
        ITransactionQuery AppendTransactionQueryRq();
        IEntityQuery AppendEntityQueryRq();
        IInvoiceQuery AppendInvoiceQueryRq();
        IEstimateQuery AppendEstimateQueryRq();
        IBuildAssemblyQuery AppendBuildAssemblyQueryRq();
        IBillPaymentCheckQuery AppendBillPaymentCheckQueryRq();
        IReceivePaymentQuery AppendReceivePaymentQueryRq();
        ISalesOrderQuery AppendSalesOrderQueryRq();
        IBillQuery AppendBillQueryRq();
        IPurchaseOrderQuery AppendPurchaseOrderQueryRq();
        ICheckQuery AppendCheckQueryRq();
        IInventoryAdjustmentQuery AppendInventoryAdjustmentQueryRq();
        ICreditCardChargeQuery AppendCreditCardChargeQueryRq();
        IDepositQuery AppendDepositQueryRq();
        IVendorCreditQuery AppendVendorCreditQueryRq();
        ISalesTaxPaymentCheckQuery AppendSalesTaxPaymentCheckQueryRq();
        ISalesReceiptQuery AppendSalesReceiptQueryRq();
        IItemReceiptQuery AppendItemReceiptQueryRq();
        IJournalEntryQuery AppendJournalEntryQueryRq();
        ICreditMemoQuery AppendCreditMemoQueryRq();
        IChargeQuery AppendChargeQueryRq();
        IARRefundCreditCardQuery AppendARRefundCreditCardQueryRq();
        IBillPaymentCreditCardQuery AppendBillPaymentCreditCardQueryRq();
        ICreditCardCreditQuery AppendCreditCardCreditQueryRq();
        ITimeTrackingQuery AppendTimeTrackingQueryRq();
        IToDoQuery AppendToDoQueryRq();
        IAccountQuery AppendAccountQueryRq();
        IVendorQuery AppendVendorQueryRq();
        IEmployeeQuery AppendEmployeeQueryRq();
        ICustomerQuery AppendCustomerQueryRq();
        IItemQuery AppendItemQueryRq();
        IDataExtDefDel AppendDataExtDefDelRq();
        IDataExtMod AppendDataExtModRq();
        IDataExtDefAdd AppendDataExtDefAddRq();
        IDataExtAdd AppendDataExtAddRq();
        ICompanyQuery AppendCompanyQueryRq();
        IHostQuery AppendHostQueryRq();
    }
    public interface IRqAttributes
    {
        ENRqOnError OnError { get; set; }
    }
    public interface IMsgSetResponse
    {
        IResponseList ResponseList { get; }
        string ToXMLString();
    }
    public interface IResponseList
    {
        int Count { get; }
        IResponse GetAt(int index);
    }
    public interface IResponse
    {
        int StatusCode { get; }
        string StatusMessage { get; }
        string StatusSeverity { get; }
        object Detail { get; }
    }
    public interface ICompanyRet : IQBBase
    {
        IQBStringType CompanyName { get; }
        IDataExtRetList DataExtRetList { get; }
    }
    public interface IDataExtRetList
    {
        int Count { get; }
        IDataExtRet GetAt(int index);
    }
    public interface IDataExtRet : IQBBase
    {
        IQBGUIDType OwnerID { get; }
        IQBStringType DataExtName { get; }
        IQBStringType DataExtValue { get; }
    }
    public interface IQBStringType
    {
        string GetValue();
        void SetValue(string val);
        bool IsEmpty();
    }
    public interface IQBGUIDType
    {
        string GetValue();
        void SetValue(string val);
        bool IsEmpty();
    }
    public interface IQBBase
    {
        string ToXMLString();
    }
    public interface IQBIDType
    {
        string GetValue();
        void SetValue(string val);
        bool IsEmpty();
    }
    public interface IQBDateType
    {
        System.DateTime GetValue();
        void SetValue(System.DateTime val);
        bool IsEmpty();
    }
    public interface IQBAmountType
    {
        double GetValue();
        void SetValue(double val);
        bool IsEmpty();
    }
    public interface IQBIntType
    {
        int GetValue();
        void SetValue(int val);
        bool IsEmpty();
    }
    public interface IQBBoolType
    {
        bool GetValue();
        void SetValue(bool val);
        bool IsEmpty();
    }
    public interface IQBBaseRef
    {
        IQBIDType ListID { get; }
        IQBStringType FullName { get; }
    }
    public interface IBSTRList
    {
        int Count { get; }
        string GetAt(int index);
        void Add(string val);
    }
    public interface IQBENOtherDataExtTypeType
    {
        ENOtherDataExtType GetValue();
        void SetValue(ENOtherDataExtType val);
    }
    public interface IQBENDataExtTypeType
    {
        ENDataExtType GetValue();
        void SetValue(ENDataExtType val);
    }
    public interface IBillRetList
    {
        int Count { get; }
        IBillRet GetAt(int index);
    }
    public interface IBillRet : IQBBase
    {
        IQBIDType TxnID { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef VendorRef { get; }
        IQBDateType TxnDate { get; }
        IQBAmountType AmountDue { get; }
    }
    public interface ICheckRetList
    {
        int Count { get; }
        ICheckRet GetAt(int index);
    }
    public interface ICheckRet : IQBBase
    {
        IQBIDType TxnID { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef PayeeEntityRef { get; }
        IQBDateType TxnDate { get; }
        IQBAmountType Amount { get; }
    }
    public interface ICreditCardChargeRetList
    {
        int Count { get; }
        ICreditCardChargeRet GetAt(int index);
    }
    public interface ICreditCardChargeRet : IQBBase
    {
        IQBIDType TxnID { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef PayeeEntityRef { get; }
        IQBDateType TxnDate { get; }
        IQBAmountType Amount { get; }
    }
    public interface ICreditCardCreditRetList
    {
        int Count { get; }
        ICreditCardCreditRet GetAt(int index);
    }
    public interface ICreditCardCreditRet : IQBBase
    {
        IQBIDType TxnID { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef PayeeEntityRef { get; }
        IQBDateType TxnDate { get; }
        IQBAmountType Amount { get; }
    }
    public interface ICreditMemoRetList
    {
        int Count { get; }
        ICreditMemoRet GetAt(int index);
    }
    public interface ICreditMemoRet : IQBBase
    {
        IQBIDType TxnID { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef CustomerRef { get; }
        IQBDateType TxnDate { get; }
        IQBAmountType TotalAmount { get; }
    }
    public interface ICustomerRet : IQBBase
    {
        IQBIDType ListID { get; }
        IQBIntType Sublevel { get; }
        IQBStringType Name { get; }
        IQBBaseRef ParentRef { get; }
        IQBStringType FullName { get; }
    }
    public interface ICustomerRetList
    {
        int Count { get; }
        ICustomerRet GetAt(int index);
    }
    public interface IDepositRetList
    {
        int Count { get; }
        IDepositRet GetAt(int index);
    }
    public interface IDepositRet : IQBBase
    {
        IQBIDType TxnID { get; }
        IQBBaseRef DepositToAccountRef { get; }
        IQBStringType Memo { get; }
        IQBDateType TxnDate { get; }
        IQBAmountType DepositTotal { get; }
    }
    public interface IEmployeeRet : IQBBase
    {
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }
    public interface IEmployeeRetList
    {
        int Count { get; }
        IEmployeeRet GetAt(int index);
    }
    public interface IEstimateRetList
    {
        int Count { get; }
        IEstimateRet GetAt(int index);
    }
    public interface IEstimateRet : IQBBase
    {
        IQBIDType TxnID { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef CustomerRef { get; }
        IQBDateType TxnDate { get; }
        IQBAmountType TotalAmount { get; }
    }
    public interface IInventoryAdjustmentRetList
    {
        int Count { get; }
        IInventoryAdjustmentRet GetAt(int index);
    }
    public interface IInventoryAdjustmentRet : IQBBase
    {
        IQBIDType TxnID { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef AccountRef { get; }
        IQBDateType TxnDate { get; }
    }
    public interface IInvoiceRetList
    {
        int Count { get; }
        IInvoiceRet GetAt(int index);
    }
    public interface IInvoiceRet : IQBBase
    {
        IQBIDType TxnID { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef CustomerRef { get; }
        IQBDateType TxnDate { get; }
        IQBAmountType Subtotal { get; }
    }
    public interface IORItemRetList
    {
        int Count { get; }
        IORItemRet GetAt(int index);
    }
    public interface IORItemRet : IQBBase
    {
        IItemServiceRet ItemServiceRet { get; }
        IItemInventoryRet ItemInventoryRet { get; }
        IItemNonInventoryRet ItemNonInventoryRet { get; }
        IItemInventoryAssemblyRet ItemInventoryAssemblyRet { get; }
        IItemOtherChargeRet ItemOtherChargeRet { get; }
        IItemDiscountRet ItemDiscountRet { get; }
        IItemSubtotalRet ItemSubtotalRet { get; }
        IItemGroupRet ItemGroupRet { get; }
        IItemPaymentRet ItemPaymentRet { get; }
        IItemSalesTaxRet ItemSalesTaxRet { get; }
        IItemSalesTaxGroupRet ItemSalesTaxGroupRet { get; }
        ENORItemRet ortype { get; }
    }
    public interface IItemReceiptRetList
    {
        int Count { get; }
        IItemReceiptRet GetAt(int index);
    }
    public interface IItemReceiptRet : IQBBase
    {
        IQBDateType TxnDate { get; }
        IQBAmountType TotalAmount { get; }
        IQBIDType TxnID { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef VendorRef { get; }
    }
    public interface IJournalEntryRetList
    {
        int Count { get; }
        IJournalEntryRet GetAt(int index);
    }
    public interface IJournalEntryRet : IQBBase
    {
        IQBDateType TxnDate { get; }
        IQBIDType TxnID { get; }
        IQBStringType RefNumber { get; }
        IQBStringType Memo { get; }
    }
    public interface IPurchaseOrderRetList
    {
        int Count { get; }
        IPurchaseOrderRet GetAt(int index);
    }
    public interface IPurchaseOrderRet : IQBBase
    {
        IQBDateType TxnDate { get; }
        IQBAmountType TotalAmount { get; }
        IQBIDType TxnID { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef VendorRef { get; }
    }
    public interface IReceivePaymentRetList
    {
        int Count { get; }
        IReceivePaymentRet GetAt(int index);
    }
    public interface IReceivePaymentRet : IQBBase
    {
        IQBDateType TxnDate { get; }
        IQBAmountType TotalAmount { get; }
        IQBIDType TxnID { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef CustomerRef { get; }
    }
    public interface ISalesOrderRetList
    {
        int Count { get; }
        ISalesOrderRet GetAt(int index);
    }
    public interface ISalesOrderRet : IQBBase
    {
        IQBAmountType TotalAmount { get; }
        IQBDateType TxnDate { get; }
        IQBIDType TxnID { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef CustomerRef { get; }
    }
    public interface ISalesReceiptRetList
    {
        int Count { get; }
        ISalesReceiptRet GetAt(int index);
    }
    public interface ISalesReceiptRet : IQBBase
    {
        IQBDateType TxnDate { get; }
        IQBAmountType TotalAmount { get; }
        IQBIDType TxnID { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef CustomerRef { get; }
    }
    public interface ISalesTaxPaymentCheckRetList
    {
        int Count { get; }
        ISalesTaxPaymentCheckRet GetAt(int index);
    }
    public interface ISalesTaxPaymentCheckRet : IQBBase
    {
        IQBAmountType Amount { get; }
        IQBDateType TxnDate { get; }
        IQBIDType TxnID { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef PayeeEntityRef { get; }
    }
    public interface IToDoRetList
    {
        int Count { get; }
        IToDoRet GetAt(int index);
    }
    public interface IToDoRet : IQBBase
    {
        IQBDateType ReminderDate { get; }
        IQBIDType ListID { get; }
        IQBStringType Notes { get; }
    }
    public interface IVendorCreditRetList
    {
        int Count { get; }
        IVendorCreditRet GetAt(int index);
    }
    public interface IVendorCreditRet : IQBBase
    {
        IQBDateType TxnDate { get; }
        IQBAmountType CreditAmount { get; }
        IQBIDType TxnID { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef VendorRef { get; }
        IQBStringType Memo { get; }
    }
    public interface IVendorRetList
    {
        int Count { get; }
        IVendorRet GetAt(int index);
    }
    public interface IVendorRet : IQBBase
    {
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }
    public interface IOREntityRet : IQBBase
    {
        ICustomerRet CustomerRet { get; }
        IEmployeeRet EmployeeRet { get; }
        IVendorRet VendorRet { get; }
        IOtherNameRet OtherNameRet { get; }
        ENOREntityRet ortype { get; }
    }
    public interface ITransactionRet : IQBBase
    {
        IQBENTxnTypeType TxnType { get; }
        IQBStringType RefNumber { get; }
        IQBDateType TxnDate { get; }
        IQBBaseRef EntityRef { get; }
    }
    public interface ITransactionQuery
    {
        IORTransactionQuery ORTransactionQuery { get; }
    }
    public interface IEntityQuery
    {
        IORListQuery ORListQuery { get; }
    }
    public interface IInvoiceQuery
    {
        IORInvoiceQuery ORInvoiceQuery { get; }
    }
    public interface IEstimateQuery
    {
        IORTxnQuery ORTxnQuery { get; }
    }
    public interface IBuildAssemblyQuery
    {
        IORBuildAssemblyQuery ORBuildAssemblyQuery { get; }
    }
    public interface IBillPaymentCheckQuery
    {
        IORTxnQuery ORTxnQuery { get; }
    }
    public interface IReceivePaymentQuery
    {
        IORTxnQuery ORTxnQuery { get; }
    }
    public interface ISalesOrderQuery
    {
        IORTxnNoAccountQuery ORTxnNoAccountQuery { get; }
    }
    public interface IBillQuery
    {
        IORBillQuery ORBillQuery { get; }
    }
    public interface IPurchaseOrderQuery
    {
        IORTxnQuery ORTxnQuery { get; }
    }
    public interface ICheckQuery
    {
        IORTxnQuery ORTxnQuery { get; }
    }
    public interface IInventoryAdjustmentQuery
    {
        IORInventoryAdjustmentQuery ORInventoryAdjustmentQuery { get; }
    }
    public interface ICreditCardChargeQuery
    {
        IORTxnQuery ORTxnQuery { get; }
    }
    public interface IDepositQuery
    {
        IORDepositQuery ORDepositQuery { get; }
    }
    public interface IVendorCreditQuery
    {
        IORTxnQuery ORTxnQuery { get; }
    }
    public interface ISalesTaxPaymentCheckQuery
    {
        IORSalesTaxPaymentCheckQuery ORSalesTaxPaymentCheckQuery { get; }
    }
    public interface ISalesReceiptQuery
    {
        IORTxnQuery ORTxnQuery { get; }
    }
    public interface IItemReceiptQuery
    {
        IORTxnQuery ORTxnQuery { get; }
    }
    public interface IJournalEntryQuery
    {
        IORTxnQuery ORTxnQuery { get; }
    }
    public interface ICreditMemoQuery
    {
        IORTxnQuery ORTxnQuery { get; }
    }
    public interface IChargeQuery
    {
        IORChargeTxnQuery ORChargeTxnQuery { get; }
    }
    public interface IARRefundCreditCardQuery
    {
        IORTxnQuery ORTxnQuery { get; }
    }
    public interface IBillPaymentCreditCardQuery
    {
        IORTxnQuery ORTxnQuery { get; }
    }
    public interface ICreditCardCreditQuery
    {
        IORTxnQuery ORTxnQuery { get; }
    }
    public interface ITimeTrackingQuery
    {
        IORTimeTrackingTxnQuery ORTimeTrackingTxnQuery { get; }
    }
    public interface IToDoQuery
    {
        IORToDoListQuery ORToDoListQuery { get; }
    }
    public interface IAccountQuery
    {
        IORAccountListQuery ORAccountListQuery { get; }
    }
    public interface IVendorQuery
    {
        IORVendorListQuery ORVendorListQuery { get; }
    }
    public interface IEmployeeQuery
    {
        IORListQuery ORListQuery { get; }
    }
    public interface ICustomerQuery
    {
        IORCustomerListQuery ORCustomerListQuery { get; }
    }
    public interface IItemQuery
    {
        IORListQuery ORListQuery { get; }
    }
    public interface IDataExtDefDel
    {
        IQBGUIDType OwnerID { get; }
        IQBStringType DataExtName { get; }
    }
    public interface IDataExtMod
    {
        IQBGUIDType OwnerID { get; }
        IQBStringType DataExtName { get; }
        IQBStringType DataExtValue { get; }
        IORListTxn ORListTxn { get; }
    }
    public interface IDataExtDefAdd
    {
        IQBGUIDType OwnerID { get; }
        IQBStringType DataExtName { get; }
        IQBENDataExtTypeType DataExtType { get; }
        IENAssignToObjectList AssignToObjectList { get; }
    }
    public interface IDataExtAdd
    {
        IQBGUIDType OwnerID { get; }
        IQBStringType DataExtName { get; }
        IQBStringType DataExtValue { get; }
        IORListTxnWithMacro ORListTxnWithMacro { get; }
    }
    public interface ICompanyQuery
    {
        IBSTRList OwnerIDList { get; }
    }
    public interface IHostQuery
    {
    }
    public interface IHostRet : IQBBase
    {
        IBSTRList SupportedQBXMLVersionList { get; }
    }
    public interface IOtherNameRet : IQBBase
    {
        IQBStringType Name { get; }
    }
    public interface IItemServiceRet : IQBBase
    {
        IQBIntType Sublevel { get; }
        IQBBaseRef ParentRef { get; }
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }
    public interface IItemInventoryRet : IQBBase
    {
        IQBIntType Sublevel { get; }
        IQBBaseRef ParentRef { get; }
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }
    public interface IItemNonInventoryRet : IQBBase
    {
        IQBIntType Sublevel { get; }
        IQBBaseRef ParentRef { get; }
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }
    public interface IItemInventoryAssemblyRet : IQBBase
    {
        IQBIntType Sublevel { get; }
        IQBBaseRef ParentRef { get; }
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }
    public interface IItemOtherChargeRet : IQBBase
    {
        IQBIntType Sublevel { get; }
        IQBBaseRef ParentRef { get; }
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }
    public interface IItemDiscountRet : IQBBase
    {
        IQBIntType Sublevel { get; }
        IQBBaseRef ParentRef { get; }
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }
    public interface IItemSubtotalRet : IQBBase
    {
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }
    public interface IItemGroupRet : IQBBase
    {
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }
    public interface IItemPaymentRet : IQBBase
    {
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }
    public interface IItemSalesTaxRet : IQBBase
    {
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }
    public interface IItemSalesTaxGroupRet : IQBBase
    {
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
    }
    public interface IORTransactionQuery
    {
        IBSTRList TxnIDList { get; }
        ITransactionFilter TransactionFilter { get; }
    }
    public interface IORListQuery
    {
        IBSTRList ListIDList { get; }
    }
    public interface IORInvoiceQuery
    {
        IBSTRList TxnIDList { get; }
        IInvoiceFilter InvoiceFilter { get; }
    }
    public interface IORTxnQuery
    {
        IBSTRList TxnIDList { get; }
        ITxnFilter TxnFilter { get; }
    }
    public interface IORBuildAssemblyQuery
    {
        IBSTRList TxnIDList { get; }
        IBuildAssemblyFilter BuildAssemblyFilter { get; }
    }
    public interface IORTxnNoAccountQuery
    {
        IBSTRList TxnIDList { get; }
        ITxnFilterNoAccount TxnFilterNoAccount { get; }
    }
    public interface IORBillQuery
    {
        IBSTRList TxnIDList { get; }
        IBillFilter BillFilter { get; }
    }
    public interface IORInventoryAdjustmentQuery
    {
        IBSTRList TxnIDList { get; }
        ITxnFilterWithItemFilter TxnFilterWithItemFilter { get; }
    }
    public interface IORDepositQuery
    {
        IBSTRList TxnIDList { get; }
        IDepositFilter DepositFilter { get; }
    }
    public interface IORSalesTaxPaymentCheckQuery
    {
        IBSTRList TxnIDList { get; }
        ITxnFilterWithItemFilter TxnFilterWithItemFilter { get; }
    }
    public interface IORChargeTxnQuery
    {
        IBSTRList TxnIDList { get; }
        IChargeFilter ChargeFilter { get; }
    }
    public interface IORTimeTrackingTxnQuery
    {
        IBSTRList TxnIDList { get; }
        ITimeTrackingTxnFilter TimeTrackingTxnFilter { get; }
    }
    public interface IORToDoListQuery
    {
        IBSTRList ListIDList { get; }
    }
    public interface IORAccountListQuery
    {
        IBSTRList ListIDList { get; }
    }
    public interface IORVendorListQuery
    {
        IBSTRList ListIDList { get; }
    }
    public interface IORCustomerListQuery
    {
        IBSTRList ListIDList { get; }
    }
    public interface IORListTxn
    {
        IQBENOtherDataExtTypeType OtherDataExtType { get; }
    }
    public interface IORListTxnWithMacro
    {
        IQBENOtherDataExtTypeType OtherDataExtType { get; }
    }
    public interface ITransactionFilter
    {
        ITransactionDateRangeFilter TransactionDateRangeFilter { get; }
    }
    public interface IInvoiceFilter
    {
        IORDateRangeFilter ORDateRangeFilter { get; }
    }
    public interface ITxnFilter
    {
        IORDateRangeFilter ORDateRangeFilter { get; }
    }
    public interface IBuildAssemblyFilter
    {
        IORDateRangeFilter ORDateRangeFilter { get; }
    }
    public interface ITxnFilterNoAccount
    {
        IORDateRangeFilter ORDateRangeFilter { get; }
    }
    public interface IBillFilter
    {
        IORDateRangeFilter ORDateRangeFilter { get; }
    }
    public interface ITxnFilterWithItemFilter
    {
        IORDateRangeFilter ORDateRangeFilter { get; }
    }
    public interface IDepositFilter
    {
        IORDateRangeFilter ORDateRangeFilter { get; }
    }
    public interface IChargeFilter
    {
        IORDateRangeFilter ORDateRangeFilter { get; }
    }
    public interface ITimeTrackingTxnFilter
    {
        IORDateRangeFilter ORDateRangeFilter { get; }
    }
    public interface ITransactionDateRangeFilter
    {
        IORTransactionDateRangeFilter ORTransactionDateRangeFilter { get; }
    }
    public interface IORDateRangeFilter
    {
        ITxnDateRangeFilter TxnDateRangeFilter { get; }
    }
    public interface IORTransactionDateRangeFilter
    {
        ITxnDateRange TxnDateRange { get; }
    }
    public interface ITxnDateRangeFilter
    {
        IORTxnDateRangeFilter ORTxnDateRangeFilter { get; }
    }
    public interface ITxnDateRange
    {
        IQBDateType FromTxnDate { get; }
        IQBDateType ToTxnDate { get; }
    }
    public interface IORTxnDateRangeFilter
    {
        ITxnDateFilter TxnDateFilter { get; }
    }
    public interface ITxnDateFilter
    {
        IQBDateType FromTxnDate { get; }
        IQBDateType ToTxnDate { get; }
    }
    public interface IENAssignToObjectList
    {
        int Count { get; }
        void AddAsString(string val);
    }
    public interface IQBENTxnTypeType
    {
        ENTxnType GetValue();
        void SetValue(ENTxnType val);
    }
}
