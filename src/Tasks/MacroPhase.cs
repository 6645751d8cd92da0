/*
 * Lists macro phases in declared order: initial, ambient purge and sample, mask purge and sample,
 * finished.
 */
namespace MaskFit.Tasks
{
    public enum MacroPhase
    {
        Initial,
        AmbientPurge,
        AmbientSample,
        MaskPurge,
        MaskSample,
        Finished
    }
}
