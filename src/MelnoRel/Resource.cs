namespace MelnoRel {
    using System.Diagnostics;
    
    
    /// <summary>
    ///   En strengt typet ressursklasse som inngår i oppslag etter strenger osv.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        /// <summary>
        /// Created lazily on first read of ResourceManager and then reused for every lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Stays null until Culture is set; a null culture makes each lookup use the current
        /// thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Returnerer den bufrede ResourceManager-forekomsten som brukes av denne klassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // No lock, so two threads racing here can each build a manager; only one is kept,
                // and either serves the same lookups.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource name, namespace plus file, or
                    // every GetString returns null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MelnoRel.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overstyrer den gjeldende trådens CurrentUICulture-egenskap for alle
        ///   ressursoppslag som bruker denne strengt typede ressursklassen.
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
        
        /// <summary>
        ///   Slår opp en lokalisert streng som ligner på &quot;Skal vi sjekke for oppdateringer og legge inn databaser til WordPad? &quot;.
        /// </summary>
        internal static string Bruks_ynorobot_wordpad {
            get {
                // Returns null when the key is absent from the resource set for the chosen culture
                // and its fallbacks.
                return ResourceManager.GetString("Bruks_ynorobot_wordpad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår opp en lokalisert streng som ligner på &quot;Skal vi sjekke for oppdateringer og legge inn databaser til Winnynorsk? &quot;.
        /// </summary>
        internal static string Bruks_ynorobot_wordpad_ny {
            get {
                return ResourceManager.GetString("Bruks_ynorobot_wordpad_ny", resourceCulture);
            }
        }
    }
}
