namespace ParallelFlow {
    
    
    public class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance;
        public static Settings DefaultInstance {
            get {
                if (defaultInstance == null) {
                    lock (syncObject) {
                        if (defaultInstance == null) {
                            defaultInstance = new Settings();
                        }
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
