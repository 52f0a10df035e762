/*
 * Reads and writes IEntity objects; the implementation alone chooses where they are kept.
 */
using UpdateManager.Data;

namespace UpdateManager.Services.EntitySerializer
{
    public interface IEntitySerializer
    {
        T Deserialize<T>() where T : IEntity;
        void Serialize<T>(T entity) where T : IEntity;
    }
}
