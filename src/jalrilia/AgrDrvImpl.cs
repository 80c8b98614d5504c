/*
 * Exposes a COM object implementing IDrvFR whose properties store and report values and whose
 * methods mostly just report success. Callers set properties, call a method, then read ResultCode
 * and other properties. Only the receipt methods do real work: WriteTable and FNOperation fill a
 * shared SaleInfo, and FNCloseCheckEx hands it to the Terminal object as a sale or a refund. Every
 * property access goes through GetLog or SetLog, and every method ends in Success or Fail, which
 * stamp Date and Time and set the result code.
 */
using System;
using System.Net.Http;
using System.Text.Json;
using System.Net.Http.Headers;
using AgrDrv.jalrilia.terminal;
using AgrDrv.jalrilia.terminal.ikassa;
using System.Runtime.InteropServices;
using AgrDrv.jalrilia.shtrih;
using System.Runtime.CompilerServices;

namespace AgrDrv.jalrilia
{
    /// <summary>
    /// COM clients create this class through its ProgId and see only the IDrvFR members, because
    /// ClassInterfaceType.None suppresses an automatically generated class interface.
    /// </summary>
    [Guid("3A371AE4-54BC-477E-87E1-24C90F079C4C")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
    [ProgId("Addin.DrvFR")]
    [ComDefaultInterface(typeof(IDrvFR))]
	public class AgrDrvImpl : ALogger, IDrvFR
    {
		/// <summary>
		/// Fields with initializers are the values reported before any caller sets them;
		/// _ECRSoftDate is fixed at construction to one year after the moment of creation.
		/// </summary>
		private int _TaxType = 1;
		private int _WorkMode = 4;
		private string _ECRBuild = "43328";
		private string _ECRSoftVersion = "1.0.54321";
		private string _DriverVersion = "5.17";
		private string _UDescription = "ШТРИХ-М-01Ф";
		private string _ResultCodeDescription = "OK";
		private DateTime _ECRSoftDate = DateTime.Now.AddDays(365);
		private string _SerialNumber = "123456789";
		/// <summary>
		/// Starts as a boxed int 2, the same value ReadTable assigns for the two cells it answers.
		/// </summary>
		private object _Value = 2;
		/// <summary>
		/// The remaining fields keep their type defaults (0, false, null, DateTime.MinValue) until
		/// a property setter or a method writes them.
		/// </summary>
		private int _ResultCode;
		private int _Password;
		private DateTime _Date;
		private DateTime _Time;
		private int _ComNumber;
		private int _BaudRate;
		private int _Timeout;
		private string _ComputerName;
		private int _ProtocolType;
		private int _ConnectionType;
		private int _TCPPort;
		private string _IPAddress;
		private bool _UseIPAddress;
		private int _RegistrationNumber;
		private int _FNLifeState;
		private int _FNCurrentDocument;
		private int _FNDocumentData;
		private int _FNSessionState;
		private int _FNWarningFlags;
		private int _DocumentNumber;
		private int _TableNumber;
		private int _RowNumber;
		private int _FieldNumber;
		private string _ValueOfFieldString;
		private Int64 _ValueOfFieldInteger;
		private int _ECRMode;
		private int _MessageCount;
		private string _StringForPrinting;
		private int _PaymentItemSign;
		private int _PaymentTypeSign;
		private int _ECRAdvancedMode;
		private int _CheckType;
		private decimal _Quantity;
		private decimal _Price;
		private int _Department;
		private int _TagNumber;
		private int _TagType;
		private string _TagValueStr;
		private bool _CutType;
		private bool _Summ1Enabled;
		private decimal _Summ1;
		private decimal _Summ2;
		private decimal _Summ3;
		private decimal _Summ4;
		private decimal _Summ5;
		private decimal _Summ6;
		private decimal _Summ7;
		private decimal _Summ8;
		private decimal _Summ9;
		private decimal _Summ10;
		private decimal _Summ11;
		private decimal _Summ12;
		private decimal _Summ13;
		private decimal _Summ14;
		private decimal _Summ15;
		private decimal _Summ16;
		private int _Tax1;
		private bool _TaxValueEnabled;
		private double _TaxValue;
		private double _TaxValue1;
		private double _TaxValue2;
		private double _TaxValue3;
		private double _TaxValue4;
		private double _TaxValue5;
		private double _TaxValue6;
		private double _TaxValue7;
		private double _TaxValue8;
		private double _TaxValue9;
		private double _TaxValue10;
		private double _TaxValue11;
		private double _TaxValue12;
		private bool _UseReceiptRibbon;
		private bool _UseJournalRibbon;
		private bool _DelayedPrint;

        /// <summary>
        /// Both are static, so every instance of this class shares one receipt in progress and one
        /// terminal; items added through one instance are sent or cleared by any other.
        /// </summary>
        private static SaleInfo SaleInfo = new SaleInfo();
        /// <summary>
        /// Created once, when the class is first used, and kept for the life of the process.
        /// </summary>
        private static Terminal Terminal = new SmartX();

        /// <summary>
        /// Every property follows this pattern: the getter passes the field through GetLog and the
        /// setter passes the value through SetLog, so each access writes one log line and the
        /// stored value is not changed by the logging.
        /// </summary>
        public int TaxType
		{
			get { return GetLog(this._TaxType); }
			set { this._TaxType = SetLog(value); }
		}

		public int WorkMode
		{
			get { return GetLog(this._WorkMode); }
			set { this._WorkMode = SetLog(value); }
		}

		public string ECRBuild
		{
			get { return GetLog(this._ECRBuild); }
			set { this._ECRBuild = SetLog(value); }
		}

		public string ECRSoftVersion
		{
			get { return GetLog(this._ECRSoftVersion); }
			set { this._ECRSoftVersion = SetLog(value); }
		}

		public string DriverVersion
		{
			get { return GetLog(this._DriverVersion); }
			set { this._DriverVersion = SetLog(value); }
		}

		public string UDescription
		{
			get { return GetLog(this._UDescription); }
			set { this._UDescription = SetLog(value); }
		}

		public string ResultCodeDescription
		{
			get { return GetLog(this._ResultCodeDescription); }
			set { this._ResultCodeDescription = SetLog(value); }
		}

		public int ResultCode
		{
			get { return GetLog(this._ResultCode); }
			set { this._ResultCode = SetLog(value); }
		}

		/// <summary>
		/// Its value is shown as *** in both GET and SET log lines.
		/// </summary>
		public int Password
		{
			get { return GetLog(this._Password); }
			set { this._Password = SetLog(value); }
		}

		public DateTime Date
		{
			get { return GetLog(this._Date); }
			set { this._Date = SetLog(value); }
		}

		public DateTime Time
		{
			get { return GetLog(this._Time); }
			set { this._Time = SetLog(value); }
		}

		public DateTime ECRSoftDate
		{
			get { return GetLog(this._ECRSoftDate); }
			set { this._ECRSoftDate = SetLog(value); }
		}

		public int ComNumber
		{
			get { return GetLog(this._ComNumber); }
			set { this._ComNumber = SetLog(value); }
		}

		public int BaudRate
		{
			get { return GetLog(this._BaudRate); }
			set { this._BaudRate = SetLog(value); }
		}

		public int Timeout
		{
			get { return GetLog(this._Timeout); }
			set { this._Timeout = SetLog(value); }
		}

		public string ComputerName
		{
			get { return GetLog(this._ComputerName); }
			set { this._ComputerName = SetLog(value); }
		}

		public int ProtocolType
		{
			get { return GetLog(this._ProtocolType); }
			set { this._ProtocolType = SetLog(value); }
		}

		public int ConnectionType
		{
			get { return GetLog(this._ConnectionType); }
			set { this._ConnectionType = SetLog(value); }
		}

		public int TCPPort
		{
			get { return GetLog(this._TCPPort); }
			set { this._TCPPort = SetLog(value); }
		}

		public string IPAddress
		{
			get { return GetLog(this._IPAddress); }
			set { this._IPAddress = SetLog(value); }
		}

		public bool UseIPAddress
		{
			get { return GetLog(this._UseIPAddress); }
			set { this._UseIPAddress = SetLog(value); }
		}

		public int RegistrationNumber
		{
			get { return GetLog(this._RegistrationNumber); }
			set { this._RegistrationNumber = SetLog(value); }
		}

		public int FNLifeState
		{
			get { return GetLog(this._FNLifeState); }
			set { this._FNLifeState = SetLog(value); }
		}

		public int FNCurrentDocument
		{
			get { return GetLog(this._FNCurrentDocument); }
			set { this._FNCurrentDocument = SetLog(value); }
		}

		public int FNDocumentData
		{
			get { return GetLog(this._FNDocumentData); }
			set { this._FNDocumentData = SetLog(value); }
		}

		public int FNSessionState
		{
			get { return GetLog(this._FNSessionState); }
			set { this._FNSessionState = SetLog(value); }
		}

		public int FNWarningFlags
		{
			get { return GetLog(this._FNWarningFlags); }
			set { this._FNWarningFlags = SetLog(value); }
		}

		public string SerialNumber
		{
			get { return GetLog(this._SerialNumber); }
			set { this._SerialNumber = SetLog(value); }
		}

		public int DocumentNumber
		{
			get { return GetLog(this._DocumentNumber); }
			set { this._DocumentNumber = SetLog(value); }
		}

		public int TableNumber
		{
			get { return GetLog(this._TableNumber); }
			set { this._TableNumber = SetLog(value); }
		}

		public int RowNumber
		{
			get { return GetLog(this._RowNumber); }
			set { this._RowNumber = SetLog(value); }
		}

		public int FieldNumber
		{
			get { return GetLog(this._FieldNumber); }
			set { this._FieldNumber = SetLog(value); }
		}

		public string ValueOfFieldString
		{
			get { return GetLog(this._ValueOfFieldString); }
			set { this._ValueOfFieldString = SetLog(value); }
		}

		public Int64 ValueOfFieldInteger
		{
			get { return GetLog(this._ValueOfFieldInteger); }
			set { this._ValueOfFieldInteger = SetLog(value); }
		}

		/// <summary>
		/// Typed object, so ReadTable stores a boxed int here and COM callers receive it as a
		/// VARIANT.
		/// </summary>
		public object Value
		{
			get { return GetLog(this._Value); }
			set { this._Value = SetLog(value); }
		}

		public int ECRMode
		{
			get { return GetLog(this._ECRMode); }
			set { this._ECRMode = SetLog(value); }
		}

		public int MessageCount
		{
			get { return GetLog(this._MessageCount); }
			set { this._MessageCount = SetLog(value); }
		}

		public string StringForPrinting
		{
			get { return GetLog(this._StringForPrinting); }
			set { this._StringForPrinting = SetLog(value); }
		}

		public int PaymentItemSign
		{
			get { return GetLog(this._PaymentItemSign); }
			set { this._PaymentItemSign = SetLog(value); }
		}

		public int PaymentTypeSign
		{
			get { return GetLog(this._PaymentTypeSign); }
			set { this._PaymentTypeSign = SetLog(value); }
		}

		public int ECRAdvancedMode
		{
			get { return GetLog(this._ECRAdvancedMode); }
			set { this._ECRAdvancedMode = SetLog(value); }
		}

		public int CheckType
		{
			get { return GetLog(this._CheckType); }
			set { this._CheckType = SetLog(value); }
		}

		public decimal Quantity
		{
			get { return GetLog(this._Quantity); }
			set { this._Quantity = SetLog(value); }
		}

		public decimal Price
		{
			get { return GetLog(this._Price); }
			set { this._Price = SetLog(value); }
		}

		public int Department
		{
			get { return GetLog(this._Department); }
			set { this._Department = SetLog(value); }
		}

		public int TagNumber
		{
			get { return GetLog(this._TagNumber); }
			set { this._TagNumber = SetLog(value); }
		}

		public int TagType
		{
			get { return GetLog(this._TagType); }
			set { this._TagType = SetLog(value); }
		}

		public string TagValueStr
		{
			get { return GetLog(this._TagValueStr); }
			set { this._TagValueStr = SetLog(value); }
		}

		public bool CutType
		{
			get { return GetLog(this._CutType); }
			set { this._CutType = SetLog(value); }
		}

		public bool Summ1Enabled
		{
			get { return GetLog(this._Summ1Enabled); }
			set { this._Summ1Enabled = SetLog(value); }
		}

		public decimal Summ1
		{
			get { return GetLog(this._Summ1); }
			set { this._Summ1 = SetLog(value); }
		}

		public decimal Summ2
		{
			get { return GetLog(this._Summ2); }
			set { this._Summ2 = SetLog(value); }
		}

		public decimal Summ3
		{
			get { return GetLog(this._Summ3); }
			set { this._Summ3 = SetLog(value); }
		}

		public decimal Summ4
		{
			get { return GetLog(this._Summ4); }
			set { this._Summ4 = SetLog(value); }
		}

		public decimal Summ5
		{
			get { return GetLog(this._Summ5); }
			set { this._Summ5 = SetLog(value); }
		}

		public decimal Summ6
		{
			get { return GetLog(this._Summ6); }
			set { this._Summ6 = SetLog(value); }
		}

		public decimal Summ7
		{
			get { return GetLog(this._Summ7); }
			set { this._Summ7 = SetLog(value); }
		}

		public decimal Summ8
		{
			get { return GetLog(this._Summ8); }
			set { this._Summ8 = SetLog(value); }
		}

		public decimal Summ9
		{
			get { return GetLog(this._Summ9); }
			set { this._Summ9 = SetLog(value); }
		}

		public decimal Summ10
		{
			get { return GetLog(this._Summ10); }
			set { this._Summ10 = SetLog(value); }
		}

		public decimal Summ11
		{
			get { return GetLog(this._Summ11); }
			set { this._Summ11 = SetLog(value); }
		}

		public decimal Summ12
		{
			get { return GetLog(this._Summ12); }
			set { this._Summ12 = SetLog(value); }
		}

		public decimal Summ13
		{
			get { return GetLog(this._Summ13); }
			set { this._Summ13 = SetLog(value); }
		}

		public decimal Summ14
		{
			get { return GetLog(this._Summ14); }
			set { this._Summ14 = SetLog(value); }
		}

		public decimal Summ15
		{
			get { return GetLog(this._Summ15); }
			set { this._Summ15 = SetLog(value); }
		}

		public decimal Summ16
		{
			get { return GetLog(this._Summ16); }
			set { this._Summ16 = SetLog(value); }
		}

		public int Tax1
		{
			get { return GetLog(this._Tax1); }
			set { this._Tax1 = SetLog(value); }
		}

		public bool TaxValueEnabled
		{
			get { return GetLog(this._TaxValueEnabled); }
			set { this._TaxValueEnabled = SetLog(value); }
		}

		public double TaxValue
		{
			get { return GetLog(this._TaxValue); }
			set { this._TaxValue = SetLog(value); }
		}

		public double TaxValue1
		{
			get { return GetLog(this._TaxValue1); }
			set { this._TaxValue1 = SetLog(value); }
		}

		public double TaxValue2
		{
			get { return GetLog(this._TaxValue2); }
			set { this._TaxValue2 = SetLog(value); }
		}

		public double TaxValue3
		{
			get { return GetLog(this._TaxValue3); }
			set { this._TaxValue3 = SetLog(value); }
		}

		public double TaxValue4
		{
			get { return GetLog(this._TaxValue4); }
			set { this._TaxValue4 = SetLog(value); }
		}

		public double TaxValue5
		{
			get { return GetLog(this._TaxValue5); }
			set { this._TaxValue5 = SetLog(value); }
		}

		public double TaxValue6
		{
			get { return GetLog(this._TaxValue6); }
			set { this._TaxValue6 = SetLog(value); }
		}

		public double TaxValue7
		{
			get { return GetLog(this._TaxValue7); }
			set { this._TaxValue7 = SetLog(value); }
		}

		public double TaxValue8
		{
			get { return GetLog(this._TaxValue8); }
			set { this._TaxValue8 = SetLog(value); }
		}

		public double TaxValue9
		{
			get { return GetLog(this._TaxValue9); }
			set { this._TaxValue9 = SetLog(value); }
		}

		public double TaxValue10
		{
			get { return GetLog(this._TaxValue10); }
			set { this._TaxValue10 = SetLog(value); }
		}

		public double TaxValue11
		{
			get { return GetLog(this._TaxValue11); }
			set { this._TaxValue11 = SetLog(value); }
		}

		public double TaxValue12
		{
			get { return GetLog(this._TaxValue12); }
			set { this._TaxValue12 = SetLog(value); }
		}

		public bool UseReceiptRibbon
		{
			get { return GetLog(this._UseReceiptRibbon); }
			set { this._UseReceiptRibbon = SetLog(value); }
		}

		public bool UseJournalRibbon
		{
			get { return GetLog(this._UseJournalRibbon); }
			set { this._UseJournalRibbon = SetLog(value); }
		}

		public bool DelayedPrint
		{
			get { return GetLog(this._DelayedPrint); }
			set { this._DelayedPrint = SetLog(value); }
		}

		/// <summary>
		/// Opens no connection; like the other methods that only call Success, it logs the call and
		/// reports result code 0.
		/// </summary>
		public int Connect()
        {
            return Success(nameof(Connect));
        }

        /// <summary>
        /// Assigns through the properties, so each value also writes a SET log line; the values are
        /// fixed and do not depend on any earlier call.
        /// </summary>
        public int FNGetStatus()
        {
            this.FNLifeState = 1;
            this.FNCurrentDocument = 0;
            this.FNSessionState = 0;

            this.DocumentNumber = 1;

            return Success(nameof(FNGetStatus));
        }

        /// <summary>
        /// The caller sets TableNumber, RowNumber and FieldNumber first. Only two cells are
        /// answered: table 1 row 1 field 14 and table 17 row 1 field 17 both put 2 into Value and
        /// ValueOfFieldInteger. Any other cell leaves those properties with whatever they held
        /// before, and the call still reports success.
        /// </summary>
        public int ReadTable()
        {
            // This line reads through the properties, so it also writes three GET entries; the
            // tests below read the fields directly and log nothing.
            Log(">>> " + TableNumber + " | " + RowNumber + " | " + FieldNumber);

            if (this._TableNumber == 1 && this._RowNumber == 1 && this._FieldNumber == 14)
            {
                Value = 2;
                ValueOfFieldInteger = 2;
            }

            if (this._TableNumber == 17 && this._RowNumber == 1 && this._FieldNumber == 17)
            {
                Value = 2;
                ValueOfFieldInteger = 2;
            }

            return Success(nameof(ReadTable));
        }

        /// <summary>
        /// Reports ECRMode 0 on every call, with one SET log line.
        /// </summary>
        public int GetShortECRStatus()
        {
            this.ECRMode = 0;

            return Success(nameof(GetShortECRStatus));
        }

        /// <summary>
        /// Writes the fields directly, skipping SetLog, so these resets leave no SET entry in the
        /// log. DocumentNumber becomes 0 here but 1 in FNGetStatus, so callers see the value from
        /// whichever of the two ran last.
        /// </summary>
        public int FNGetInfoExchangeStatus()
        {
            this._MessageCount = 0;
            this._DocumentNumber = 0;

            return Success(nameof(FNGetInfoExchangeStatus));
        }

        public int FNGetExpirationTime()
        {
            return Success(nameof(FNGetExpirationTime));
        }

        /// <summary>
        /// The caller sets the cell coordinates and ValueOfFieldString first. Only table 2 row 1
        /// field 2 is kept, as the cashier of the shared receipt; writes to any other cell are
        /// logged and acknowledged but not stored.
        /// </summary>
        public int WriteTable()
        {
            Log("<<< " + TableNumber + " | " + RowNumber + " | " + FieldNumber);

            // Cashier name # 221.1
            if (this._TableNumber == 2 && this._RowNumber == 1 && this._FieldNumber == 2)
            {
                SaleInfo.Cashier = this._ValueOfFieldString;
            }

            return Success(nameof(WriteTable));
        }

        public int FNGetFiscalizationResult()
        {
            return Success(nameof(FNGetFiscalizationResult));
        }

        public int FNGetSerial()
        {
            return Success(nameof(FNGetSerial));
        }

        public int GetECRStatus()
        {
            return Success(nameof(GetECRStatus));
        }

        /// <summary>
        /// Clears the shared receipt, including any positions still held after a refused
        /// FNCloseCheckEx.
        /// </summary>
        public int CancelCheck()
        {
            SaleInfo.Reset();

            return Success(nameof(CancelCheck));
        }

        public int Disconnect()
        {
            return Success(nameof(Disconnect));
        }

        /// <summary>
        /// Leaves SaleInfo untouched, so a receipt builds on whatever the last CancelCheck or
        /// successful close left behind.
        /// </summary>
        public int OpenCheck()
        {
            return Success(nameof(OpenCheck));
        }

        /// <summary>
        /// Copies Price, Quantity and StringForPrinting as they stand at call time into a new
        /// position. The fields keep their values between calls, so one left unset repeats the
        /// previous item's value. Example: Price 50, Quantity 2 and StringForPrinting "Tea" add one
        /// position of 2 at 50.
        /// </summary>
        public int FNOperation()
        {
            Position position = new Position();
            position.Price = this._Price;
            position.Quantity = this._Quantity;
            position.ProductName = this._StringForPrinting;

            SaleInfo.AddPosition(position);

            return Success(nameof(FNOperation));
        }

        public int FNSendTagOperation()
        {
            return Success(nameof(FNSendTagOperation));
        }

        public int CheckSubTotal()
        {
            return Success(nameof(CheckSubTotal));
        }

        /// <summary>
        /// Summ4 goes into SaleInfo.Summ and Summ1 into SaleInfo.SummCash, read straight from the
        /// fields, so callers set them before this call. Example: Summ1 100 and Summ4 250 give Summ
        /// 250 and SummCash 100. A refusal returns 67, with the terminal's message as
        /// ResultCodeDescription.
        /// </summary>
        public int FNCloseCheckEx()
        {
            SaleInfo.Summ = this._Summ4;
            SaleInfo.SummCash = this._Summ1;

            // The whole receipt is logged before the terminal call, so it appears in the log even
            // if that call throws.
            ALogger.Log(SaleInfo.ToString());
            // CheckType 2 is sent as a refund and every other value as a sale. SaleInfo is cleared
            // once the terminal accepts it; after a refusal it stays for a retry or CancelCheck.
            SaleResponse saleResult = this._CheckType == 2 ? Terminal.MoneyBack(SaleInfo) : Terminal.DoSale(SaleInfo);
			if (saleResult.Code == RCode.SUCCESS)
            {
                SaleInfo.Reset();
                return Success(nameof(FNCloseCheckEx));
            }

			// The code and message go to the log here; Fail also stores the message for the
			// caller.
			Log($"SALE ERR: {saleResult.Code} / {saleResult.Message}");
			return Fail(nameof(FNCloseCheckEx), 67, saleResult.Message);
        }

        public int PrintString()
        {
            return Success(nameof(PrintString));
        }

        public int FNSendTag()
        {
            return Success(nameof(FNSendTag));
        }

        /// <summary>
        /// Cash movements and opening or closing a session change no state here; each only logs the
        /// call and returns 0.
        /// </summary>
        public int CashOutcome()
        {
            return Success(nameof(CashOutcome));
        }

        public int CashIncome()
        {
            return Success(nameof(CashIncome));
        }

        public int FNBeginCloseSession()
        {
            return Success(nameof(FNBeginCloseSession));
        }

        public int FNCloseSession()
        {
            return Success(nameof(FNCloseSession));
        }

        public int FNBeginOpenSession()
        {
            return Success(nameof(FNBeginOpenSession));
        }

        public int FNOpenSession()
        {
            return Success(nameof(FNOpenSession));
        }

        /// <summary>
        /// Writes the fields directly, so stamping Date and Time and resetting the result write no
        /// SET entries; only the "called" line is logged. After a successful call ResultCode reads
        /// 0 and ResultCodeDescription reads "OK", which clears any earlier failure.
        /// </summary>
        private int Success(String methodName)
        {
            this._Date = DateTime.Now;
            this._Time = DateTime.Now;

            Log(methodName + " called");

            this._ResultCode = 0;
            this._ResultCodeDescription = "OK";

            return 0;
		}

		/// <summary>
		/// Works like Success but stores the given code and description and returns the code, so
		/// the COM caller gets the error both as the return value and through ResultCode.
		/// </summary>
		private int Fail(String methodName, int code, String description)
		{
			this._Date = DateTime.Now;
			this._Time = DateTime.Now;

			Log(methodName + " called");

			this._ResultCode = code;
			this._ResultCodeDescription = description;

			return code;
		}

		/// <summary>
		/// CallerMemberName fills propName with the calling property's name, so setters pass only
		/// the value, which comes back unchanged. Example: Price = 12.5 logs "SET Price = 12.5",
		/// while Password = 30 logs "SET Password = ***".
		/// </summary>
		private T SetLog<T>(T value, [CallerMemberName] String propName = "")
        {
            object shown = propName == nameof(Password) ? (object)"***" : value;
            Log($"SET {propName} = {shown}");
            return value;
        }

        /// <summary>
        /// The getter counterpart of SetLog: logs "GET name: value", masking Password the same way,
        /// and returns the field unchanged.
        /// </summary>
        private T GetLog<T>(T field, [CallerMemberName] String propName = "")
        {
            object shown = propName == nameof(Password) ? (object)"***" : field;
            Log($"GET {propName}: {shown}");
            return field;
        }
    }

	/// <summary>
	/// Result of a terminal call; FNCloseCheckEx counts only a Code equal to RCode.SUCCESS as
	/// accepted and otherwise passes Message to the caller.
	/// </summary>
	class SaleResponse
	{
        public RCode Code { get; set; }
        public String Message { get; set; }
    }
}
