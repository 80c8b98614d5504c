/*
 * Reads and writes a small JSON settings file in the same application-data subfolder that the
 * logger uses. Each getter calls ReadSettings, which reads and parses the file again on every
 * call, and returns one property of the result. saveSettings replaces the whole file with a new
 * object built from the given pin and ip.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Text.Encodings.Web;

namespace AgrDrv
{
    public class Externalizator : ALogger
	{
		public static String GetPin()
		{
			JalriliaSettings jalriliaSettings = ReadSettings();
			// The placeholder appears only when deserialization yields null, as for a file holding
			// the JSON literal null; a missing or unreadable file gives null instead, through the
			// empty object ReadSettings returns.
			return jalriliaSettings == null
				? "<pin not set>"
				: jalriliaSettings.pin;
		}

        public static String GetIp()
        {
            JalriliaSettings jalriliaSettings = ReadSettings();
            return jalriliaSettings == null
                ? null
                : jalriliaSettings.ip;
        }

		public static String GetMoySkladLocation()
		{
			JalriliaSettings jalriliaSettings = ReadSettings();
			return jalriliaSettings == null
				? null
				: jalriliaSettings.moySkladDir;
		}

		/// <summary>
		/// Returns null on success and a message with the exception text appended on failure, so
		/// callers test the result for null instead of catching.
		/// </summary>
		public static String saveSettings(String pin, String ip)
        {
            try
            {
                String appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "jalrilia");
                if (!Directory.Exists(appDataPath))
                {
                    Directory.CreateDirectory(appDataPath);
                }
                String jsonPath = Path.Combine(appDataPath, "config.json");
                String json = JsonSerializer.Serialize(new JalriliaSettings { pin = pin, ip = ip }, null);
                File.WriteAllText(jsonPath, json);
                return null;
            } catch (Exception e)
            {
                ALogger.Log(e.Message);
                return "Ошибка сохранения, обратитесь в поддержку: " + e.Message;
            }
        }

        private static JalriliaSettings ReadSettings()
        {
            try
            {
                String appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "jalrilia");
                if (!Directory.Exists(appDataPath))
                {
                    Directory.CreateDirectory(appDataPath);
                }
                String jsonPath = Path.Combine(appDataPath, "config.json");
                // Default options match property names case-sensitively, so the keys in the file
                // must be spelled exactly pin, ip and moySkladDir.
                return JsonSerializer.Deserialize<JalriliaSettings>(File.ReadAllText(jsonPath), null);
            } catch (Exception e)
            {
                ALogger.Log(e.Message);
                // On any failure, including a missing file, the caller gets an object whose
                // properties are all null.
                return new JalriliaSettings();
            }
        }
    }

    class JalriliaSettings
    {
        public String pin { get; set; }
        public String ip { get; set; }
        public String moySkladDir { get; set; }
    }
}
