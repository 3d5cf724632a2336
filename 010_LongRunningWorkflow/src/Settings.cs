/*
 * Lazily creates one shared Settings object on the first read of DefaultInstance, using
 * double-checked locking so that concurrent first reads create it only once.
 */
namespace LongRunningWorkflow
{
    public class Settings : System.Configuration.ApplicationSettingsBase 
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
                if (defaultInstance == null) 
                {
                    lock (syncObject)
                    {
                        // Checked again under the lock because another thread may have created the
                        // instance in the meantime.
                        if (defaultInstance == null)
                        {
                            defaultInstance = new Settings();
                        }
                    }
                }
                return defaultInstance;
            }
        }
    }
}
