/*
 * Provides one shared settings object, derived from ApplicationSettingsBase, that is created on
 * first read and guarded by a lock so that concurrent first reads still get a single instance.
 */
namespace SequencerFlow {
    
    
    public class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance;

        private static object syncObject = new object();

        public Settings() {
        }

        public static Settings DefaultInstance {
            get {
                if (Settings.defaultInstance == null) {
                    global::System.Threading.Monitor.Enter(Settings.syncObject);
                    try {
                        // Tested again under the lock because another thread may have created the
                        // instance between the first check and entering the monitor.
                        if (Settings.defaultInstance == null) {
                            Settings.defaultInstance = new Settings();
                        }
                    } finally {
                        global::System.Threading.Monitor.Exit(Settings.syncObject);
                    }
                }
                return Settings.defaultInstance;
            }
        }
        
    }
}
