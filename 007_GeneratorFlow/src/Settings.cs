/*
 * Holds the application settings class and gives every caller one shared instance, created lazily
 * on first request.
 */
namespace GeneratorFlow {
    
    
    public class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance;
        
        private static object syncObject = new object();
        
        public Settings() {
        }
        
        public static Settings DefaultInstance {
            get {
                // The outer check avoids locking once the instance exists; the inner check stops
                // two threads that both passed it from creating two instances.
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
    }
}
