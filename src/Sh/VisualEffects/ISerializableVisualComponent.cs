using System.IO;

namespace Sh.VisualEffects
{
    /// <summary>
    /// A component of an effect object whose settings are written to and read from the effect's
    /// binary description.
    /// </summary>
    public interface ISerializableVisualComponent
    {
        void Serialize(BinaryWriter writer);
        void Deserialize(BinaryReader reader);
    }
}
