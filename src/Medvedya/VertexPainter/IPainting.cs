/*
 * Implementers expose a read-only ModifyInfo through the modifyInfo property.
 */
namespace Medvedya.VertexPainter
{
    public interface IPainting
    {
        ModifyInfo modifyInfo { get; }
    }
}
