namespace FenveLia.PelviNor.FA95Updater {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Error {
        
        private static global::System.Resources.ResourceManager resourceMan = new global::System.Resources.ResourceManager("FenveLia.PelviNor.FA95Updater.Error", typeof(Error).Assembly);
        
        internal static string FileNotExist {
            get {
                return resourceMan.GetString("FileNotExist");
            }
        }
        
        internal static string PrefixError {
            get {
                return resourceMan.GetString("PrefixError");
            }
        }
        
        internal static string InvalidFileFormat {
            get {
                return resourceMan.GetString("InvalidFileFormat");
            }
        }
        
        internal static string NotSupportedFormat {
            get {
                return resourceMan.GetString("NotSupportedFormat");
            }
        }
    }
}
