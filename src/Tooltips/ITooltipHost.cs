/*
 * Contract for something that shows and hides a tooltip for a given target object.
 */
namespace Tooltips
{
    internal interface ITooltipHost
    {
        void DisplayTooltip(object target);

        void HideTooltip(object target);
    }
}
