namespace MonitorFlow
{
    public class Settings : System.Configuration.ApplicationSettingsBase {
        private static Settings defaultInstance;
        
        public static Settings DefaultInstance {
            get {
                if ((defaultInstance == null)) {
                    System.Threading.Monitor.Enter(syncObject);
                    try {
                        if ((defaultInstance == null)) {
                            defaultInstance = new Settings();
                        }
                    }
                    finally {
                        // Monitor のロックを解除
                        System.Threading.Monitor.Exit(syncObject);
                    }
                }
                return defaultInstance;
            }
        }

        public Settings() {
        }

        private static object syncObject = new object();
    }
}
