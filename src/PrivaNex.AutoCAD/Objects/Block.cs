using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using System;

namespace PrivaNex.AutoCAD.Objects
{
    /// <summary>
    /// Class Block.
    /// Implements the <see cref="System.IEquatable{PrivaNex.AutoCAD.Objects.Block}" />
    /// Implements the <see cref="System.IComparable{PrivaNex.AutoCAD.Objects.Block}" />
    /// </summary>
    /// <seealso cref="System.IEquatable{PrivaNex.AutoCAD.Objects.Block}" />
    /// <seealso cref="System.IComparable{PrivaNex.AutoCAD.Objects.Block}" />
    public class Block : IEquatable<Block>, IComparable<Block>
    {
        /// <summary>
        /// Gets the document.
        /// </summary>
        /// <value>The document.</value>
        public Document Document { get; protected set; }
        /// <summary>
        /// Gets the block table record.
        /// </summary>
        /// <value>The block table record.</value>
        public BlockTableRecord BlockTableRecord { get; protected set; }
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Block" /> class.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="blockTableRecord">The block table record.</param>
        public Block(Document document, BlockTableRecord blockTableRecord)
        {
            Document = document;
            BlockTableRecord = blockTableRecord;
            // Read while the record is open: the list sorts after its transaction has ended.
            Name = blockTableRecord.Name;
        }

        /// <summary>
        /// Convert to string.
        /// </summary>
        /// <returns>System.String.</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Check if equal to another block
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns><c>true</c> if the names match, <c>false</c> otherwise.</returns>
        public bool Equals(Block other)
        {
            // Identity is the name alone, taken as case-sensitive, so same-named blocks from two
            // drawings compare equal.
            if (other == null) return false;
            return Name.Equals(other.Name);
        }

        /// <summary>
        /// Compare this to a block.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>System.Int32.</returns>
        public int CompareTo(Block other)
        {
            // Ordinal ordering puts upper-case names before lower-case, so "Zed" sorts ahead of
            // "abc".
            return String.Compare(Name, other.Name, StringComparison.Ordinal);
        }
    }
}
