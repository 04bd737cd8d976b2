namespace Elvora.Controls.Common
{
    /// <summary>The item of one page in a tab set: a document window's place among its group's tabs.</summary>
    public class PageItem
    {
    }
}
