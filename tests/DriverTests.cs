/*
 * Tests the driver's register-state answers and its call log. AnswersAsAReadyRegister pins the
 * status values that FNGetStatus, ReadTable and GetShortECRStatus return.
 * LogsCallsAndHidesThePassword reads the day's log file to check that a call was logged and that
 * the Password value was replaced by stars.
 */
using System;
using System.IO;
using AgrDrv.jalrilia;
using AgrDrv.jalrilia.shtrih;
using Xunit;

namespace AgrDrv.Tests
{
	public class DriverTests : TempSettings
	{
		private readonly IDrvFR driver = new AgrDrvImpl();

		[Fact]
		public void AnswersAsAReadyRegister()
		{
			Assert.Equal(0, driver.FNGetStatus());
			Assert.Equal(1, driver.FNLifeState);
			Assert.Equal(1, driver.DocumentNumber);

			foreach (int[] cell in new[] { new[] { 1, 1, 14 }, new[] { 17, 1, 17 } })
			{
				// Both outputs are set to 0 first, so the asserted 2 can only come from ReadTable
				// itself, for each of the two cells.
				driver.Value = 0;
				driver.ValueOfFieldInteger = 0;
				driver.TableNumber = cell[0];
				driver.RowNumber = cell[1];
				driver.FieldNumber = cell[2];
				Assert.Equal(0, driver.ReadTable());
				Assert.Equal(2, driver.Value);
				Assert.Equal(2, driver.ValueOfFieldInteger);
			}

			// The cell is now table 17, row 1, field 15. ReadTable still returns 0 but leaves
			// Value at the 7 the test wrote.
			driver.FieldNumber = 15;
			driver.Value = 7;
			Assert.Equal(0, driver.ReadTable());
			Assert.Equal(7, driver.Value);

			driver.ECRMode = 5;
			Assert.Equal(0, driver.GetShortECRStatus());
			Assert.Equal(0, driver.ECRMode);
		}

		[Fact]
		public void LogsCallsAndHidesThePassword()
		{
			driver.Connect();
			driver.Password = 314159;

			// The log is looked for under the temporary folder that TempSettings gave this test,
			// in a file named by today's date.
			String log = File.ReadAllText(Path.Combine(Folder, "jalrilia", "driver-" + DateTime.Now.ToString("yyyy-MM-dd") + ".log"));
			Assert.Contains("Connect called", log);
			Assert.Contains("SET Password = ***", log);
			Assert.DoesNotContain("314159", log);
		}
	}
}
