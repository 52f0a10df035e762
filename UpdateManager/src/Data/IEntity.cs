namespace UpdateManager.Data
{
    /// <summary>
    /// Basic interface for entity
    /// </summary>
    public interface IEntity
    {
    }
}
