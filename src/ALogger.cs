/*
 * Appends a timestamped line to a per-day log file in a subfolder of the user's roaming
 * application-data folder, creating the folder when absent; the other classes here inherit it to
 * call Log.
 */
using System;
using System.IO;
using System.Text;

namespace AgrDrv
{
    public abstract class ALogger
    {
        public static void Log(string message)
        {
            try
            {
                String appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "jalrilia");
                if (!Directory.Exists(appDataPath))
                {
                    Directory.CreateDirectory(appDataPath);
                }
                String date = DateTime.Now.ToString("yyyy-MM-dd");
                String logFilePath = Path.Combine(appDataPath, "driver-" + date + ".log");
                File.AppendAllText(logFilePath, String.Format("{0}: {1}\n", DateTime.Now, message), Encoding.UTF8);
            } catch (Exception ex)
            {
                // Logging failures never reach the caller; the exception text only goes to the
                // console.
                Console.WriteLine(ex.ToString());
            }
        }
    }
}
