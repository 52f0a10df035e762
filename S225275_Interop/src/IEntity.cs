namespace S225275_Interop
{
    /// <summary>
    /// Marker for the entities XmlEntitySerializer reads and writes.
    /// </summary>
    public interface IEntity
    {
    }
}
