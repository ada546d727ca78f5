/*
 * Builds the list of subassembly class names and abbreviations used for renaming. NameMappings
 * starts with Left and Right and adds each distinct ClassName from every subassembly of the given
 * assemblies. It then replaces default abbreviations with any saved in the drawing's settings
 * dictionary and sorts by name before filling itself. NameMapping derives a default abbreviation
 * from its name and compares by name, which drives both the de-duplication and the sort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using PrivaNex;
using PrivaNex.AutoCAD.Dictionary;
using PrivaNex.Civil3D.Objects;

namespace PrivaNex.EvdeTix.CorridorUtilities.RenameSubassemblies {
   public class NameMappings : ObservableCollection<NameMapping> {
      public NameMappings( IEnumerable<Assembly> assemblies ) {
         List<NameMapping> nameMappings = new List<NameMapping>();
         nameMappings.Add( new NameMapping( "Left" ) );
         nameMappings.Add( new NameMapping( "Right" ) );

         foreach ( var assembly in assemblies ) {
            foreach ( var subassembly in assembly.Subassemblies ) {
               NameMapping nameMapping = new NameMapping( subassembly.ClassName );
               // Contains uses Equals, so names match exactly and case-sensitively; a class named
               // Left or Right would merge with the side entries.
               if ( !nameMappings.Contains( nameMapping ) ) {
                  nameMappings.Add( new NameMapping( subassembly.ClassName ) );
               }
            }
         }

         SettingsDictionary settingsDict = new SettingsDictionary( "EVDETIX_SETTINGS", "RENAME_SUBASSEMBLIES_SETTINGS" );

         var resultBuffer = settingsDict.Data;

         if ( resultBuffer != null ) {
            // Any failure while reading or casting the saved data is swallowed, which leaves the
            // default abbreviations in place.
            try {
               Xrecord xrecord = Serialization.DeSerializeXrecordData( resultBuffer ) as Xrecord;
               foreach ( var nameMapping in nameMappings ) {
                  string value;
                  // Saved entries for names not in the current list are ignored.
                  if ( xrecord.DictMapping.TryGetValue( nameMapping.Name, out value ) ) {
                     nameMapping.Abbreviation = value;
                  }
               }
            } catch {

            }

         }

         nameMappings.Sort();
         nameMappings.ForEach( Add );
      }
   }

   public class NameMapping : IEquatable<NameMapping>, IComparable<NameMapping> {


      public string Name { get; protected set; }
      public string Abbreviation { get; set; }

      public NameMapping( string name ) {
         Name = name;
         createAbbreviation();
      }

      private void createAbbreviation() {
         if ( Name == "Left" ) {
            Abbreviation = "LT";
            return;
         }

         if ( Name == "Right" ) {
            Abbreviation = "RT";
            return;
         }

         string abbrev = "";

         // Keeps capitals and digits in order, so a name BasicLane2 gives BL2, and a name with
         // neither gives an empty abbreviation.
         foreach ( var ch in Name ) {
            if ( Char.IsUpper( ch ) )
               abbrev += ch.ToString();

            if ( Char.IsDigit( ch ) )
               abbrev += ch.ToString();
         }
         Abbreviation = abbrev;
      }

      public override string ToString() {
         return Name;
      }

      public bool Equals( NameMapping other ) {
         if ( other == null )
            return false;

         return ( this.Name == other.Name );
      }

      public int CompareTo( NameMapping other ) {
         // Ordinal comparison orders by character code, so every uppercase letter sorts before any
         // lowercase one.
         return string.Compare( this.Name, other.Name, StringComparison.Ordinal );
      }
   }


}
