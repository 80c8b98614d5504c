using System;

namespace AgrDrv.jalrilia.terminal
{
	/// <summary>
	/// One line item of the check, as FNOperation takes it from the host.
	/// </summary>
	class Position
	{
		public decimal Price { get; set; }
		public decimal Quantity { get; set; }
		public String ProductName { get; set; }
	}
}
