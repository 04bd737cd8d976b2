/*
 * Declares the handler signature for events that carry CreateMenuEventArgs.
 */
namespace PluginManagement
{
    internal delegate void CreateMenuEventHandler(object sender, CreateMenuEventArgs e);
}
