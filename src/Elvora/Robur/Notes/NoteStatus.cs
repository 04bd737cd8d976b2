/*
 * Five note states, numbered 0 to 4, with NoteEnumConverter as their property type converter.
 */
using Elvora.ComponentModel;

namespace Elvora.Robur.Notes
{
    [PropertyTypeConverter(typeof(Converters.NoteEnumConverter))]
    public enum NoteStatus
    {
        No = 0,
        Accept = 1,
        Reject = 2,
        Done = 3,
        Cancel = 4,
    }
}
