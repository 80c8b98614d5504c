namespace AgrDrv.jalrilia.terminal
{
	/// <summary>
	/// Payment terminal that takes the closed check. Failures come back as a response with
	/// RCode.ERROR, never as an exception.
	/// </summary>
	abstract class Terminal : ALogger
	{
		public abstract SaleResponse DoSale(SaleInfo saleInfo);

		public abstract SaleResponse MoneyBack(SaleInfo saleInfo);
	}
}
