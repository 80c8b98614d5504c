using System;
using AgrDrv.jalrilia;
using AgrDrv.jalrilia.shtrih;
using Stubs;
using Xunit;

namespace AgrDrv.Tests
{
	/// <summary>
	/// Checks closed through the driver against the stand-in terminal on this machine.
	/// </summary>
	public class TerminalTests : TempSettings
	{
		private const String Pin = "1234";
		private readonly IDrvFR driver = new AgrDrvImpl();
		private readonly StubTerminal terminal = new StubTerminal(Pin);

		public TerminalTests()
		{
			Externalizator.saveSettings(Pin, "127.0.0.1");
			driver.CancelCheck();
		}

		private int CloseCheck(int checkType, params String[] names)
		{
			driver.ValueOfFieldString = "Иванова";
			driver.TableNumber = 2;
			driver.RowNumber = 1;
			driver.FieldNumber = 2;
			driver.WriteTable();
			driver.OpenCheck();
			foreach (String name in names)
			{
				driver.Price = 45.5m;
				driver.Quantity = 2;
				driver.StringForPrinting = name;
				driver.FNOperation();
			}
			driver.Summ1 = 100;
			// For two names the total is 45.5 × 2 × 2 = 182, the Summ that SaleReachesTheTerminal
			// expects.
			driver.Summ4 = 45.5m * 2 * names.Length;
			driver.CheckType = checkType;
			return driver.FNCloseCheckEx();
		}

		private Received Sale(int checkType, params String[] names)
		{
			terminal.Start();
			try
			{
				Assert.Equal(0, CloseCheck(checkType, names));
				Assert.Equal(0, driver.ResultCode);
				return terminal.Received[terminal.Received.Count - 1];
			} finally
			{
				terminal.Stop();
			}
		}

		[Fact]
		public void SaleReachesTheTerminal()
		{
			Received received = Sale(0, "Хлеб", "Молоко");

			Assert.Equal("SALE", received.Operation);
			Assert.Equal("Иванова", received.Check.Cashier);
			Assert.Equal(new[] { "Хлеб", "Молоко" }, received.Check.Positions.ConvertAll(item => item.ProductName));
			Assert.Equal(45.5m, received.Check.Positions[1].Price);
			Assert.Equal(2, received.Check.Positions[1].Quantity);
			Assert.Equal(182, received.Check.Summ);
			Assert.Equal(100, received.Check.SummCash);
		}

		[Fact]
		public void CheckType2IsARefund()
		{
			Assert.Equal("MONEY_BACK", Sale(2, "Хлеб").Operation);
		}

		[Fact]
		public void RefusalsGiveResult67()
		{
			// Start has not been called, so nothing listens on the port. The request fails and the
			// close reports 67.
			Assert.Equal(67, CloseCheck(0, "Хлеб"));
			Assert.Equal(67, driver.ResultCode);

			Externalizator.saveSettings("0000", "127.0.0.1");
			terminal.Start();
			try
			{
				Assert.Equal(67, CloseCheck(0, "Хлеб"));
			} finally
			{
				terminal.Stop();
			}
			Assert.Equal(67, driver.ResultCode);
			Assert.Equal("Неверный PIN", driver.ResultCodeDescription);
		}

		[Fact]
		public void CancelCheckDropsTheAbandonedItems()
		{
			// This item is added with no OpenCheck and then cancelled. The sale that follows must
			// carry only its own item.
			driver.StringForPrinting = "Брошенный";
			driver.FNOperation();
			driver.CancelCheck();

			Assert.Equal(new[] { "Хлеб" }, Sale(0, "Хлеб").Check.Positions.ConvertAll(item => item.ProductName));
		}

		[Fact]
		public void TheNextCheckHoldsOnlyItsOwnItems()
		{
			Sale(0, "Хлеб");

			Assert.Equal(new[] { "Молоко" }, Sale(0, "Молоко").Check.Positions.ConvertAll(item => item.ProductName));
		}

		[Fact]
		public void WithNoIpTheTerminalIsFoundBySsdp()
		{
			Externalizator.saveSettings(Pin, null);

			Assert.Equal("Хлеб", Sale(0, "Хлеб").Check.Positions[0].ProductName);
		}
	}
}
