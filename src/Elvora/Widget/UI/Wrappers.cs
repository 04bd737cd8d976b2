using Elvora.Stg;

namespace Elvora.Widget.UI
{
    /// <summary>Options of the drawing views as values.</summary>
    public static class Wrappers
    {
        /// <summary>Whether fast graphics end when the view circles, kept with the drafting modes.</summary>
        public static WrappedOption FastGraphicsEximodeOption
        {
            get { return new WrappedOption(ElvoraOptions.Instance.StgEdit.FastGraphicsEximode); }
        }
    }

    public class WrappedOption
    {
        public WrappedOption(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
