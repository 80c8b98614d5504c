using System;
using System.IO;
using AgrDrv;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AgrDrv.Tests
{
	/// <summary>
	/// Points the per-user folder (settings and log) at a new temporary folder for each test.
	/// Mono reads XDG_CONFIG_HOME at each call for ApplicationData.
	/// </summary>
	public abstract class TempSettings : IDisposable
	{
		protected readonly String Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		protected TempSettings()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
		}

		public void Dispose()
		{
			if (Directory.Exists(Folder))
			{
				Directory.Delete(Folder, true);
			}
		}
	}

	public class SettingsTests : TempSettings
	{
		[Fact]
		public void SavedSettingsAreReadBack()
		{
			Assert.Null(Externalizator.GetPin());
			Assert.Null(Externalizator.GetIp());

			Assert.Null(Externalizator.saveSettings("1234", "127.0.0.1"));
			Assert.Equal("1234", Externalizator.GetPin());
			Assert.Equal("127.0.0.1", Externalizator.GetIp());

			File.WriteAllText(Path.Combine(Folder, "jalrilia", "config.json"), "{\"moySkladDir\":\"sklad\"}");
			Assert.Equal("sklad", Externalizator.GetMoySkladLocation());
		}
	}
}
