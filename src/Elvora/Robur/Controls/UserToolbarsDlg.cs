/*
 * Dialog for editing user toolbar sets, each stored as a JSON file in AppCommon.ToolbarFolder. The
 * list shows every menu command, and the tree shows the current set's folders and commands; it is
 * edited by dragging list items onto it, dragging nodes within it, and a context menu. DoInit
 * fills the list, loads a chosen file into Toolbars and draws the tree; DoCommit reads the tree
 * back into Toolbars, writes it through ToolbarPersistence and records the path. Each node's Tag
 * holds its item kind, which is how the tree is read back. The chosen file travels through static
 * AppCommon state shared with Execute and the add and remove dialogs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using Newtonsoft.Json;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Elvora.ApplicationPlatform;
using Elvora.Controls;
using Elvora.Controls.Dialogs;
using Elvora.ApplicationEnvironment;
using Elvora.Robur.UltimateTools;

namespace Elvora.Robur.Controls
{
    internal partial class UserToolbarsDlg : SimpleDlg
    {
        /// <summary>
        /// One node of the toolbar model: a Toolbar root, a Folder with child items, or a Command
        /// named by its Title. Only the factory methods build one; each starts with an empty
        /// Children list whatever its kind, and Title stays settable because ReadItems fills it
        /// after creating the item.
        /// </summary>
        private class ToolbarItem
        {
            public static ToolbarItem CreateRoot()
            {
                // A root item of kind Toolbar titled with the toolbar name; WriteItems refuses
                // this kind, so such an item cannot be saved as an entry.
                return new ToolbarItem(ToolbarItemKind.Toolbar, TtkStrings.UI_ToolbarName);
            }
            public static ToolbarItem CreateFromName(string name)
            {
                return new ToolbarItem(ToolbarItemKind.Command, name);
            }
            public static ToolbarItem CreateEmpty()
            {
                return new ToolbarItem(ToolbarItemKind.Folder, TtkStrings.UI_Folder);
            }
            private ToolbarItem(ToolbarItemKind kind, string name)
            {
                Kind = kind;
                Title = name;
                Children = new List<ToolbarItem>();
            }
            public ToolbarItemKind Kind { get; private set; }
            public List<ToolbarItem> Children { get; private set; }
            public string Title { get; set; }
        }
        /// <summary>
        /// Data behind one command-list entry, kept in ListViewItem.Tag and read back on drop: the
        /// command's UI name, a copy of its normal image, and GroupId, the index of its group in
        /// the menu bar's CommandGroups, which also serves as its image key.
        /// </summary>
        private class CommandInfo
        {
            public string UiName;
            public Bitmap NormalImage;
            public int GroupId;
            public override string ToString()
            {
                return UiName;
            }
        }
        private class ToolbarPersistence
        {
            private void WriteIndent(StreamWriter sw, int level)
            {
                for (int i = 0; i < level; i++)
                    sw.Write("  ");
            }
            /// <summary>
            /// This reads items until the array ends. A "Kind" property creates a new item, the
            /// "Name" that follows sets the title of the last item added, and its "Items" are read
            /// into its children.
            /// </summary>
            private void ReadItems(JsonReader jsonReader, List<ToolbarItem> items)
            {
                while (jsonReader.Read())
                {
                    switch (jsonReader.TokenType)
                    {
                        // EndArray ends this call, so a call made for Items stops at the end of
                        // its own array and the caller goes on with the next object; the top-level
                        // call ends at the file's closing bracket. Tokens other than property
                        // names and EndArray are skipped.
                        case JsonToken.EndArray:
                            {
                                return;
                            }
                        case JsonToken.PropertyName:
                            {
                                switch ((string)jsonReader.Value)
                                {
                                    case "Kind":
                                        {
                                            // The Kind value is parsed by enum name, with Folder
                                            // used if no token follows; a name that is not a
                                            // ToolbarItemKind member makes Enum.Parse throw.
                                            // Folder creates an empty folder, and any other kind,
                                            // Toolbar included, becomes a command with an empty
                                            // title.
                                            var kind = (ToolbarItemKind)Enum.Parse(typeof(ToolbarItemKind), (string)(jsonReader.Read() ? jsonReader.Value : "Folder"));
                                            var item = kind == ToolbarItemKind.Folder ? ToolbarItem.CreateEmpty() : ToolbarItem.CreateFromName(string.Empty);
                                            items.Add(item);
                                            break;
                                        }
                                    case "Name":
                                        {
                                            if (jsonReader.Read())
                                            {
                                                // Name sets the title of the item added last, so
                                                // each object needs Kind before Name; a Name with no
                                                // item yet makes Last throw
                                                // InvalidOperationException.
                                                var item = items.Last();
                                                item.Title = (string)jsonReader.Value;
                                            }
                                            break;
                                        }
                                    case "Items":
                                        {
                                            // The recursive call fills the children of the item
                                            // added last.
                                            ReadItems(jsonReader, items.Last().Children);
                                            break;
                                        }
                                }
                                break;
                            }
                    }
                }
            }
            /// <summary>
            /// JSON is written by hand with two spaces per level, titles as JSON strings, and a
            /// comma between objects.
            /// </summary>
            private void WriteItems(StreamWriter sw, int level, List<ToolbarItem> items)
            {
                // For one command named Open at level 0 the output lines are [, then two spaces
                // and {, then four spaces and "Kind": "Command", then four spaces and "Name":
                // "Open", then two spaces and }, then ].
                WriteIndent(sw, level);
                sw.Write("[");
                foreach (var item in items)
                {
                    sw.WriteLine();
                    WriteIndent(sw, level + 1);
                    sw.Write("{");
                    sw.WriteLine();
                    WriteIndent(sw, level + 2);
                    sw.Write("\"Kind\": ");
                    sw.Write("\"{0}\",", item.Kind);
                    sw.WriteLine();
                    WriteIndent(sw, level + 2);
                    sw.Write("\"Name\": ");
                    sw.Write(JsonConvert.ToString(item.Title));
                    switch (item.Kind)
                    {
                        case ToolbarItemKind.Toolbar:
                            {
                                // Only Folder and Command items can be written; this exception is
                                // caught in SaveToolbarSet and shown to the user.
                                throw new InvalidOperationException(TtkStrings.ToolbarNotWritableAsItem);
                            }
                        case ToolbarItemKind.Command:
                            {
                                break;
                            }
                        case ToolbarItemKind.Folder:
                            {
                                sw.Write(",");
                                sw.WriteLine();
                                WriteIndent(sw, level + 2);
                                sw.Write("\"Items\": ");
                                // Children are written two levels deeper. The nested call indents
                                // its opening bracket too, so spaces sit between "Items": and [,
                                // and the two line breaks that follow leave an empty line before
                                // the folder's closing brace; JSON readers skip this whitespace.
                                WriteItems(sw, level + 2, item.Children);
                                sw.WriteLine();
                                break;
                            }
                    }
                    sw.WriteLine();
                    WriteIndent(sw, level + 1);
                    // Every object but the last is followed by a comma.
                    sw.Write(item == items.Last() ? "}" : "},");
                }
                // An empty list, such as a folder with no children, is written as [] with nothing
                // between.
                if (items.Count == 0)
                    sw.Write("]");
                else
                {
                    sw.WriteLine();
                    WriteIndent(sw, level);
                    sw.Write("]");
                }
            }
            /// <summary>
            /// A write error is told to the user and gives false. The hotKeys argument is not
            /// written.
            /// </summary>
            public bool SaveToolbarSet(string path, List<ToolbarItem> toolbars, Dictionary<string, string> hotKeys)
            {
                try
                {
                    // The file is overwritten, not appended to; Encoding.UTF8 writes a byte order
                    // mark, which the StreamReader in LoadToolbarSet recognises.
                    using (StreamWriter sw = new StreamWriter(path, false, Encoding.UTF8))
                    {
                        WriteItems(sw, 0, toolbars);
                    }
                    return true;
                }
                catch (Exception e)
                {
                    UiExtension.ShowMsgBox(e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            /// <summary>
            /// Clears toolbars first, so a missing file gives an empty set. Reading errors are not
            /// caught here and reach the caller; hotKeys is neither read nor filled.
            /// </summary>
            public void LoadToolbarSet(string path, List<ToolbarItem> toolbars, Dictionary<string, string> hotKeys)
            {
                toolbars.Clear();
                if (File.Exists(path))
                    using (var jsonReader = new JsonTextReader(new StreamReader(path)))
                    {
                        ReadItems(jsonReader, toolbars);
                    }
            }
        }
        public UserToolbarsDlg()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Fills the command list with one entry per command of every menu bar group, each tagged
        /// with its CommandInfo, then sorts it by text; BeginUpdate and EndUpdate keep it from
        /// redrawing while it fills.
        /// </summary>
        private void InitCommandsListView()
        {
            lvAll.BeginUpdate();
            lvAll.Items.Clear();
            foreach (var group in PlatformApp.Instance.MenuBar().CommandGroups)
                foreach (var command in group.Commands)
                {
                    var groupIndex = PlatformApp.Instance.MenuBar().CommandGroups.IndexOf(command.Group);
                    var info = new CommandInfo()
                    {
                        UiName = command.UIName,
                        NormalImage = command.NormalImage != null ? new Bitmap(command.NormalImage, new Size(command.NormalImage.Width, command.NormalImage.Height)) : null,
                        GroupId = groupIndex,
                    };
                    ListViewItem itm = new ListViewItem(info.UiName);
                    itm.Tag = info;
                    itm.ToolTipText = TtkStrings.EmptyToProcceed;
                    if (command.NormalImage != null)
                    {

                        // The image is found by its key, the group index: imageListTrg already
                        // holds three stock images at 0 to 2.
                        itm.ImageKey = groupIndex.ToString();
                        // Only the first image stored for a group is kept under that key, so every
                        // command of the group shows that image.
                        if (!imageListTrg.Images.ContainsKey(groupIndex.ToString()))
                            imageListTrg.Images.Add(groupIndex.ToString(), info.NormalImage);
                    }

                    lvAll.Items.Add(itm);
                }
            lvAll.Sorting = SortOrder.Ascending;
            lvAll.Sort();
            lvAll.EndUpdate();
        }
        /// <summary>
        /// Picks the toolbar file and loads it into Toolbars. With AppCommon.ToolbarPath empty, the
        /// first file by name is used, or with no files the default toolbar name, which leaves
        /// nothing to load. AppCommon.ToolbarPath is then set to that name in the toolbar folder,
        /// the combo is filled and selected, the editor mask is adjusted, and
        /// ChangeToolbarForm(false) runs last.
        /// </summary>
        private void InitToolbars()
        {
            string toolbarName = AppCommon.ToolbarPath;
            string toolName = Path.GetFileName(toolbarName);
            AppCommon.IsEditorToolbar = false;
            var pattern = string.Format("*.{0}", AppCommon.ToolbarExtension);
            // Directory.GetFiles throws DirectoryNotFoundException when the toolbar folder does
            // not exist.
            string[] files = Directory.GetFiles(AppCommon.ToolbarFolder, pattern);
            Array.Sort(files);
            if (toolbarName == "")
                if (files.Length > 0)
                {
                    toolbarName = files[0];
                    toolName = Path.GetFileName(toolbarName);
                }
                else
                    toolName = TtkStrings.UI_ToolbarName;
            AppCommon.ToolbarPath = Path.Combine(AppCommon.ToolbarFolder, toolName);
            var index = 0;
            // Normally the combo is rebuilt from the files, and the one whose file name matches is
            // selected, or index 0 if none does. When NewToolbarCreate is set, the combo keeps its
            // items, the last one is selected and the flag is cleared.
            if (AppCommon.NewToolbarCreate == false)
            {
                cbTolbars.Items.Clear();
                foreach (var file in files)
                {
                    var fileName = Path.GetFileName(file);
                    if (fileName == toolName)
                        index = cbTolbars.Items.Count;
                    cbTolbars.Items.Add(fileName);
                }
            }
            else
            {
                index = cbTolbars.Items.Count - 1;
                AppCommon.NewToolbarCreate = false;
            }
            // Setting a different index fires cbTolbars_SelectedIndexChanged, which resets
            // AppCommon.ToolbarPath from the selected name and calls ChangeToolbarForm(true).
            if (cbTolbars.Items.Count > 0)
                cbTolbars.SelectedIndex = index;
            // When the selected name equals TtkStrings.EditorName, the set counts as the editor
            // toolbar and a ToolbarMask of, say, Main becomes Editor.Main; a mask that already
            // starts with Editor is left alone.
            if (cbTolbars.Text == TtkStrings.EditorName && !(AppCommon.ToolbarMask.StartsWith("Editor")))
                AppCommon.IsEditorToolbar = true;
            if (AppCommon.IsEditorToolbar && !(AppCommon.ToolbarMask.StartsWith("Editor")))
                AppCommon.ToolbarMask = "Editor." + AppCommon.ToolbarMask;
            // toolbarName is the full path of the chosen file, or AppCommon.ToolbarPath as it came
            // in; an empty name matches no file, so the set loads empty.
            new ToolbarPersistence().LoadToolbarSet(toolbarName, Toolbars, HotKeys);
            ChangeToolbarForm(false);
        }
        /// <summary>
        /// Rebuilds the command list like InitCommandsListView, keeping only commands whose UI name
        /// passes StringMatch with the pattern built by tbFilter_TextChanged. The image copy of a
        /// skipped command is disposed at once, since no list entry holds it.
        /// </summary>
        private void FilterListView(string pattern)
        {
            lvAll.BeginUpdate();
            lvAll.Items.Clear();
            foreach (var group in PlatformApp.Instance.MenuBar().CommandGroups)
                foreach (var command in group.Commands)
                {
                    var groupIndex = PlatformApp.Instance.MenuBar().CommandGroups.IndexOf(command.Group);
                    var info = new CommandInfo()
                    {
                        UiName = command.UIName,
                        NormalImage = command.NormalImage != null ? new Bitmap(command.NormalImage, new Size(command.NormalImage.Width, command.NormalImage.Height)) : null,
                        GroupId = groupIndex,
                    };
                    if (StringMatch(info.UiName, pattern))
                    {
                        ListViewItem itm = new ListViewItem(info.UiName);
                        itm.Tag = info;
                        itm.ToolTipText = TtkStrings.EmptyToProcceed;
                        if (command.NormalImage != null)
                        {
                            itm.ImageKey = groupIndex.ToString();
                            if (!imageListTrg.Images.ContainsKey(groupIndex.ToString()))
                                imageListTrg.Images.Add(groupIndex.ToString(), info.NormalImage);
                        }
                        lvAll.Items.Add(itm);
                    }
                    else if (info.NormalImage != null)
                        info.NormalImage.Dispose();
                }
            lvAll.Sorting = SortOrder.Ascending;
            lvAll.Sort();
            lvAll.EndUpdate();
        }
        /// <summary>
        /// Fills a tree node from an item, depth first: the Tag gets the item kind so StoreTreeNode
        /// can read it back, Toolbar and Folder items add one child node per child, and the text is
        /// set last. A command whose UI name is found among the menu bar's commands and has a
        /// normal image gets its group index as image index and stores the image in imageListTrg
        /// under that index as key; other commands and folders get index 2.
        /// </summary>
        private void PrepareTreeNode(TreeNode node, ToolbarItem item)
        {
            int imageIndex = 2;
            node.Tag = item.Kind;
            switch (item.Kind)
            {
                case ToolbarItemKind.Toolbar:
                    {
                        imageIndex = 2;
                        foreach (var subItem in item.Children)
                        {
                            var newNode = node.Nodes.Add(string.Empty);
                            PrepareTreeNode(newNode, subItem);
                        }
                        break;
                    }
                case ToolbarItemKind.Command:
                    {
                        MenuCommand command = null;
                        var commandFound = false;
                        foreach (var group in PlatformApp.Instance.MenuBar().CommandGroups)
                        {
                            // The flag carries the inner break out of the outer loop as well, so
                            // the first command with that UI name wins.
                            foreach (var cmd in group.Commands)
                                if (cmd.UIName == item.Title)
                                {
                                    command = cmd;
                                    commandFound = true;
                                    break;
                                }
                            if (commandFound)
                                break;
                        }

                        if (command != null && command.NormalImage != null)
                        {
                            imageIndex = PlatformApp.Instance.MenuBar().CommandGroups.IndexOf(command.Group);
                            if (!imageListTrg.Images.ContainsKey(imageIndex.ToString()))
                                imageListTrg.Images.Add(imageIndex.ToString(), command.NormalImage);
                        }
                        else imageIndex = 2;
                        break;
                    }
                case ToolbarItemKind.Folder:
                    {
                        foreach (var subItem in item.Children)
                            PrepareTreeNode(node.Nodes.Add(string.Empty), subItem);
                        if (imageListTrg.Images.ContainsKey("2"))
                            imageIndex = 2;
                        if (item.Children.Count > 0 && imageListTrg.Images.ContainsKey(item.Children[0].Title))
                            imageIndex = 2;
                        break;

                    }
            }
            node.ImageIndex = imageIndex;
            node.SelectedImageIndex = imageIndex;
            node.Text = item.Title;
        }
        /// <summary>
        /// Rebuilds the tree from Toolbars, one top-level node per item.
        /// </summary>
        private void RestoreActiveToolbar()
        {
            tvToolbar.Nodes.Clear();
            tvToolbar.ImageIndex = 335;
            tvToolbar.SelectedImageIndex = 335;
            foreach (var item in Toolbars)
            {
                var node = tvToolbar.Nodes.Add(string.Empty);
                PrepareTreeNode(node, item);
            }
        }
        /// <summary>
        /// The item kind is the node's Tag: a folder keeps its title and children, and anything
        /// else is a command named by its text.
        /// </summary>
        private ToolbarItem StoreTreeNode(TreeNode node)
        {
            ToolbarItem item;

            // Tag holds a boxed enum, so the value is compared with Equals.
            if (Equals(node.Tag, ToolbarItemKind.Folder))
            {
                item = ToolbarItem.CreateEmpty();
                item.Title = node.Text;
                foreach (TreeNode subNode in node.Nodes)
                    item.Children.Add(StoreTreeNode(subNode));
            }
            else
            {
                item = ToolbarItem.CreateFromName(node.Text);
            }

            return item;

        }
        /// <summary>
        /// Replaces Toolbars with the tree's top-level nodes read back in order, so the saved model
        /// matches what the user sees.
        /// </summary>
        private void StoreActiveToolbar()
        {
            Toolbars.Clear();
            foreach (TreeNode node in tvToolbar.Nodes)
                Toolbars.Add(StoreTreeNode(node));
        }
        /// <summary>
        /// The order matters: InitToolbars loads Toolbars, which RestoreActiveToolbar then draws.
        /// </summary>
        protected override void DoInit()
        {
            InitCommandsListView();
            InitToolbars();
            RestoreActiveToolbar();
        }
        /// <summary>
        /// The tree is read back into Toolbars before writing. The file is the selected combo entry
        /// in the toolbar folder, or the file name of the current path when none is selected. A
        /// failed save returns false and leaves AppCommon.ToolbarPath unchanged; success records
        /// the written path there.
        /// </summary>
        protected override bool DoCommit()
        {
            StoreActiveToolbar();
            var fileName = cbTolbars.SelectedItem != null ? cbTolbars.SelectedItem.ToString() : Path.GetFileName(AppCommon.ToolbarPath);
            string toolbarName = AppCommon.ToolbarFolder;
            toolbarName = Path.Combine(toolbarName, fileName);
            // The extension is added when the path does not contain it anywhere: with extension
            // ext, Main becomes Main.ext, while Main.ext is left as it is.
            if (!toolbarName.Contains(AppCommon.ToolbarExtension))
                toolbarName += string.Format(".{0}", AppCommon.ToolbarExtension);
            if (!new ToolbarPersistence().SaveToolbarSet(toolbarName, Toolbars, HotKeys))
                return false;
            AppCommon.ToolbarPath = toolbarName;
            return true;
        }
        /// <summary>
        /// Stores the given path in AppCommon.ToolbarPath before the dialog is shown, since
        /// InitToolbars reads it. Returns true only for OK.
        /// </summary>
        public static bool Execute(string toolbarPath)
        {
            using (var dlg = new UserToolbarsDlg())
            {
                AppCommon.ToolbarPath = toolbarPath;
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    return true;
                }
                else return false;
            }
        }
        /// <summary>
        /// Remove is offered only with a node selected.
        /// </summary>
        private void contextMenuStrip2_Opening(object sender, CancelEventArgs e)
        {
            tsmRemove.Enabled = tvToolbar.SelectedNode != null;
        }
        /// <summary>
        /// Removes the selected node together with everything under it; Toolbars changes only when
        /// DoCommit reads the tree back.
        /// </summary>
        private void tsmRemove_Click(object sender, EventArgs e)
        {
            var selected = tvToolbar.SelectedNode;
            if (selected != null)
            {
                tvToolbar.Nodes.Remove(selected);
            }
        }

        private void lvAll_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Offers Move on entry; DragOver then decides for each pointer position.
        /// </summary>
        private void tvToolbar_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// The node under the pointer is selected as the drop cue. Dragged tree nodes over empty
        /// space, and data that is neither a list item nor a tree node, are refused with None.
        /// </summary>
        private void tvToolbar_DragOver(object sender, DragEventArgs e)
        {
            Point targetPoint = tvToolbar.PointToClient(new Point(e.X, e.Y));
            TreeNode hoverNode = tvToolbar.GetNodeAt(targetPoint);

            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                if (hoverNode != null)
                {
                    e.Effect = DragDropEffects.Move;
                    tvToolbar.SelectedNode = hoverNode;
                }
            }
            else if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                if (hoverNode != null)
                {
                    e.Effect = DragDropEffects.Move;
                    tvToolbar.SelectedNode = hoverNode;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Items from the command list add a node named after the command, and dragged tree nodes
        /// move with theirs, into the folder dropped on or the folder of the command dropped on.
        /// The new node's icon is the command's group index when that image is available, and 2
        /// otherwise.
        /// </summary>
        private void tvToolbar_DragDrop(object sender, DragEventArgs e)
        {
            Point targetPoint = tvToolbar.PointToClient(new Point(e.X, e.Y));
            // A null target means the top level of the tree.
            TreeNode targetNode = FolderOf(tvToolbar.GetNodeAt(targetPoint));
            TreeNode newNode = null;
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                if (targetNode == null)
                {
                    newNode = tvToolbar.Nodes.Add(((CommandInfo)((ListViewItem)e.Data.GetData(typeof(ListViewItem))).Tag).UiName);
                }
                else
                    newNode = targetNode.Nodes.Add(((CommandInfo)((ListViewItem)e.Data.GetData(typeof(ListViewItem))).Tag).UiName);
                // Dropped commands are tagged Command so that StoreTreeNode writes them as
                // commands.
                newNode.Tag = ToolbarItemKind.Command;
            }
            else if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                newNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                // A node does not move into itself or a node under it.
                for (TreeNode node = targetNode; node != null; node = node.Parent)
                    if (node == newNode)
                        return;
                // The node is detached first, because a TreeNode can belong to only one collection
                // at a time.
                newNode.Remove();
                (targetNode == null ? tvToolbar.Nodes : targetNode.Nodes).Add(newNode);
            }
            if (newNode == null)
                return;
            // Icon index 2 is the default, so a moved tree node is redrawn with index 2 whatever
            // it showed before; only commands dropped from the list can get their group index.
            var index = 2;
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                var name = ((CommandInfo)((ListViewItem)e.Data.GetData(typeof(ListViewItem))).Tag).GroupId.ToString();

                // When imageListTrg has no image under the group key yet, the command's image copy
                // is added under it; a command with no image keeps index 2.
                if (imageListTrg.Images.ContainsKey(name))
                    index = ((CommandInfo)((ListViewItem)e.Data.GetData(typeof(ListViewItem))).Tag).GroupId;
                else
                {
                    var bmp = ((CommandInfo)((ListViewItem)e.Data.GetData(typeof(ListViewItem))).Tag).NormalImage;
                    if (bmp != null)
                    {
                        imageListTrg.Images.Add(name, bmp);
                        index = ((CommandInfo)((ListViewItem)e.Data.GetData(typeof(ListViewItem))).Tag).GroupId;
                    }



                }
            }
            newNode.ImageIndex = index;
            newNode.SelectedImageIndex = index;
            tvToolbar.SelectedNode = newNode;
            newNode.EnsureVisible();

        }

        /// <summary>
        /// The node itself is the drag data, so DragOver and DragDrop find it with
        /// typeof(TreeNode); lvAll_ItemDrag does the same with the ListViewItem.
        /// </summary>
        private void tvToolbar_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = (TreeNode)e.Item;
            DoDragDrop(node, DragDropEffects.Move);
        }

        private void lvAll_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ListViewItem item = (ListViewItem)e.Item;
            DoDragDrop(item, DragDropEffects.Move);
        }
        /// <summary>
        /// Points AppCommon.ToolbarPath at the newly selected file in the toolbar folder before
        /// ChangeToolbarForm(true) runs.
        /// </summary>
        private void cbTolbars_SelectedIndexChanged(object sender, EventArgs e)
        {
            AppCommon.ToolbarPath = Path.Combine(AppCommon.ToolbarFolder, cbTolbars.SelectedItem.ToString());
            ChangeToolbarForm(true);
        }
        /// <summary>
        /// Adds a folder node named Folder into the folder found for the selected node, or at the
        /// top level when there is none, then starts label editing so the user can rename it. The
        /// Folder tag makes StoreTreeNode keep it as a folder.
        /// </summary>
        private void tsmAddFolder_Click(object sender, EventArgs e)
        {
            var selectedNode = FolderOf(tvToolbar.SelectedNode);
            var newNode = new TreeNode("Folder") { Tag = ToolbarItemKind.Folder };
            newNode.ImageIndex = 2;
            newNode.SelectedImageIndex = 2;
            if (selectedNode == null)
                tvToolbar.Nodes.Add(newNode);
            else
                selectedNode.Nodes.Add(newNode);
            tvToolbar.SelectedNode = newNode;
            newNode.BeginEdit();
        }
        private void btnSetHotKey_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// After the add dialog ends with OK, InitToolbars chooses the toolbar list and current
        /// file again; btnRemoveToolbar_Click does the same after a removal.
        /// </summary>
        private void btnAddToolbar_Click(object sender, EventArgs e)
        {
            using (var form = new CreateNewToolbarDlg())
                if (DialogResult.OK == form.ShowDialog())
                    InitToolbars();
        }
        private void btnRemoveToolbar_Click(object sender, EventArgs e)
        {
            using (var form = new DeleteToolbarDlg())
                if (DialogResult.OK == form.ShowDialog())
                    InitToolbars();            
        }

        /// <summary>
        /// Shows the pressed key as its modifiers, a plus sign and the key code: Ctrl with S gives
        /// Control+S, and S alone gives None+S.
        /// </summary>
        private void tbHotKey_KeyDown(object sender, KeyEventArgs e)
        {
            string keyValue = e.Modifiers.ToString() + "+" + e.KeyCode.ToString();
            tbHotKey.Text = keyValue;
            e.Handled = true;
        }

        /// <summary>
        /// Builds the StringMatch pattern from the trimmed filter text: ab gives ***ab***, empty
        /// text gives ***, and ab*cd gives ***ab*cd. Only the text on either side of the first star
        /// is used, so a*b*c gives ***a*b.
        /// </summary>
        private void tbFilter_TextChanged(object sender, EventArgs e)
        {
            var filter = tbFilter.Text.Trim();
            
            if (filter.Contains('*'))
            {
                var parts = filter.Split('*');
                var pattern = "***" + parts[0] + "*" + parts[1];
                FilterListView(pattern);
            }
            else
                if (String.IsNullOrEmpty(filter))
                    FilterListView("***");
                else
                    FilterListView("***" + filter + "***");
        }

        private void btnRemoveHotKey_Click(object sender, EventArgs e)
        {
            tbHotKey.Text = "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls from the form's resources and wires the drag and drop, context menu,
        /// filter, hot key and toolbar button handlers. The tree draws from imageListStd and the
        /// command list from imageListTrg; each loads three stock images from resources, keyed by
        /// file name at indexes 0 to 2, and code later adds command images to imageListTrg under
        /// group-index keys.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserToolbarsDlg));
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tvToolbar = new System.Windows.Forms.TreeView();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmAddFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListStd = new System.Windows.Forms.ImageList(this.components);
            this.lvAll = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.imageListTrg = new System.Windows.Forms.ImageList(this.components);
            this.cbTolbars = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnAddToolbar = new System.Windows.Forms.Button();
            this.btnRemoveToolbar = new System.Windows.Forms.Button();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbHotKey = new System.Windows.Forms.TextBox();
            this.btnRemoveHotKey = new System.Windows.Forms.Button();
            this.tbFilter = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.btnSetHotKey = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.tpExtended = new System.Windows.Forms.TabPage();
            this.tpColor = new System.Windows.Forms.TabPage();
            this.tpPar = new System.Windows.Forms.TabPage();
            this.button2 = new System.Windows.Forms.Button();
            this.tbName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.tvToolbar);
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            this.splitContainer2.Panel2.Controls.Add(this.lvAll);
            // 
            // tvToolbar
            // 
            resources.ApplyResources(this.tvToolbar, "tvToolbar");
            this.tvToolbar.AllowDrop = true;
            this.tvToolbar.ContextMenuStrip = this.contextMenuStrip2;
            this.tvToolbar.ImageIndex = 2;
            this.tvToolbar.ImageList = this.imageListStd;
            this.tvToolbar.LabelEdit = true;
            this.tvToolbar.Name = "tvToolbar";
            this.tvToolbar.SelectedImageIndex = 2;
            this.tvToolbar.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvToolbar_DragDrop);
            this.tvToolbar.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvToolbar_DragEnter);
            this.tvToolbar.DragOver += new System.Windows.Forms.DragEventHandler(this.tvToolbar_DragOver);
            this.tvToolbar.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvToolbar_ItemDrag);
            // 
            // contextMenuStrip2
            // 
            resources.ApplyResources(this.contextMenuStrip2, "contextMenuStrip2");
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddFolder,
            this.tsmRemove});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);
            // 
            // tsmAddFolder
            // 
            resources.ApplyResources(this.tsmAddFolder, "tsmAddFolder");
            this.tsmAddFolder.Name = "tsmAddFolder";
            this.tsmAddFolder.Click += new System.EventHandler(this.tsmAddFolder_Click);
            // 
            // tsmRemove
            // 
            resources.ApplyResources(this.tsmRemove, "tsmRemove");
            this.tsmRemove.Name = "tsmRemove";
            this.tsmRemove.Click += new System.EventHandler(this.tsmRemove_Click);
            // 
            // imageListStd
            // 
            this.imageListStd.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListStd.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStd.ImageStream")));
            this.imageListStd.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStd.Images.SetKeyName(0, "blue-folder.ico");
            this.imageListStd.Images.SetKeyName(1, "closedfolder.ico");
            this.imageListStd.Images.SetKeyName(2, "page_white_star.ico");
            // 
            // lvAll
            // 
            resources.ApplyResources(this.lvAll, "lvAll");
            this.lvAll.AllowDrop = true;
            this.lvAll.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvAll.FullRowSelect = true;
            this.lvAll.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvAll.LargeImageList = this.imageListTrg;
            this.lvAll.Name = "lvAll";
            this.lvAll.SmallImageList = this.imageListTrg;
            this.lvAll.UseCompatibleStateImageBehavior = false;
            this.lvAll.View = System.Windows.Forms.View.Details;
            this.lvAll.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvAll_ItemDrag);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // imageListTrg
            // 
            this.imageListTrg.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListTrg.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTrg.ImageStream")));
            this.imageListTrg.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTrg.Images.SetKeyName(0, "rectangle_shape.ico");
            this.imageListTrg.Images.SetKeyName(1, "last-thirty.ico");
            this.imageListTrg.Images.SetKeyName(2, "mark-5.ico");
            // 
            // cbTolbars
            // 
            resources.ApplyResources(this.cbTolbars, "cbTolbars");
            this.cbTolbars.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTolbars.FormattingEnabled = true;
            this.cbTolbars.Name = "cbTolbars";
            this.cbTolbars.SelectedIndexChanged += new System.EventHandler(this.cbTolbars_SelectedIndexChanged);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.btnAddToolbar);
            this.splitContainer1.Panel1.Controls.Add(this.btnRemoveToolbar);
            this.splitContainer1.Panel1.Controls.Add(this.label3);
            this.splitContainer1.Panel1.Controls.Add(this.cbTolbars);
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            // 
            // btnAddToolbar
            // 
            resources.ApplyResources(this.btnAddToolbar, "btnAddToolbar");
            this.btnAddToolbar.Name = "btnAddToolbar";
            this.btnAddToolbar.UseVisualStyleBackColor = true;
            this.btnAddToolbar.Click += new System.EventHandler(this.btnAddToolbar_Click);
            // 
            // btnRemoveToolbar
            // 
            resources.ApplyResources(this.btnRemoveToolbar, "btnRemoveToolbar");
            this.btnRemoveToolbar.Name = "btnRemoveToolbar";
            this.btnRemoveToolbar.UseVisualStyleBackColor = true;
            this.btnRemoveToolbar.Click += new System.EventHandler(this.btnRemoveToolbar_Click);
            // 
            // splitContainer3
            // 
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.splitContainer3.Panel1, "splitContainer3.Panel1");
            this.splitContainer3.TabStop = false;
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.panel1);
            resources.ApplyResources(this.splitContainer3.Panel2, "splitContainer3.Panel2");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tbHotKey);
            this.panel1.Controls.Add(this.btnRemoveHotKey);
            this.panel1.Controls.Add(this.tbFilter);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.checkBox2);
            this.panel1.Controls.Add(this.btnSetHotKey);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.label4);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tbHotKey
            // 
            resources.ApplyResources(this.tbHotKey, "tbHotKey");
            this.tbHotKey.Name = "tbHotKey";
            this.tbHotKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbHotKey_KeyDown);
            // 
            // btnRemoveHotKey
            // 
            resources.ApplyResources(this.btnRemoveHotKey, "btnRemoveHotKey");
            this.btnRemoveHotKey.Name = "btnRemoveHotKey";
            this.btnRemoveHotKey.UseVisualStyleBackColor = true;
            this.btnRemoveHotKey.Click += new System.EventHandler(this.btnRemoveHotKey_Click);
            // 
            // tbFilter
            // 
            resources.ApplyResources(this.tbFilter, "tbFilter");
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.TextChanged += new System.EventHandler(this.tbFilter_TextChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.SteelBlue;
            this.label5.Name = "label5";
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // btnSetHotKey
            // 
            resources.ApplyResources(this.btnSetHotKey, "btnSetHotKey");
            this.btnSetHotKey.Name = "btnSetHotKey";
            this.btnSetHotKey.UseVisualStyleBackColor = true;
            this.btnSetHotKey.Click += new System.EventHandler(this.btnSetHotKey_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gainsboro;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.checkBox3);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // checkBox3
            // 
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.BackColor = System.Drawing.Color.Transparent;
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = false;
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.BackColor = System.Drawing.Color.Transparent;
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.TabStop = true;
            this.radioButton2.UseVisualStyleBackColor = false;
            // 
            // radioButton3
            // 
            resources.ApplyResources(this.radioButton3, "radioButton3");
            this.radioButton3.BackColor = System.Drawing.Color.Transparent;
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.TabStop = true;
            this.radioButton3.UseVisualStyleBackColor = false;
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tpGeneral);
            this.tabControl1.Controls.Add(this.tpExtended);
            this.tabControl1.Controls.Add(this.tpColor);
            this.tabControl1.Controls.Add(this.tpPar);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tpGeneral
            // 
            this.tpGeneral.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tpGeneral, "tpGeneral");
            this.tpGeneral.Name = "tpGeneral";
            // 
            // tpExtended
            // 
            resources.ApplyResources(this.tpExtended, "tpExtended");
            this.tpExtended.Name = "tpExtended";
            this.tpExtended.UseVisualStyleBackColor = true;
            // 
            // tpColor
            // 
            this.tpColor.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tpColor, "tpColor");
            this.tpColor.Name = "tpColor";
            // 
            // tpPar
            // 
            this.tpPar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tpPar, "tpPar");
            this.tpPar.Name = "tpPar";
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // tbName
            // 
            resources.ApplyResources(this.tbName, "tbName");
            this.tbName.Name = "tbName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // UserToolbarsDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.splitContainer3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserToolbarsDlg";
            this.ShowHelpStatus = true;
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
