/*
 * Builds one row view model per Assembly, in enumeration order, and keeps the source collection,
 * so row edits land on the same Assembly objects.
 */
using System.Collections.ObjectModel;

using PrivaNex;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;
using PrivaNex.Civil3D.Objects;

namespace PrivaNex.EvdeTix.CorridorUtilities {
   public class AssemblyViewModels : ObservableCollection<AssemblyViewModel> {
      public Assemblies Assemblies { get; protected set; }

      public AssemblyViewModels( Assemblies assemblies ) {
         Assemblies = assemblies;
         foreach ( Assembly assembly in Assemblies ) {
            Add( new AssemblyViewModel( assembly ) );
         }
      }
   }
}
