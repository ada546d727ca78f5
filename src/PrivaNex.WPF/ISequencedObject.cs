namespace PrivaNex.WPF
{
    /// <summary>
    /// An item that knows its place in an ordered collection.
    /// </summary>
    public interface ISequencedObject
    {
        int SequenceNumber { get; set; }
    }
}
