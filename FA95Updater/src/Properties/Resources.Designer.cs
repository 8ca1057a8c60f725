namespace FenveLia.PelviNor.FA95Updater.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan = new global::System.Resources.ResourceManager("FenveLia.PelviNor.FA95Updater.Properties.Resources", typeof(Resources).Assembly);
        
        internal static string AllFilesFilter {
            get {
                return resourceMan.GetString("AllFilesFilter");
            }
        }
        
        internal static string Ready {
            get {
                return resourceMan.GetString("Ready");
            }
        }
        
        internal static string Sending {
            get {
                return resourceMan.GetString("Sending");
            }
        }
        
        internal static string Writing {
            get {
                return resourceMan.GetString("Writing");
            }
        }
        
        internal static string Error {
            get {
                return resourceMan.GetString("Error");
            }
        }
    }
}
