/*
 * A serializable holder that stores the name-to-abbreviation pairs copied from the mappings in the
 * drawing's settings dictionary.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace PrivaNex.EvdeTix.CorridorUtilities.RenameSubassemblies {
   [Serializable()]
   public class Xrecord {
      public Dictionary<string, string> DictMapping = new Dictionary<string, string>();

      public Xrecord( IEnumerable<NameMapping> nameMappings ) {
         foreach ( var nm in nameMappings ) {
            // Add throws on a repeated name; NameMappings holds each name once.
            DictMapping.Add( nm.Name, nm.Abbreviation );
         }
      }

      [OnDeserializing()]
      public void SetOptionalFieldDefaults( StreamingContext context ) {

      }
   }
}
