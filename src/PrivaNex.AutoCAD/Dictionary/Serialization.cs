/*
 * Turns an object into a ResultBuffer for an Xrecord and back. SerializeXrecordData formats the
 * object with BinaryFormatter, and ChunkStream cuts the bytes into pieces of at most 127 bytes.
 * The buffer holds the type name as text, followed by one binary-chunk entry per piece, in order.
 * DeSerializeXrecordData joins the chunks into one stream and deserializes it through
 * DomainBinder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Autodesk.AutoCAD.DatabaseServices;

namespace PrivaNex.AutoCAD.Dictionary {
    public static class Serialization {
        /// <summary>
        /// Maximum size of each chunk: 300 bytes become chunks of 127, 127 and 46.
        /// </summary>
        const int MAX_CHUNK_LENGTH = 127;

        public static ResultBuffer SerializeXrecordData(Object objectToSerialize) {
            using (MemoryStream memStream = new MemoryStream( )) {
                BinaryFormatter binaryFormatter = new BinaryFormatter( );
                binaryFormatter.Serialize( memStream, objectToSerialize );
                byte[][] chunks = ChunkStream( memStream );

                // An empty stream yields no chunks, and null is returned instead of a buffer.
                if (chunks.Length > 0) {
                    List<TypedValue> values = new List<TypedValue>( );
                    // The reader starts at index 1, so this type name is skipped on the way back
                    // and the type comes from the serialized bytes.
                    values.Add( new TypedValue( ( int ) DxfCode.Text, objectToSerialize.GetType( ).FullName ) );

                    for (int i = 0; i < chunks.Length; i++) {
                        values.Add( new TypedValue( ( int ) DxfCode.BinaryChunk, chunks[i] ) );
                    }
                    return new ResultBuffer( values.ToArray( ) );
                }
                return null;
            }
        }

        /// <summary>
        /// A null buffer returns null. Otherwise every binary chunk after the first entry is
        /// appended in buffer order, so the chunks must stay in the order they were written.
        /// </summary>
        public static object DeSerializeXrecordData(ResultBuffer xrecordData) {
            if (xrecordData == null)
                return null;

            BinaryFormatter binaryFormatter = new BinaryFormatter( );
            binaryFormatter.Binder = new DomainBinder( );

            using (MemoryStream s = new MemoryStream( )) {
                TypedValue[] values = xrecordData.AsArray( );
                for (int i = 1; i < values.Length; i++) {
                    if (values[i].TypeCode == ( int ) DxfCode.BinaryChunk) {
                        Byte[] chunkBytes = ( Byte[] ) values[i].Value;
                        s.Write( chunkBytes, 0, chunkBytes.Length );
                    }
                }
                // Rewinds the written stream so Deserialize reads from its start rather than from
                // the end.
                s.Position = 0;

                return binaryFormatter.Deserialize( s );
            }
        }

        /// <summary>
        /// This handles resolution issues when trying to deserialize
        /// across multiple AppDomains. Only the settings types of the PrivaNex assemblies and the
        /// name mappings they hold are resolved; any other type in the data is refused.
        /// </summary>
        public class DomainBinder : SerializationBinder {
            /// <summary>
            /// Types from outside PrivaNex assemblies that BindToType still accepts: a string
            /// dictionary, its key-value pair and the runtime type of the default string comparer.
            /// </summary>
            static readonly Type[] StoredTypes = { typeof( Dictionary<string, string> ), typeof( KeyValuePair<string, string> ), EqualityComparer<string>.Default.GetType( ) };

            /// <summary>
            /// Compares only the text before the first comma, so version, culture and key in the
            /// stored name are ignored, and only the first loaded assembly with that name is tried.
            /// The type is returned if that assembly's name starts with "PrivaNex." or the type is
            /// in StoredTypes. Otherwise, including when no loaded assembly matches,
            /// SerializationException is thrown.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName) {
                String AssemblyName = assemblyName.Split( new char[] { ',' } )[0];

                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies( );
                for (int i = 0; i < assemblies.Length; i++) {
                    if (AssemblyName == assemblies[i].FullName.Split( new char[] { ',' } )[0]) {
                        Type type = assemblies[i].GetType( typeName );
                        if (type != null && (AssemblyName.StartsWith( "PrivaNex." ) || Array.IndexOf( StoredTypes, type ) >= 0))
                            return type;
                        break;
                    }
                }

                throw new SerializationException( "Unexpected type in the settings data: " + typeName );
            }
        }

        /// <summary>
        /// The chunk count is rounded up: 254 bytes give 2 chunks and 255 give 3, while an empty
        /// stream gives an empty array.
        /// </summary>
        public static byte[][] ChunkStream(MemoryStream stream) {
            int chunkCount = ( int ) Math.Ceiling( stream.Length / ( decimal ) MAX_CHUNK_LENGTH );
            byte[][] chunkArray = new Byte[chunkCount][];

            stream.Position = 0;
            int index = 0;
            int remaining = ( int ) stream.Length;
            while (remaining > 0) {
                int length = MAX_CHUNK_LENGTH;
                if (length > remaining) {
                    length = remaining;
                }
                byte[] chunk = new byte[length];
                int bytes = stream.Read( chunk, 0, length );
                if (bytes != 0) {
                    chunkArray[index] = chunk;
                    index++;
                } else {
                    break;
                }
                remaining -= bytes;
            }

            return chunkArray;
        }
    }
}
