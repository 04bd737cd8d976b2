namespace Elvora.Robur.Controls
{
    using Bootstrap;
    using Imaging;
    using ModelDescriptors;
    using ProjectTreeControls;
    using PropertyCollections;
    using PropertyEvents;
    using PropertyModel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using Elvora.ApplicationPlatform.Core;
    using Elvora.ApplicationPlatform.UserSettings;
    using Elvora.ApplicationPlatform.UserSettings.ProjectConfigurationSettings;
    using Elvora.Cad.View;
    using Elvora.Controls;
    using Elvora.Controls.Common;
    using Elvora.FoundationClasses;
    using Elvora.FoundationClasses.Diesel;
    using Elvora.FoundationClasses.Exceptions;

    internal class ProjectExplorer : UserControl
    {
        /// <summary>
        /// Cache record pairing a key and display text with its ModelDescriptor.
        /// </summary>
        private class IconCacheEntry
        {
            public string Key;
            public string DisplayText;
            public ModelDescriptor Item;
        }

        /// <summary>
        /// Each instance carries one configuration, so a handler with the plain EventArgs signature
        /// can tell which configuration was clicked.
        /// </summary>
        private sealed class ConfigurationClosure
        {
            public ProjectConfigurationInfo configuration;

            public void OnConfigurationClicked(object sender, EventArgs e)
            {
            }
        }

        
        private IContainer components;
        private TreeControl treeview;
        private Elvora.Controls.Common.ContextMenuEx contextMenu;

        private Font m_Bold;
        private Brush m_Brush;
        /// <summary>
        /// Node picked up by ItemDrag, held for the drag events that follow it.
        /// </summary>
        private PropertyNode m_DragNode;
        /// <summary>
        /// Cache of built icons keyed by strings from GetIconKey. The default string comparer is
        /// ordinal and case-sensitive, so a key must be built the same way each time to hit the
        /// cache.
        /// </summary>
        private Dictionary<string, Image> m_Images;
        private static float m_GuiScale;

        /// <summary>
        /// These images are static and shared by every explorer instance. Disposing them from one
        /// instance would affect all others.
        /// </summary>
        private static Image ic_coreitem;
        private static Image ic_model_error;
        private static Image ic_model_active;
        private static Image ic_model_on;
        private static Image ic_model_off;
        private static Image ic_model_synchronization;
        private static Image ic_model_conflict;
        private static Image ic_model_locked_blue;
        private static Image ic_model_locked_red;
        private static Image ic_model_locked_green;
        private static Image ic_ms_added_local;
        private static Image ic_ms_added_remote;
        private static Image ic_ms_error;
        private static Image ic_ms_master_only;
        private static Image ic_ms_modifed_conflict;
        private static Image ic_ms_modifed_local;
        private static Image ic_ms_modifed_remote;
        private static Image ic_ms_removed_remote;

        /// <summary>
        /// Runs once, before the first instance or static member is used. An exception here becomes
        /// a TypeInitializationException and leaves the type unusable for the rest of the
        /// AppDomain.
        /// </summary>
        static ProjectExplorer()
        {
            // Kept first, so the GUI scale read and the resource loads below run after startup
            // initialization.
            Startup2.EnsureInitialized();
            // Assigned only here, so the scale stays fixed for the life of the process.
            m_GuiScale = GdiHelp.GetGuiScaling();
            // The base item image is size 16, while every state image below is size 8, half of it.
            ic_coreitem = ResourceLoader.CreateImage(16, "");
            ic_model_error = ResourceLoader.CreateImage(8, "");
            ic_model_active = ResourceLoader.CreateImage(8, "");
            ic_model_on = ResourceLoader.CreateImage(8, "");
            ic_model_off = ResourceLoader.CreateImage(8, "");
            ic_model_synchronization = ResourceLoader.CreateImage(8, "");
            ic_model_conflict = ResourceLoader.CreateImage(8, "");
            ic_model_locked_blue = ResourceLoader.CreateImage(8, "");
            ic_model_locked_red = ResourceLoader.CreateImage(8, "");
            ic_model_locked_green = ResourceLoader.CreateImage(8, "");
            ic_ms_added_local = ResourceLoader.CreateImage(8, "");
            ic_ms_added_remote = ResourceLoader.CreateImage(8, "");
            ic_ms_error = ResourceLoader.CreateImage(8, "");
            ic_ms_master_only = ResourceLoader.CreateImage(8, "");
            ic_ms_modifed_conflict = ResourceLoader.CreateImage(8, "");
            ic_ms_modifed_local = ResourceLoader.CreateImage(8, "");
            ic_ms_modifed_remote = ResourceLoader.CreateImage(8, "");
            ic_ms_removed_remote = ResourceLoader.CreateImage(8, "");
        }

        public ProjectExplorer()
        {
        }

        private void Config_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void treeview_AfterSelect(object sender, PropertyNodeEventArgs e)
        {
        }

        private void treeview_DragOver(object sender, DragEventArgs e)
        {
        }

        private void treeview_DragEnter(object sender, DragEventArgs e)
        {
        }

        private void treeview_DragDrop(object sender, DragEventArgs e)
        {
        }

        private void treeview_ItemDrag(object sender, PropertyNodeEventArgs e)
        {
        }

        private void treeview_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void treeview_DefaultAction(object sender, HandledEventArgs e)
        {
        }

        private void treeview_AfterExpand(object sender, PropertyNodeEventArgs e)
        {
        }

        /// <summary>
        /// modifed is by ref so that nested calls all report into the caller's single flag.
        /// </summary>
        private void RefreshNode(PropertyNode node, ref bool modifed)
        {
        }

        public void RefreshTree()
        {
        }

        public void ExpandPath(string path)
        {
        }

        private PropertyNode FindNode(PropertyNodeCollection nodes, string id, string args)
        {
            return null;
        }

        /// <summary>
        /// Adding a whole collection to the queue keeps the nodes in collection order for first-in,
        /// first-out processing.
        /// </summary>
        private static void Enqueue(Queue<PropertyNode> queue, PropertyNodeCollection nodes)
        {
        }

        private void RefreshNodes(DieselEngine engine, PropertyNodeCollection nodes, string args, int depth, ref bool modifed)
        {
        }

        private static Image[] GetStateIcons(int flags)
        {
            return null;
        }

        private static Bitmap CombinedImage(Image bitmap, int flags)
        {
            return null;
        }

        private static string GetIconKey(string key, int flags)
        {
            return null;
        }

        protected override void Dispose(bool disposing)
        {
        }

        private void InitializeComponent()
        {
        }

    }

}
