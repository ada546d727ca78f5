using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace PrivaNex.AutoCAD.Dictionary
{
    public static class XMLSerialization
    {
        /// <summary>
        /// A byte array of 300 bytes becomes three chunks of 127, 127 and 46 bytes.
        /// </summary>
        private const int MAX_CHUNK_LENGTH = 127;

        public static ResultBuffer SerializeXrecordData(object objectToSerialize, Type typeOfObjectToSerialize)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer xs = new XmlSerializer(typeOfObjectToSerialize);
                xs.Serialize(ms, objectToSerialize);

                // Always chunk the data into smaller byte arrays...
                byte[][] chunks = ChunkStream(ms);
                // Serialization always writes at least an XML declaration, so an empty result here
                // would only come from an empty stream; null is then returned.
                if (chunks.Length > 0)
                {
                    List<TypedValue> typedValues = new List<TypedValue>();

                    // The first TypedValue is used to store the type name of the object serialized. 
                    // Just in case we ever need to verify it later.
                    typedValues.Add(new TypedValue((int)DxfCode.Text, objectToSerialize.GetType().FullName));

                    // Then add the actual byte arrays as binary chunks
                    for (int i = 0; i < chunks.Length; i++)
                    {
                        // Group code 310 holds binary data, so each chunk is stored as one binary
                        // entry after the text entry holding the type name.
                        typedValues.Add(new TypedValue((int)DxfCode.BinaryChunk, chunks[i]));
                    }

                    return new ResultBuffer(typedValues.ToArray());
                }
            }

            return null;
        }

        public static object DeSerializeXrecordData(ResultBuffer xrecordData, Type typeOfObjectToSerialize)
        {
            if (xrecordData == null)
                return null;

            XmlSerializer xs = new XmlSerializer(typeOfObjectToSerialize);

            using (MemoryStream ms = new MemoryStream())
            {
                // Extract the byte arrays from the xrecord data
                TypedValue[] values = xrecordData.AsArray();
                // The loop starts at 1 to skip the leading type-name entry; any other entry whose
                // code is not 310 is ignored.
                for (int i = 1; i < values.Length; i++)
                {
                    if (values[i].TypeCode == (int)DxfCode.BinaryChunk)
                    {
                        var chunk = (byte[])values[i].Value;
                        // The chunks are appended in stored order, so the XML is rebuilt only if
                        // the record keeps that order.
                        ms.Write(chunk, 0, chunk.Length);
                    }
                }

                // Make sure to move the memory stream back to 0
                ms.Position = 0;

                return xs.Deserialize(ms);
            }
        }

        public static byte[][] ChunkStream(MemoryStream stream)
        {
            // The cast to decimal keeps the division from truncating, so a partial last chunk
            // still gets a slot; an empty stream gives zero chunks.
            int totalChunksNeeded = (int)Math.Ceiling(stream.Length / (decimal)MAX_CHUNK_LENGTH);
            var chunks = new byte[totalChunksNeeded][];

            // Read the bytes from the beginning
            stream.Position = 0;

            int index = 0;
            var remainingDataCount = (int)stream.Length;
            var bufferLength = MAX_CHUNK_LENGTH;
            
            while (remainingDataCount > 0)
            {
                // Minimize the buffer size, if needed
                if (bufferLength > remainingDataCount)
                {
                    bufferLength = remainingDataCount;
                }
    
                byte[] buffer = new byte[bufferLength];
                // A read shorter than the request is accepted, and the remaining count drops by
                // what was actually read.
                int actualReadBytes = stream.Read(buffer, 0, bufferLength);
                if (actualReadBytes > 0)
                {
                    chunks[index] = buffer;
                    index++;
                }
                else
                {
                    // Something failed. We should exit to avoid an infinite loop.
                    break;
                }

                remainingDataCount -= actualReadBytes;
            }

            return chunks;
        }

    }
}
