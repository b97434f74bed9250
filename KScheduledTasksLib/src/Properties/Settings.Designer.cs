namespace KScheduledTasksLib.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int broadcastLocalPortDeviceProtocolRaw {
            get {
                return ((int)(this["broadcastLocalPortDeviceProtocolRaw"]));
            }
            set {
                this["broadcastLocalPortDeviceProtocolRaw"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int broadcastLocalPortDeviceProtocol3000 {
            get {
                return ((int)(this["broadcastLocalPortDeviceProtocol3000"]));
            }
            set {
                this["broadcastLocalPortDeviceProtocol3000"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255.255.255.255")]
        public string broadcastAddress {
            get {
                return ((string)(this["broadcastAddress"]));
            }
            set {
                this["broadcastAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Auto")]
        public string networkCardAddress {
            get {
                return ((string)(this["networkCardAddress"]));
            }
            set {
                this["networkCardAddress"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("192.168.1.37,192.168.0.212,192.168.61.39,192.168.65.33,192.168.61.41")]
        public string firmwareDemoIPs {
            get {
                return ((string)(this["firmwareDemoIPs"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\Documents and Settings\\jsmith\\Desktop\\SV_551_MASTER_V3.3.1.3782_300311.kfw")]
        public string firmwareDemoFile {
            get {
                return ((string)(this["firmwareDemoFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("192.168.65.33,192.168.1.37,192.168.61.41,192.168.61.39")]
        public string configurationDemoIPs {
            get {
                return ((string)(this["configurationDemoIPs"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\Documents and Settings\\jsmith\\Desktop\\SV-551-Configuration-Feb07.kpt")]
        public string configurationDemoFile {
            get {
                return ((string)(this["configurationDemoFile"]));
            }
        }
    }
}
