namespace PrivaNex.Civil3D.PointTable.Properties {
    /// <summary>
    ///   Klasa zasobu fortemnie typu przeznaczona do wyszukiwania zlokalizowanych ci¹gów itd.
    /// </summary>
    // Ta klasa zosta³a automatycznie wygenerowana za pomoc¹ narzêdzia StronglyTypedResourceBuilder
    // klasy za pomoc¹ narzêdzia takiego jak ResGen lub Visual Studio.
    // Aby dodaæ lub usun¹æ element cz³onkowski, nale¿y edytowaæ plik ResX, a nastêpnie
    // ponownie uruchomiæ narzêdzie ResGen z opcj¹ /str lub ponownie utworzyæ projekt programu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystapienie klasy ResourceManager u¿ywane przez t¹ klasê.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PrivaNex.Civil3D.PointTable.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przes³ania bie¿¹cz¹ wartoœæ w³aœciwoœci CurrentUICulture bie¿¹cego w¹tku, u¿ywaj¹c
        ///   tej klasy zasobu fortemnie typu, wyszukuj¹c zasoby.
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
    }
}
