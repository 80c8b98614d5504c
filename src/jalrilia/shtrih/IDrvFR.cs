/*
 * Declares the late-bound COM contract for a fiscal-register driver: read-write properties
 * followed by commands that take no arguments and return an int. Because no command has
 * parameters, a caller sets inputs through properties first, then invokes the command, then reads
 * the properties it needs back. The Guid fixes the interface identity that COM registration and
 * hosts use.
 */
using System;
using System.Runtime.InteropServices;

namespace AgrDrv.jalrilia.shtrih
{
	/// <summary>
	/// Default COM interface of AgrDrvImpl. The host binds late, by name, so it is a dispatch
	/// interface and lists every public member of the class in the same order.
	/// </summary>
	[ComVisible(true)]
	[Guid("0946100B-448A-469C-B83A-756875D09986")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IDrvFR
	{
		int TaxType { get; set; }
		int WorkMode { get; set; }
		string ECRBuild { get; set; }
		string ECRSoftVersion { get; set; }
		string DriverVersion { get; set; }
		string UDescription { get; set; }
		string ResultCodeDescription { get; set; }
		int ResultCode { get; set; }
		int Password { get; set; }
		/// <summary>
		/// DateTime members cross COM as an OLE DATE variant, which carries date and time in one
		/// value; Date and Time are separate members of the same type.
		/// </summary>
		DateTime Date { get; set; }
		DateTime Time { get; set; }
		DateTime ECRSoftDate { get; set; }
		int ComNumber { get; set; }
		int BaudRate { get; set; }
		int Timeout { get; set; }
		string ComputerName { get; set; }
		int ProtocolType { get; set; }
		int ConnectionType { get; set; }
		int TCPPort { get; set; }
		string IPAddress { get; set; }
		/// <summary>
		/// Under IDispatch a bool travels as VARIANT_BOOL, where true is -1 rather than 1, so hosts
		/// comparing against 1 would misread it.
		/// </summary>
		bool UseIPAddress { get; set; }
		int RegistrationNumber { get; set; }
		int FNLifeState { get; set; }
		int FNCurrentDocument { get; set; }
		int FNDocumentData { get; set; }
		int FNSessionState { get; set; }
		int FNWarningFlags { get; set; }
		string SerialNumber { get; set; }
		int DocumentNumber { get; set; }
		int TableNumber { get; set; }
		int RowNumber { get; set; }
		int FieldNumber { get; set; }
		string ValueOfFieldString { get; set; }
		/// <summary>
		/// The field value is exposed twice, as text and as a 64-bit integer, so a caller can
		/// choose the representation that suits the field it addresses with TableNumber, RowNumber
		/// and FieldNumber.
		/// </summary>
		Int64 ValueOfFieldInteger { get; set; }
		/// <summary>
		/// Typed as object, this marshals as a VARIANT and can carry any automation type the host
		/// passes.
		/// </summary>
		object Value { get; set; }
		int ECRMode { get; set; }
		int MessageCount { get; set; }
		string StringForPrinting { get; set; }
		int PaymentItemSign { get; set; }
		int PaymentTypeSign { get; set; }
		int ECRAdvancedMode { get; set; }
		int CheckType { get; set; }
		/// <summary>
		/// decimal members marshal as VT_DECIMAL, which keeps money amounts exact instead of
		/// rounding them like the double TaxValue members.
		/// </summary>
		decimal Quantity { get; set; }
		decimal Price { get; set; }
		int Department { get; set; }
		int TagNumber { get; set; }
		int TagType { get; set; }
		string TagValueStr { get; set; }
		bool CutType { get; set; }
		bool Summ1Enabled { get; set; }
		decimal Summ1 { get; set; }
		decimal Summ2 { get; set; }
		decimal Summ3 { get; set; }
		decimal Summ4 { get; set; }
		decimal Summ5 { get; set; }
		decimal Summ6 { get; set; }
		decimal Summ7 { get; set; }
		decimal Summ8 { get; set; }
		decimal Summ9 { get; set; }
		decimal Summ10 { get; set; }
		decimal Summ11 { get; set; }
		decimal Summ12 { get; set; }
		decimal Summ13 { get; set; }
		decimal Summ14 { get; set; }
		decimal Summ15 { get; set; }
		decimal Summ16 { get; set; }
		int Tax1 { get; set; }
		bool TaxValueEnabled { get; set; }
		double TaxValue { get; set; }
		double TaxValue1 { get; set; }
		double TaxValue2 { get; set; }
		double TaxValue3 { get; set; }
		double TaxValue4 { get; set; }
		double TaxValue5 { get; set; }
		double TaxValue6 { get; set; }
		double TaxValue7 { get; set; }
		double TaxValue8 { get; set; }
		double TaxValue9 { get; set; }
		double TaxValue10 { get; set; }
		double TaxValue11 { get; set; }
		double TaxValue12 { get; set; }
		bool UseReceiptRibbon { get; set; }
		bool UseJournalRibbon { get; set; }
		bool DelayedPrint { get; set; }

		/// <summary>
		/// A dispatch caller resolves each command by its name at run time, so renaming a member
		/// still compiles but breaks those callers.
		/// </summary>
		int Connect();
		int FNGetStatus();
		int ReadTable();
		int GetShortECRStatus();
		int FNGetInfoExchangeStatus();
		int FNGetExpirationTime();
		int WriteTable();
		int FNGetFiscalizationResult();
		int FNGetSerial();
		int GetECRStatus();
		int CancelCheck();
		int Disconnect();
		int OpenCheck();
		int FNOperation();
		int FNSendTagOperation();
		int CheckSubTotal();
		int FNCloseCheckEx();
		int PrintString();
		int FNSendTag();
		int CashOutcome();
		int CashIncome();
		int FNBeginCloseSession();
		int FNCloseSession();
		int FNBeginOpenSession();
		int FNOpenSession();
	}
}
