/*
 * Declares the application settings class with no settings of its own and exposes one shared,
 * synchronized instance through GetDefaultInstance.
 */
namespace ChronometerGlider.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        public Settings() {
        }
        
        /// <summary>
        /// Created once, when the class is first used, and wrapped by Synchronized for access from
        /// several threads.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings GetDefaultInstance() {
            return defaultInstance;
        }
    }
}
