/*
 * Drives one check through the driver in order: settings, cashier in cell 2/1/2, one position per
 * item argument from the seventh on, then the close, and exits with the driver's result code.
 */
using System;
using System.Globalization;
using AgrDrv;
using AgrDrv.jalrilia;

namespace Example
{
	/// <summary>
	/// Does the cash-register program's part for one check: the calls it makes, in its order.
	/// Usage: Example.exe pin ip|- checkType cashier cash total "name;price;quantity" ...
	/// </summary>
	static class Program
	{
		static int Main(String[] args)
		{
			// "-" passes null for the ip; a returned error is only printed, and the run goes on.
			String error = Externalizator.saveSettings(args[0], args[1] == "-" ? null : args[1]);
			if (error != null)
			{
				Console.WriteLine(error);
			}

			AgrDrvImpl driver = new AgrDrvImpl();
			driver.Connect();
			driver.FNGetStatus();
			driver.TableNumber = 2;
			driver.RowNumber = 1;
			driver.FieldNumber = 2;
			// Must be set before WriteTable, which copies it into the shared check as the cashier.
			driver.ValueOfFieldString = args[3];
			driver.WriteTable();
			driver.OpenCheck();
			for (int i = 6; i < args.Length; i++)
			{
				String[] item = args[i].Split(';');
				driver.Price = decimal.Parse(item[1], CultureInfo.InvariantCulture);
				driver.Quantity = decimal.Parse(item[2], CultureInfo.InvariantCulture);
				driver.StringForPrinting = item[0];
				driver.FNOperation();
			}
			driver.Summ1 = decimal.Parse(args[4], CultureInfo.InvariantCulture);
			driver.Summ4 = decimal.Parse(args[5], CultureInfo.InvariantCulture);
			driver.CheckType = int.Parse(args[2]);
			driver.FNCloseCheckEx();
			// 0 on success, 67 when the terminal refuses or fails.
			int resultCode = driver.ResultCode;
			Console.WriteLine(resultCode + " " + driver.ResultCodeDescription);
			driver.Disconnect();
			return resultCode;
		}
	}
}
