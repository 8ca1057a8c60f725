namespace FenveLia.PelviNor.FA95Updater {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Message {
        
        private static global::System.Resources.ResourceManager resourceMan = new global::System.Resources.ResourceManager("FenveLia.PelviNor.FA95Updater.Message", typeof(Message).Assembly);
        
        internal static string RestartConfirm {
            get {
                return resourceMan.GetString("RestartConfirm");
            }
        }
        
        internal static string RestartComplete {
            get {
                return resourceMan.GetString("RestartComplete");
            }
        }
        
        internal static string UpdateComplete {
            get {
                return resourceMan.GetString("UpdateComplete");
            }
        }
    }
}
