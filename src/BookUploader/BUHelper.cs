/*
 * Builds the per-user data folder under the roaming application-data directory, named from the
 * entry assembly's company attribute and then its assembly name. It creates the folder if it is
 * missing and returns it with a trailing backslash, so callers can append file names directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Reflection;

namespace BookUploader
{
    class BUHelper
    {
        public static string GetUserAppDataPath()
        {
            string AppDataPath = String.Empty;

            Assembly asm = Assembly.GetEntryAssembly();
            Type attType = typeof(AssemblyCompanyAttribute);
            Object[] atts = asm.GetCustomAttributes(attType, false);
            // The entry assembly must declare an AssemblyCompanyAttribute; with none, atts is
            // empty and indexing it throws.
            AssemblyCompanyAttribute att = ((AssemblyCompanyAttribute)atts[0]);

            AppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            AppDataPath = AppDataPath + @"\" + att.Company;
            AppDataPath = AppDataPath + @"\" + asm.GetName().Name;
            AppDataPath += @"\";
            if (!Directory.Exists(AppDataPath))
            {
                Directory.CreateDirectory(AppDataPath);
            }

            return AppDataPath;
        }
    }
}
