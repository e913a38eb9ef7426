using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Interop.QBFC7;
using PelvaVio.Client.QuickBooks.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Log;
using BelnoRen.Client;

namespace PelvaVio.Client.QuickBooks
{
	/// <summary>
	/// Supplies a way to retreive details about any QuickBooks element
	/// </summary>
	internal class QBDataAccess :
		IQBDataAccess, IDisposable
	{
		/// <summary>
		/// The finalizer passes false, but Close ignores that flag. It still ends the SDK session
		/// and releases the static lock if this instance holds it.
		/// </summary>
		~QBDataAccess()
		{
			Close(false);
		}

		#region IDisposable Members

		/// <summary>
		/// Disposes of this class
		/// </summary>
		public void Dispose()
		{
			// Close has no guard against a second call. After a first Close, _session is null and
			// _locked is false, so calling Dispose again does nothing.
			Close(true);
		}

		/// <summary>
		/// Teardown order matters: end the session, then close the connection, then release the
		/// shared lock. The lock is released last so no other instance can start a session while
		/// this one is still connected. _session is cleared only if both SDK calls succeed. If
		/// either throws, the error is logged and the lock is still released below.
		/// </summary>
		private void Close(bool disposing)
		{
			if (_session != null)
			{
				try
				{
					// EndSession comes before CloseConnection because a session is opened on top
					// of a connection. TryBeginSession opens them in the reverse order.
					_session.EndSession();
					_session.CloseConnection();
					_session = null;
				}
				catch (Exception e)
				{
					Logger.Warn("Error disposing of QBSessionManager", e);
				}
			}

			// _locked records whether this instance acquired __sessionLock. Without it, Close
			// would release a slot it never took, for example when the constructor failed
			// before or during WaitOne.
			if (_locked)
			{
				try
				{
					// A semaphore is not tied to a thread, so Dispose or the finalizer may release
					// it from any thread. Any error is logged and swallowed here so that disposal
					// always completes.
					__sessionLock.Release();
				}
				catch (Exception e)
				{
					Logger.Warn("Error in __sessionLock.Release()", e);
				}
				// Cleared even when Release failed, so a later Close never tries to release the lock
				// a second time.
				_locked = false;
			}
		}
		#endregion


		/// <summary>
		/// Creates a new QBDataAccess on a specified QuickBooks database with the given configuration
		/// </summary>
		/// <param name="dbfile">name of the db file</param>
		/// <param name="appId">app id to use with QuickBooks</param>
		/// <param name="appName">name of the application</param>
		/// <param name="connType">connection type</param>
		/// <param name="version">SDK version to use. If null, use the latest common between the client and the server.</param>
		internal QBDataAccess(string dbfile, string appId, string appName, ENConnectionType connType, ref QBVersion version)
		{
			// The constructor blocks until no other QBDataAccess in the process holds
			// __sessionLock. Because the lock is static, at most one instance can have a live
			// session at any time. Callers must Dispose each instance, or every later construction
			// waits indefinitely.
			_locked = false;
			// WaitOne is outside the try. If it throws, the lock was not taken, and the catch below
			// must not try to release it.
			__sessionLock.WaitOne();

			// From here on, any failure runs Close(true). Close ends a partial session and
			// releases the lock before the exception leaves the constructor, so a failed
			// construction never leaves the lock held.
			try
			{

				// mark lock as acquired
				_locked = true;

				// First attempt: open the named company file directly. An empty dbfile means "use
				// whatever company file is currently open".
				try
				{
					TryBeginSession(ref _session, dbfile, appId, appName, connType);
				}
				catch (COMException e)
				{
					// fix [#12050]
					// we use the following workaround to handle a common issue with QBFC:
					// https://developer.intuit.com/message/14032
					// If we fail and the user has no company open and (s)he provided one
					// then open QB's company, retrieve the filename and try again. otherwise
					// ignore whatever error we may have managed to trap

					if (string.IsNullOrEmpty(dbfile)) { throw; }

					// Fallback: reopen against the company file that is already open, passing an
					// empty file name. If this also fails, the first COMException is rethrown
					// rather than this one.
					try
					{
						TryBeginSession(ref _session, string.Empty, appId, appName, connType);
					}
					catch
					{
						// Rethrows the exception from the first attempt, not the one raised by
						// this retry.
						throw e;
					}


					// Requires an open session; the retry above has just created one.
					string companyFile = GetCompanyFileName(); // returns full path
					// The fallback session is kept only if both files exist and resolve to the
					// same full path, compared case-insensitively. For example, "Books.qbw"
					// resolved against the current directory and "C:\DATA\books.QBW" count as the
					// same file. Otherwise the original COMException is rethrown, and the outer
					// catch closes the fallback session.
					if (!File.Exists(companyFile) || !File.Exists(dbfile) ||
						 !StringComparer.OrdinalIgnoreCase.Equals(
							// get full path, in case they are relative
							Path.GetFullPath(companyFile), Path.GetFullPath(dbfile)))
					{
						// ignore the error if we are unable to complete the second call for
						// whatever reason
						throw;
					}
				}


				// Handle "fake" QBDataAccess for merge tool
				if (version != null)
				{
					// A version supplied by the caller is used as-is, and no host query is sent.
					// The caller is then responsible for that version being one the server
					// accepts.
					_sdkVersion = version;
				}
				else
				{
					// determines what SDK version the server can handle
					GetBackendSdkVersion();
					// Passes the negotiated version back through the ref parameter. A caller can
					// store it and supply it next time to skip the host query.
					version = _sdkVersion;
				}
			}
			catch
			{
				// Close(true) releases the lock because _locked was set right after WaitOne.
				Close(true);
				throw;
			}
		}

		/// <summary>
		/// Begin the session and handle the RequestDenied exception itself
		/// </summary>
		/// <param name="session">Variable where to store connection</param>
		/// <param name="dbfile">File name</param>
		/// <param name="appId">App Id</param>
		/// <param name="appName">App ID</param>
		/// <param name="connType">Connection Type</param>
		private static void TryBeginSession(ref QBSessionManager session, string dbfile, string appId, string appName, ENConnectionType connType)
		{
			// The session is stored in the ref variable before opening. If OpenConnection2 or
			// BeginSession throws, the catch can still close whatever connection was made.
			try
			{
				session = new QBSessionManager();
				session.OpenConnection2(appId, appName, connType);
				// omDontCare accepts whichever open mode the company file is already in. Paired
				// with an empty file name, it attaches to the company currently open in
				// QuickBooks.
				session.BeginSession(dbfile, ENOpenMode.omDontCare);
			}
			catch
			{
				// clean up our garbage if this is QB's fault
				try { session.CloseConnection(); }
				catch { }
				// On failure the caller's variable is always left null, never pointing at a
				// half-open manager. Close relies on this when it checks _session for null. If the
				// constructor itself threw, CloseConnection fails on null and that exception is
				// swallowed.
				session = null;
				throw;
			}
		}

		/// <summary>
		/// Get the coresponding QB object for the given arguments
		/// </summary>
		/// <param name="id">id of an EntityList object</param>
		/// <param name="type">type of the object</param>
		/// <returns>the object or null</returns>
		public IMsgSetResponse GetDetails(string id, string type)
		{
			// The log context is disposed before either return, so the unknown-type path below is
			// logged too.
			using (ILogContext logCtx = Logger.Start("GetDetails: {0}({1})", type, id))
			{
				// QBW_LATENCY is read once per process. Zero or a negative value means no delay; a
				// positive value is a sleep in milliseconds added to every lookup.
				if (QBW_LATENCY > 0)
				{
					Thread.Sleep(QBW_LATENCY);
				}

				// Matching is exact and case-sensitive. Any type not listed falls out of the
				// switch, and the method returns null. Every Item subtype shares one generic item
				// query.
				switch (type)
				{
					// The id is ignored for "Home"; the whole company record is returned.
					case "Home": return GetCompany();
					case "Vendor": return GetVendor(id);
					case "Employee": return GetEmployee(id);
					case "Customer": return GetCustomer(id);
					case "Invoice": return GetInvoice(id);
					case "Estimate": return GetEstimate(id);
					case "BillPaymentCheck": return GetBillPaymentCheck(id);
					case "ReceivePayment": return GetReceivePayment(id);
					case "BuildAssembly": return GetBuildAssembly(id);
					case "SalesOrder": return GetSalesOrder(id);
					case "Bill": return GetBill(id);
					case "PurchaseOrder": return GetPurchaseOrder(id);
					case "Check": return GetCheck(id);
					case "InventoryAdjustment": return GetInventoryAdjustment(id);
					case "CreditCardCharge": return GetCreditCardCharge(id);
					case "Deposit": return GetDeposit(id);
					case "VendorCredit": return GetVendorCredit(id);
					case "SalesTaxPaymentCheck": return GetSalesTaxPaymentCheck(id);
					case "SalesReceipt": return GetSalesReceipt(id);
					case "ItemReceipt": return GetItemReceipt(id);
					case "JournalEntry": return GetJournalEntry(id);
					case "CreditMemo": return GetCreditMemo(id);
					case "Charge": return GetCharge(id);
					case "ARRefundCreditCard": return GetARRefundCreditCard(id);
					case "BillPaymentCreditCard": return GetBillPaymentCreditCard(id);
					case "CreditCardCredit": return GetCreditCardCredit(id);
					case "TimeTracking": return GetTimeTracking(id);
					case "Account": return GetAccount(id);
					case "ToDo": return GetToDo(id);
					case "ItemService":
					case "ItemInventory":
					case "ItemNonInventory":
					case "ItemInventoryAssembly":
					case "ItemOtherCharge":
					case "ItemSubtotal":
					case "ItemGroup":
					case "ItemDiscount":
					case "ItemPayment":
					case "ItemSalesTax":
					case "ItemSalesTaxGroup":
						return GetItem(id);
				}
			}
			// Reached only for an unrecognised type. No request is sent in that case.
			return null;
		}

		/// <summary>
		/// Query for an individual ToDo
		/// </summary>
		/// <param name="id">the id of the ToDo in question</param>
		/// <returns>an ItemToDoRet with the details of the ToDo</returns>
		private IMsgSetResponse GetToDo(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IToDoQuery query = request.AppendToDoQueryRq();
			// Every single-record lookup below follows the same shape: one query, one id, and the
			// full response set is returned after the status check. An empty or null id is still
			// added here. Only the filtered overloads further down skip an empty id.
			query.ORToDoListQuery.ListIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual Acccount
		/// </summary>
		/// <param name="id">the id of the Account in question</param>
		/// <returns>an AccountRet with the details of the Account</returns>
		private IMsgSetResponse GetAccount(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IAccountQuery query = request.AppendAccountQueryRq();
			query.ORAccountListQuery.ListIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual vendor
		/// </summary>
		/// <param name="id">the id of the Vendor in question</param>
		/// <returns>an EntityRoleVendorRet with the details about the Vendor</returns>
		private IMsgSetResponse GetVendor(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IVendorQuery query = request.AppendVendorQueryRq();
			query.ORVendorListQuery.ListIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual employee
		/// </summary>
		/// <param name="id">the id of the Employee in question</param>
		/// <returns>an EntityRoleEmployeeRet with the details about the Employee</returns>
		private IMsgSetResponse GetEmployee(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IEmployeeQuery query = request.AppendEmployeeQueryRq();
			// Employee and Item queries put the id in ORListQuery, not a type-specific Or-list
			// like the other list queries. The property names must match the QBFC interface for
			// each query.
			query.ORListQuery.ListIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual customer
		/// </summary>
		/// <param name="id">the id of the Customer in question</param>
		/// <returns>an EntityRoleCustomerRet with the details about the Customer</returns>
		private IMsgSetResponse GetCustomer(string id)
		{
			IMsgSetRequest request = CreateRequest();
			ICustomerQuery query = request.AppendCustomerQueryRq();
			query.ORCustomerListQuery.ListIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual invoice
		/// </summary>
		/// <param name="id">the id of the Invoice in question</param>
		/// <returns>an TxnRoleInvoiceRet with the details about the Invoice</returns>
		private IMsgSetResponse GetInvoice(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IInvoiceQuery query = request.AppendInvoiceQueryRq();
			query.ORInvoiceQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual estimate
		/// </summary>
		/// <param name="id">the id of the estimate in question</param>
		/// <returns>an TxnRoleEstimateRet with the details about the estimate</returns>
		private IMsgSetResponse GetEstimate(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IEstimateQuery query = request.AppendEstimateQueryRq();
			query.ORTxnQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual build-assembly
		/// </summary>
		/// <param name="id">the id of the BuildAssembly in question</param>
		/// <returns>an TxnRoleBuildAssemblyRet with the details about the BuildAssembly</returns>
		private IMsgSetResponse GetBuildAssembly(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IBuildAssemblyQuery query = request.AppendBuildAssemblyQueryRq();
			query.ORBuildAssemblyQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual bill payement check
		/// </summary>
		/// <param name="id">the id of the payement check in question</param>
		/// <returns>an TxnRoleBillPaymentCheckRet with the details about the payement check</returns>
		private IMsgSetResponse GetBillPaymentCheck(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IBillPaymentCheckQuery query = request.AppendBillPaymentCheckQueryRq();
			query.ORTxnQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual receive payement
		/// </summary>
		/// <param name="id">the id of the receive payement in question</param>
		/// <returns>an TxnRoleReceivePaymentRet with the details about the receive payement</returns>
		private IMsgSetResponse GetReceivePayment(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IReceivePaymentQuery query = request.AppendReceivePaymentQueryRq();
			query.ORTxnQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual Sales order
		/// </summary>
		/// <param name="id">the id of the sales order in question</param>
		/// <returns>an TxnRoleSalesOrderRet with the details about the sales order</returns>
		private IMsgSetResponse GetSalesOrder(string id)
		{
			IMsgSetRequest request = CreateRequest();
			ISalesOrderQuery query = request.AppendSalesOrderQueryRq();
			// Sales orders use the no-account variant of the transaction query, so the id goes
			// into ORTxnNoAccountQuery.
			query.ORTxnNoAccountQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual Bill
		/// </summary>
		/// <param name="id">the id of the Bill</param>
		/// <returns>an TxnRoleBillRet with the details about the Bill</returns>
		private IMsgSetResponse GetBill(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IBillQuery query = request.AppendBillQueryRq();
			query.ORBillQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual Purchase Order
		/// </summary>
		/// <param name="id">the id of the purchase order</param>
		/// <returns>an TxnRolePurchaseOrderRet with the details about the purchase order</returns>
		private IMsgSetResponse GetPurchaseOrder(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IPurchaseOrderQuery query = request.AppendPurchaseOrderQueryRq();
			query.ORTxnQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual Check
		/// </summary>
		/// <param name="id">the id of the Check</param>
		/// <returns>an TxnRoleCheckRet with the details about the check</returns>
		private IMsgSetResponse GetCheck(string id)
		{
			IMsgSetRequest request = CreateRequest();
			ICheckQuery query = request.AppendCheckQueryRq();
			query.ORTxnQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual Inventory Adustment
		/// </summary>
		/// <param name="id">the id of the Inventory Adjustment</param>
		/// <returns>an TxnRoleInventoryAdjustmentRet with the details about the Inventory Adjustment</returns>
		private IMsgSetResponse GetInventoryAdjustment(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IInventoryAdjustmentQuery query = request.AppendInventoryAdjustmentQueryRq();
			query.ORInventoryAdjustmentQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual Crdit Card Charge
		/// </summary>
		/// <param name="id">the id of the Crdit Card Charge</param>
		/// <returns>an TxnRoleCreditCardChargeRet with the details about the Crdit Card Charge</returns>
		private IMsgSetResponse GetCreditCardCharge(string id)
		{
			IMsgSetRequest request = CreateRequest();
			ICreditCardChargeQuery query = request.AppendCreditCardChargeQueryRq();
			query.ORTxnQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual Deposit
		/// </summary>
		/// <param name="id">the id of the Deposit</param>
		/// <returns>an DepositRet with the details about the Deposit</returns>
		private IMsgSetResponse GetDeposit(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IDepositQuery query = request.AppendDepositQueryRq();
			query.ORDepositQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual vendor credit
		/// </summary>
		/// <param name="id">the id of the vendor credit in question</param>
		/// <returns>VendorCreditRet with the details of the vendor credit</returns>
		private IMsgSetResponse GetVendorCredit(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IVendorCreditQuery query = request.AppendVendorCreditQueryRq();
			query.ORTxnQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual SalesTaxPayment Check
		/// </summary>
		/// <param name="id">the id of the SalesTaxPayment Check</param>
		/// <returns>an TxnRoleSalesTaxPaymentCheckRet with the details about the SalesTaxPayment Check</returns>
		private IMsgSetResponse GetSalesTaxPaymentCheck(string id)
		{
			IMsgSetRequest request = CreateRequest();
			ISalesTaxPaymentCheckQuery query = request.AppendSalesTaxPaymentCheckQueryRq();
			query.ORSalesTaxPaymentCheckQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual Sales Receipt
		/// </summary>
		/// <param name="id">the id of the Sales Receipt</param>
		/// <returns>an TxnRoleSalesReceiptRet with the details about the Sales Receipt</returns>
		private IMsgSetResponse GetSalesReceipt(string id)
		{
			IMsgSetRequest request = CreateRequest();
			ISalesReceiptQuery query = request.AppendSalesReceiptQueryRq();
			query.ORTxnQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual Item Receipt
		/// </summary>
		/// <param name="id">the id of the Item Receipt</param>
		/// <returns>an TxnRoleItemReceiptRet with the details about the Item Receipt</returns>
		private IMsgSetResponse GetItemReceipt(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IItemReceiptQuery query = request.AppendItemReceiptQueryRq();
			query.ORTxnQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual Journal Entry
		/// </summary>
		/// <param name="id">the id of the Journal Entry</param>
		/// <returns>an TxnRoleJournalEntryRet with the details about the Journal Entry</returns>
		private IMsgSetResponse GetJournalEntry(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IJournalEntryQuery query = request.AppendJournalEntryQueryRq();
			query.ORTxnQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual Credit Memo
		/// </summary>
		/// <param name="id">the id of the Credit Memo</param>
		/// <returns>an TxnRoleCreditMemoRet with the details about the Credit Memo</returns>
		private IMsgSetResponse GetCreditMemo(string id)
		{
			IMsgSetRequest request = CreateRequest();
			ICreditMemoQuery query = request.AppendCreditMemoQueryRq();
			query.ORTxnQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual Charge
		/// </summary>
		/// <param name="id">the id of the Charge</param>
		/// <returns>an ReportTransactionChargeRet with the details about the Charge</returns>
		private IMsgSetResponse GetCharge(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IChargeQuery query = request.AppendChargeQueryRq();
			query.ORChargeTxnQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual ARRefundCreditCard
		/// </summary>
		/// <param name="id">the id of the ARRefundCreditCard</param>
		/// <returns>an TxnRoleARRefundCreditCardRet with the details about the ARRefundCreditCard</returns>
		private IMsgSetResponse GetARRefundCreditCard(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IARRefundCreditCardQuery query = request.AppendARRefundCreditCardQueryRq();
			query.ORTxnQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual BillPaymentCreditCard
		/// </summary>
		/// <param name="id">the id of the BillPaymentCreditCard</param>
		/// <returns>an TxnRoleBillPaymentCreditCardRet with the details about the BillPaymentCreditCard</returns>
		private IMsgSetResponse GetBillPaymentCreditCard(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IBillPaymentCreditCardQuery query = request.AppendBillPaymentCreditCardQueryRq();
			query.ORTxnQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual CreditCardCredit
		/// </summary>
		/// <param name="id">the id of the CreditCardCredit</param>
		/// <returns>an TxnRoleCreditCardCreditRet with the details about the CreditCardCredit</returns>
		private IMsgSetResponse GetCreditCardCredit(string id)
		{
			IMsgSetRequest request = CreateRequest();
			ICreditCardCreditQuery query = request.AppendCreditCardCreditQueryRq();
			query.ORTxnQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual Time Tracking
		/// </summary>
		/// <param name="id">the id of the TimeTracking</param>
		/// <returns>an TxnRoleTimeTrackingRet with the details about the TimeTracking</returns>
		private IMsgSetResponse GetTimeTracking(string id)
		{
			IMsgSetRequest request = CreateRequest();
			ITimeTrackingQuery query = request.AppendTimeTrackingQueryRq();
			query.ORTimeTrackingTxnQuery.TxnIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// Query for an individual Item
		/// </summary>
		/// <param name="id">the id of the Item</param>
		/// <returns>an TxnRoleItemRet with the details about the Item</returns>
		private IMsgSetResponse GetItem(string id)
		{
			IMsgSetRequest request = CreateRequest();
			IItemQuery query = request.AppendItemQueryRq();
			query.ORListQuery.ListIDList.Add(id);
			return DoFullRequests(request);
		}

		/// <summary>
		/// This function erases all fields for the specified owner ID and extension name.
		/// </summary>
		/// <param name="ownerId">ownerId</param>
		/// <param name="name">data name</param>
		public void DeletePrivateDataFromCompany(string ownerId, string name)
		{
			IMsgSetRequest request = CreateRequest();
			// roeStop makes QuickBooks process no further requests in the set after the first one
			// that fails.
			request.Attributes.OnError = ENRqOnError.roeStop;
			// Deleting the definition removes the field and the values stored under that owner and
			// name.
			IDataExtDefDel dataExtDel = request.AppendDataExtDefDelRq();
			dataExtDel.OwnerID.SetValue(ownerId);
			dataExtDel.DataExtName.SetValue(name);
			DoRequests(request);
		}

		/// <summary>
		/// Sets a private data on the company
		/// </summary>
		/// <param name="ownerId">ownerId</param>
		/// <param name="name">name</param>
		/// <param name="value">value</param>
		public void SetPrivateDataToCompany(string ownerId, string name, string value)
		{
			IMsgSetRequest request = CreateRequest();
			request.Attributes.OnError = ENRqOnError.roeStop;
			IDataExtMod mod = request.AppendDataExtModRq();
			mod.OwnerID.SetValue(ownerId);
			mod.DataExtName.SetValue(name);
			mod.DataExtValue.SetValue(value);
			// odeNone sets OtherDataExtType, the branch of ORListTxn for data not tied to a list
			// or transaction record, so the value goes on the company.
			mod.ORListTxn.OtherDataExtType.SetValue(ENOtherDataExtType.odeNone);
			DoRequests(request);
		}

		/// <summary>
		/// Add a public (all application) data to the company
		/// </summary>
		/// <param name="name">the name of the custom field</param>
		/// <param name="value">the value of the custom field</param>
		public void AddPublicDataToCompany(string name, string value)
		{
			// Public data are bound to ownerId = 0
			string ownerId = "0";

			try
			{
				IMsgSetRequest request = CreateRequest();
				request.Attributes.OnError = ENRqOnError.roeStop;

				// Two requests go in one set: the definition first, then the value. Because of
				// roeStop, if the definition already exists its add fails and the value add is
				// never processed.
				IDataExtDefAdd add = request.AppendDataExtDefAddRq();
				add.OwnerID.SetValue(ownerId);
				add.DataExtName.SetValue(name);
				add.DataExtType.SetValue(ENDataExtType.detSTR255TYPE);
				add.AssignToObjectList.AddAsString("Company");

				IDataExtAdd dataAdd = request.AppendDataExtAddRq();
				dataAdd.OwnerID.SetValue(ownerId);
				dataAdd.DataExtName.SetValue(name);
				dataAdd.DataExtValue.SetValue(value);
				dataAdd.ORListTxnWithMacro.OtherDataExtType.SetValue(ENOtherDataExtType.odeNone);

				// Any failure, including the definition already existing, is swallowed. When that
				// happens, no value is written.
				DoRequests(request);
			}
			catch (Exception)
			{
				// Public data may already exist we don't need to be too
				// strict here. Anyway the data is pushed to the login
				// session so the user won't notice.
				// No logging is required.
			}
		}

		/// <summary>
		/// Add private data to the company
		/// </summary>
		/// <param name="ownerId">specified owner id</param>
		/// <param name="name">the name of the custom field</param>
		/// <param name="value">the value of the custom field</param>
		public void AddPrivateDataToCompany(string ownerId, string name, string value)
		{
			// Same two-step request as the public case, with the caller's owner id.
			try
			{
				IMsgSetRequest request = CreateRequest();
				request.Attributes.OnError = ENRqOnError.roeStop;

				IDataExtDefAdd add = request.AppendDataExtDefAddRq();
				add.OwnerID.SetValue(ownerId);
				add.DataExtName.SetValue(name);
				add.DataExtType.SetValue(ENDataExtType.detSTR255TYPE);
				add.AssignToObjectList.AddAsString("Company");

				IDataExtAdd dataAdd = request.AppendDataExtAddRq();
				dataAdd.OwnerID.SetValue(ownerId);
				dataAdd.DataExtName.SetValue(name);
				dataAdd.DataExtValue.SetValue(value);
				dataAdd.ORListTxnWithMacro.OtherDataExtType.SetValue(ENOtherDataExtType.odeNone);

				// If the definition add fails, for example because the field exists, roeStop skips
				// the value add. The catch then overwrites the value with a modify request
				// instead. Any failure from that modify propagates to the caller.
				DoRequests(request);
			}
			catch (Exception)
			{
				// Data may already exist, set the value
				SetPrivateDataToCompany(ownerId, name, value);
			}
		}

		/// <summary>
		/// Get the name of the current company file
		/// </summary>
		/// <returns>the company file name or null if it fails - this is known to fail if QuickBooks does not have a file open and 
		/// open mode is dontcare</returns>
		public string GetCompanyFileName()
		{
			// Needs a live session; _session is null after Close. As the summary notes, the result
			// may be null when no company is open under omDontCare.
			return _session.GetCurrentCompanyFileName();
		}

		/// <summary>
		/// Gets the requested information from the QB SDK for the specified
		/// sub-user and company
		/// </summary>
		/// <param name="ownerId">the owner id for the sub-user, zero for public (all applications), GUID for private (current application in current user mode)</param>
		/// <returns></returns>
		public ICompanyRet GetCompany(string ownerId)
		{
			// Returns the detail of the first response only, cast to ICompanyRet. The owner id
			// limits which custom data fields come back with the company record.
			IMsgSetRequest request = CreateRequest();
			ICompanyQuery companyQuery = request.AppendCompanyQueryRq();
			companyQuery.OwnerIDList.Add(ownerId);

			return this.DoRequests<ICompanyRet>(request);

		}

		/// <summary>
		/// Gets the requested information about the company
		/// </summary>
		/// <returns>the company</returns>
		public IMsgSetResponse GetCompany()
		{
			IMsgSetRequest request = CreateRequest();
			// create an empty element to request ALL of the company:
			request.AppendCompanyQueryRq();
			return DoFullRequests(request);
		}

		/// <summary>
		/// Gets the SDK version that the server understands
		/// </summary>
		public QBVersion Version { get { return _sdkVersion; } }

		#region Lifecycle Support

		/// <summary>
		/// Creates a request with the appropriate version of the SDK
		/// </summary>
		/// <returns>returns an IMsgSetRequest object</returns>
		private IMsgSetRequest CreateRequest()
		{
			// Every request is built with the negotiated version. If the version is raised past
			// what the server reported, the SDK can reject the request set.
			return _session.CreateMsgSetRequest(QBEdition.GetEdition(Defaults.EDITION), _sdkVersion.Major, _sdkVersion.Minor);
		}

		/// <summary>
		/// Determines the highest SDK version supported by the server, capped at 7.0
		/// </summary>
		private void GetBackendSdkVersion()
		{
			// Version 2.0 is used here because _sdkVersion has not been negotiated yet. The host
			// query only has to be understood by the server, not use newer features.
			IMsgSetRequest request = _session.CreateMsgSetRequest(QBEdition.GetEdition(Defaults.EDITION), 2, 0);
			// Guards against the SDK returning no request object for this edition and version.
			CouldNotCreateMsgSetException.Assert(request != null);

			request.AppendHostQueryRq();
			IHostRet host = this.DoRequests<IHostRet>(request);

			// Picks the highest version the server lists, starting from the default QBVersion. For
			// example, a list of "1.0", "2.0", "6.0", "8.0" gives 8.0, and the check below caps it
			// to 7.0.
			IBSTRList supportedVersions = host.SupportedQBXMLVersionList;
			for (int ii = 0; ii < supportedVersions.Count; ii++)
			{
				QBVersion candidate = new QBVersion(supportedVersions.GetAt(ii));
				_sdkVersion = candidate.CompareTo(_sdkVersion) > 0 ? candidate : _sdkVersion;
			}

			// Capped at 7.0 because the requests are built through the QBFC7 interop, and a higher
			// major version would be requested from that interop.
			if (_sdkVersion.Major > 7)
			{
				_sdkVersion = new QBVersion("7.0");
			}
		}

		/// <summary>
		/// Do a request on the QBSDK and check the data
		/// </summary>
		/// <param name="request">an IMsgSetRequest</param>
		/// <returns>the detail of the request process</returns>
		private T DoRequests<T>(IMsgSetRequest request) where T : class, IQBBase
		{
			// Only the first response in the set is used, and its Detail is cast to T. A non-error
			// status with no Detail reaches the cast as null.
			IResponse response = DoRequests(request);

			return ParameterChecker.Cast<T>(response.Detail);
		}

		/// <summary>
		/// Do a request on the QBSDK and check the data
		/// </summary>
		/// <param name="request">an XMLMsgSetRequest</param>
		/// <returns>the detail of the request process</returns>
		private T DoRequests<T>(string request) where T : class, IQBBase
		{
			IResponse response = DoRequests(request);

			return ParameterChecker.Cast<T>(response.Detail);
		}

		/// <summary>
		/// Do a request on the QBSDK
		/// </summary>
		/// <param name="request">an IMsgSetRequest</param>
		/// <returns>the response of the request process</returns>
		private IResponse DoRequests(string request)
		{
			// Same handling as the IMsgSetRequest overload, but sends a raw qbXML string.
			return SafeGetResponse(_session.DoRequestsFromXMLString(request), 0);
		}

		/// <summary>
		/// Do a request on the QBSDK
		/// </summary>
		/// <param name="request">an IMsgSetRequest</param>
		/// <returns>the response of the request process</returns>
		private IResponse DoRequests(IMsgSetRequest request)
		{
			IMsgSetResponse response = _session.DoRequests(request);

			return SafeGetResponse(response, 0);
		}

		/// <summary>
		/// Do a request on the QBSDK and returns the entire data
		/// </summary>
		/// <param name="request">an IMsgSetRequest</param>
		/// <returns>The entire response of the request process</returns>
		private IMsgSetResponse DoFullRequests(IMsgSetRequest request)
		{
			// Unlike DoRequests, the whole response set is returned, so callers see every
			// response, not only the first.
			return CheckResponseStatus(_session.DoRequests(request));
		}

		/// <summary>
		/// Verify the status of the response
		/// </summary>
		/// <param name="response">an IMsgSetResponse to be checked</param>
		/// <returns>the response if ok</returns>
		private IMsgSetResponse CheckResponseStatus(IMsgSetResponse response)
		{
			// A null response set or a null entry fails as an invalid response, before any status
			// is read.
			InvalidResponseException.Assert(response != null);

			for (int ii = 0; ii < response.ResponseList.Count; ii++)
			{
				IResponse resp = response.ResponseList.GetAt(ii);

				InvalidResponseException.Assert(resp != null);

				// A non-zero status fails only when the severity is "ERROR", compared
				// case-insensitively via ToUpper. Warnings and informational statuses pass. For
				// example, a query that matches no records comes back with a non-zero status and
				// is treated as an empty result, not an exception.
				if (resp.StatusCode != 0)
				{
					ResponseErrorException.Assert(
						resp.StatusSeverity.ToUpper() != "ERROR", resp.StatusMessage);
				}
			}

			return response;
		}

		/// <summary>
		/// Get the reponse and checks its status
		/// </summary>
		/// <param name="response">an IMsgSetResponse to be checked</param>
		/// <param name="index">index starting from response 0</param>
		/// <returns>The response if ok</returns>
		private IResponse SafeGetResponse(IMsgSetResponse response, int index)
		{
			// Every response in the set is checked, not only the one at index. An error in a later
			// request still throws.
			CheckResponseStatus(response);

			// Guards against an out-of-range GetAt when the set has fewer responses than expected.
			InvalidResponseException.Assert(
					response.ResponseList.Count > index);

			return response.ResponseList.GetAt(index);
		}

		#endregion

		#region The following methods are used by QBDataAccess.Synch which replaces IQBDataAccess interface
		/// <summary>
		/// Get the coresponding QB object for the given arguments
		/// </summary>
		/// <param name="id">id of an EntityList object</param>
		/// <param name="type">type of the object</param>
		/// <returns>the object or null</returns>
		public IMsgSetResponse GetDetailsQBR(string id, string type)
		{
			// A default date info is passed, so no date filtering is applied. Whether ids are
			// empty decides between one record and all records.
			SVQBDateTimeInfo dateTimeInfo = new SVQBDateTimeInfo();

			return GetDetails(id, type, dateTimeInfo);
		}

		/// <summary>
		/// Gets the detail records for a certain transaction type
		/// </summary>
		/// <param name="id"></param>
		/// <param name="type"></param>
		/// <param name="dateTimeInfo"></param>
		/// <returns></returns>
		public IMsgSetResponse GetDetails(string id, string type, SVQBDateTimeInfo dateTimeInfo)
		{
			// Log label only. An empty or null id means every record of the type is queried,
			// except for "Home", where the id is never used.
			string idLogString = "All records";

			if (type == "Home")
			{
				// For the Company element we don't want a special
				// ID string
				idLogString = string.Empty;
			}
			else if (!string.IsNullOrEmpty(id))
			{
				// Otherwise, the ID is specific and should be used as the log string ID
				idLogString = id;
			}

			using (ILogContext logCtx = Logger.Start("GetDetails: {0}({1})", type, idLogString))
			{
				if (QBW_LATENCY > 0)
				{
					Thread.Sleep(QBW_LATENCY);
				}

				switch (type)
				{
					// "Entity", "Transaction" and "Item" are generic queries that span all
					// subtypes. With an empty id, they return every record of that kind.
					case "Entity": return GetEntity(id);
					// Transaction types take the date info. List types such as Vendor, Account and
					// Item take only the id.
					case "Transaction": return GetTransaction(id, dateTimeInfo);
					case "Item": return GetItem(id);
					case "Home": return GetCompany();
					case "Vendor": return GetVendor(id);
					case "Employee": return GetEmployee(id);
					case "Customer": return GetCustomer(id);
					case "Invoice": return GetInvoice(id, dateTimeInfo);
					case "Estimate": return GetEstimate(id, dateTimeInfo);
					case "BillPaymentCheck": return GetBillPaymentCheck(id, dateTimeInfo);
					case "ReceivePayment": return GetReceivePayment(id, dateTimeInfo);
					case "BuildAssembly": return GetBuildAssembly(id, dateTimeInfo);
					case "SalesOrder": return GetSalesOrder(id, dateTimeInfo);
					case "Bill": return GetBill(id, dateTimeInfo);
					case "PurchaseOrder": return GetPurchaseOrder(id, dateTimeInfo);
					case "Check": return GetCheck(id, dateTimeInfo);
					case "InventoryAdjustment": return GetInventoryAdjustment(id, dateTimeInfo);
					case "CreditCardCharge": return GetCreditCardCharge(id, dateTimeInfo);
					case "Deposit": return GetDeposit(id, dateTimeInfo);
					case "VendorCredit": return GetVendorCredit(id, dateTimeInfo);
					case "SalesTaxPaymentCheck": return GetSalesTaxPaymentCheck(id, dateTimeInfo);
					case "SalesReceipt": return GetSalesReceipt(id, dateTimeInfo);
					case "ItemReceipt": return GetItemReceipt(id, dateTimeInfo);
					case "JournalEntry": return GetJournalEntry(id, dateTimeInfo);
					case "CreditMemo": return GetCreditMemo(id, dateTimeInfo);
					case "Charge": return GetCharge(id, dateTimeInfo);
					case "ARRefundCreditCard": return GetARRefundCreditCard(id, dateTimeInfo);
					case "BillPaymentCreditCard": return GetBillPaymentCreditCard(id, dateTimeInfo);
					case "CreditCardCredit": return GetCreditCardCredit(id, dateTimeInfo);
					case "TimeTracking": return GetTimeTracking(id, dateTimeInfo);
					case "Account": return GetAccount(id);
					case "ToDo": return GetToDo(id);
					case "ItemService":
					case "ItemInventory":
					case "ItemNonInventory":
					case "ItemInventoryAssembly":
					case "ItemOtherCharge":
					case "ItemSubtotal":
					case "ItemGroup":
					case "ItemDiscount":
					case "ItemPayment":
					case "ItemSalesTax":
					case "ItemSalesTaxGroup":
						return GetItem(id);
				}
			}

			// An unknown type sends no request and returns null.
			return null;
		}

		private IMsgSetResponse GetTransaction(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			ITransactionQuery query = request.AppendTransactionQueryRq();
			// With no id and no dates the query has no filter, so every transaction in the company
			// file is returned.
			if (!string.IsNullOrEmpty(id))
				query.ORTransactionQuery.TxnIDList.Add(id);
			// Either date bound may be set alone, giving an open-ended range. The generic
			// transaction query uses TxnDateRange, not the TxnDateFilter used by the typed queries
			// below.
			if (dtInfo.hasStartDate)
				query.ORTransactionQuery.TransactionFilter.TransactionDateRangeFilter.ORTransactionDateRangeFilter.TxnDateRange.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTransactionQuery.TransactionFilter.TransactionDateRangeFilter.ORTransactionDateRangeFilter.TxnDateRange.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetEntity(string id)
		{
			IMsgSetRequest request = CreateRequest();
			var query = request.AppendEntityQueryRq();
			// An empty id leaves the list unfiltered, so every entity is returned.
			if (!string.IsNullOrEmpty(id))
				query.ORListQuery.ListIDList.Add(id);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetInvoice(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			IInvoiceQuery query = request.AppendInvoiceQueryRq();
			// An id and a date range can both be set, because the code puts no exclusivity check
			// on the two branches of the Or-query. Whether QuickBooks accepts both together is
			// decided by the server, which reports the error in the response status.
			if (!string.IsNullOrEmpty(id))
				query.ORInvoiceQuery.TxnIDList.Add(id);
			// From and To bounds are set independently. Only start gives "from this date on"; only
			// end gives "up to this date".
			if (dtInfo.hasStartDate)
				query.ORInvoiceQuery.InvoiceFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORInvoiceQuery.InvoiceFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetEstimate(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			IEstimateQuery query = request.AppendEstimateQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORTxnQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetBuildAssembly(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			IBuildAssemblyQuery query = request.AppendBuildAssemblyQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORBuildAssemblyQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORBuildAssemblyQuery.BuildAssemblyFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORBuildAssemblyQuery.BuildAssemblyFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetBillPaymentCheck(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			IBillPaymentCheckQuery query = request.AppendBillPaymentCheckQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORTxnQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetReceivePayment(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			IReceivePaymentQuery query = request.AppendReceivePaymentQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORTxnQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetSalesOrder(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			ISalesOrderQuery query = request.AppendSalesOrderQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORTxnNoAccountQuery.TxnIDList.Add(id);
			// Sales orders use TxnFilterNoAccount, matching the no-account query used for their
			// ids.
			if (dtInfo.hasStartDate)
				query.ORTxnNoAccountQuery.TxnFilterNoAccount.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTxnNoAccountQuery.TxnFilterNoAccount.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetBill(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			IBillQuery query = request.AppendBillQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORBillQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORBillQuery.BillFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORBillQuery.BillFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetPurchaseOrder(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			IPurchaseOrderQuery query = request.AppendPurchaseOrderQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORTxnQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetCheck(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			ICheckQuery query = request.AppendCheckQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORTxnQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetInventoryAdjustment(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			IInventoryAdjustmentQuery query = request.AppendInventoryAdjustmentQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORInventoryAdjustmentQuery.TxnIDList.Add(id);
			// Inventory adjustments and sales tax payment checks take their dates through
			// TxnFilterWithItemFilter, not TxnFilter.
			if (dtInfo.hasStartDate)
				query.ORInventoryAdjustmentQuery.TxnFilterWithItemFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORInventoryAdjustmentQuery.TxnFilterWithItemFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetCreditCardCharge(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			ICreditCardChargeQuery query = request.AppendCreditCardChargeQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORTxnQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetDeposit(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			IDepositQuery query = request.AppendDepositQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORDepositQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORDepositQuery.DepositFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORDepositQuery.DepositFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetVendorCredit(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			IVendorCreditQuery query = request.AppendVendorCreditQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORTxnQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetSalesTaxPaymentCheck(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			ISalesTaxPaymentCheckQuery query = request.AppendSalesTaxPaymentCheckQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORSalesTaxPaymentCheckQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORSalesTaxPaymentCheckQuery.TxnFilterWithItemFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORSalesTaxPaymentCheckQuery.TxnFilterWithItemFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetSalesReceipt(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			ISalesReceiptQuery query = request.AppendSalesReceiptQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORTxnQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetItemReceipt(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			IItemReceiptQuery query = request.AppendItemReceiptQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORTxnQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetJournalEntry(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			IJournalEntryQuery query = request.AppendJournalEntryQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORTxnQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetCreditMemo(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			ICreditMemoQuery query = request.AppendCreditMemoQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORTxnQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetCharge(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			IChargeQuery query = request.AppendChargeQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORChargeTxnQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORChargeTxnQuery.ChargeFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORChargeTxnQuery.ChargeFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetARRefundCreditCard(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			IARRefundCreditCardQuery query = request.AppendARRefundCreditCardQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORTxnQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetBillPaymentCreditCard(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			IBillPaymentCreditCardQuery query = request.AppendBillPaymentCreditCardQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORTxnQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetCreditCardCredit(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			ICreditCardCreditQuery query = request.AppendCreditCardCreditQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORTxnQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		private IMsgSetResponse GetTimeTracking(string id, SVQBDateTimeInfo dtInfo)
		{
			IMsgSetRequest request = CreateRequest();
			ITimeTrackingQuery query = request.AppendTimeTrackingQueryRq();
			if (!string.IsNullOrEmpty(id))
				query.ORTimeTrackingTxnQuery.TxnIDList.Add(id);
			if (dtInfo.hasStartDate)
				query.ORTimeTrackingTxnQuery.TimeTrackingTxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(dtInfo.startDate);
			if (dtInfo.hasEndDate)
				query.ORTimeTrackingTxnQuery.TimeTrackingTxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(dtInfo.endDate);
			return DoFullRequests(request);
		}

		#endregion

		#region Fields

		/// <summary>
		/// Read once when the type is first used. A change to QBW_LATENCY takes effect only after a
		/// restart. The default of 0 means no delay.
		/// </summary>
		private static readonly int QBW_LATENCY = ServiceManager.Get<IConfigurationManagerEx>().GetAppProperty("QBW_LATENCY", 0);

		private static ILog Logger = LogManager.GetLogger();

		#endregion

		/// <summary>
		/// True only between a successful WaitOne in the constructor and the release in
		/// Close.
		/// </summary>
		private bool _locked;

		// the session with the SDK
		private QBSessionManager _session;
		// version of the SDK being used
		private QBVersion _sdkVersion = new QBVersion();
		/// <summary>
		/// Static, so it is shared by every instance in the process. It serialises whole sessions,
		/// from construction to Close, not individual requests.
		/// </summary>
		private static Semaphore __sessionLock = new Semaphore(1, 1);
	}
}
