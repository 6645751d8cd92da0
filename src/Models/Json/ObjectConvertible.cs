/*
 * Requires implementers to expose a single read-only JsonObject property of type Object.
 */
namespace MaskFit.Models.Json
{
    public interface ObjectConvertible
    {
        Object JsonObject { get; }
    }
}
