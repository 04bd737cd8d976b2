namespace Elvora.Controls.ObjectInspection.PropertyInspector
{
    /// <summary>How objects given to the inspector join those it shows.</summary>
    public enum SelectMode
    {
        Replace,
        Add
    }
}
