namespace SydaLia.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SydaLia.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string MV5 {
            get {
                return ResourceManager.GetString("MV5", resourceCulture);
            }
        }
        
        internal static string P3000 {
            get {
                return ResourceManager.GetString("P3000", resourceCulture);
            }
        }
        
        internal static string P3K {
            get {
                return ResourceManager.GetString("P3K", resourceCulture);
            }
        }
        
        internal static string PLumen {
            get {
                return ResourceManager.GetString("PLumen", resourceCulture);
            }
        }
        
        internal static string PLumens_728 {
            get {
                return ResourceManager.GetString("PLumens_728", resourceCulture);
            }
        }
        
        internal static string PLumens_747 {
            get {
                return ResourceManager.GetString("PLumens_747", resourceCulture);
            }
        }
        
        internal static string PLumens_VP460 {
            get {
                return ResourceManager.GetString("PLumens_VP460", resourceCulture);
            }
        }
    }
}
