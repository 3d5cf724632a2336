/*
 * Keeps one lazily created, process-wide Settings object built on the framework's application
 * settings base. The object is created at most once, using double-checked locking on a private
 * lock object.
 */
#pragma warning disable 1591

namespace IdledWorkflow {
    
    
    public class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static Settings defaultInstance;

        private static object syncObject = new object();
        
        public static Settings DefaultInstance {
            get {
                // The unlocked check skips the lock once the instance exists. The second check
                // inside the lock stops two threads that both saw null from each creating an
                // instance.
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
                return defaultInstance;
            }
        }
    }
}
