namespace PlasticFlow {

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
                        System.Threading.Monitor.Exit(syncObject);
                    }
                }
                return Settings.defaultInstance;
            }
        }

        public Settings() {
        }

        private static object syncObject = new object();
    }
}
