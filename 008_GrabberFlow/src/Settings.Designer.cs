namespace GrabberFlow
{
    
    
    public class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance;
        private static object syncObject = new object();

        public Settings()
        {
        }

        public static Settings DefaultInstance
        {
            get
            {
                if ((defaultInstance == null))
                {
                    System.Threading.Monitor.Enter(syncObject);
                    try
                    {
                        if ((defaultInstance == null))
                        {
                            defaultInstance = new Settings();
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(syncObject);
                    }
                }
                return defaultInstance;
            }
        }
    }
}
