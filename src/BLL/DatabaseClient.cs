using System;
using System.Linq;
using Microsoft.Win32;

namespace Installer.BLL
{
    public class DatabaseClient
    {
        /// <summary>
        /// The lookups are Oracle's, whichever client is named.
        /// </summary>
        public DatabaseClient(Business BusinessObject, string client)
        {
        }

        public bool Get32bitOracleClient()
        {
            return HasOracleHome(RegistryView.Registry32);
        }

        public bool Get64bitOracleClient()
        {
            return HasOracleHome(RegistryView.Registry64);
        }

        /// <summary>
        /// An Oracle home is a KEY_* key under SOFTWARE\ORACLE that names its ORACLE_HOME. Key names
        /// are compared as the registry does, whatever their case.
        /// </summary>
        private bool HasOracleHome(RegistryView view)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
            using (RegistryKey oracleKey = baseKey.OpenSubKey(@"SOFTWARE\ORACLE"))
            {
                if (oracleKey == null)
                {
                    return false;
                }
                foreach (string name in oracleKey.GetSubKeyNames().Where(n => n.StartsWith("KEY_", StringComparison.OrdinalIgnoreCase)))
                {
                    using (RegistryKey homeKey = oracleKey.OpenSubKey(name))
                    {
                        if (homeKey.GetValue("ORACLE_HOME") != null)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
    }
}
