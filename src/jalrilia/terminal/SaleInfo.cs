using System;
using System.Collections.Generic;
using System.Text;

namespace AgrDrv.jalrilia.terminal
{
	/// <summary>
	/// The check in progress. Public properties, not fields, so that System.Text.Json writes them
	/// when the check is sent to the terminal.
	/// </summary>
	class SaleInfo
	{
		public String Cashier { get; set; }
		public List<Position> Positions { get; set; } = new List<Position>();
		/// <summary>
		/// The total of the check (Summ4).
		/// </summary>
		public decimal Summ { get; set; }
		/// <summary>
		/// The part of the total paid in cash (Summ1).
		/// </summary>
		public decimal SummCash { get; set; }

		public void AddPosition(Position position)
		{
			Positions.Add(position);
		}

		/// <summary>
		/// Empties the positions and both sums. The cashier stays, as WriteTable set it.
		/// </summary>
		public void Reset()
		{
			Positions.Clear();
			Summ = 0;
			SummCash = 0;
		}

		public override String ToString()
		{
			StringBuilder text = new StringBuilder("Кассир: " + Cashier + "\n");
			foreach (Position position in Positions)
			{
				text.Append(String.Format("{0}: {1} x {2}\n", position.ProductName, position.Price, position.Quantity));
			}
			return text.Append(String.Format("Итого: {0}, наличными: {1}", Summ, SummCash)).ToString();
		}
	}
}
