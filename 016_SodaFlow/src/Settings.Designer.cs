using System;
using System.CodeDom.Compiler;

namespace SodaFlow
{
    public class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance;
        public static Settings DefaultInstance
        {
            get
            {
                if (defaultInstance == null)
                {
                    System.Threading.Monitor.Enter(Settings.syncObject);
                    try
                    {
                        if (defaultInstance == null)
                        {
                            defaultInstance = new Settings();
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(Settings.syncObject);
                    }
                }
                return defaultInstance;
            }
        }
        public Settings()
        {
        }

        private static Object syncObject = new Object();
    }
}
