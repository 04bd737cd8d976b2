using System.Drawing;
using System.Windows.Forms;

namespace Elvora.Robur.Controls
{
    internal partial class ModelVariablesDlg
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tabs = new TabControl { Dock = DockStyle.Fill };
            tbStamp = new TabPage("Stamp");
            tbCustom = new TabPage("Custom");
            stampFrame = new Elvora.Robur.Controls.Stamp.StampFrame { Dock = DockStyle.Fill };
            contextMenuStrip = new ContextMenuStrip(components);
            tsmiAdd = new ToolStripMenuItem("Add...", null, btAdd_Click);
            tsmiEdit = new ToolStripMenuItem("Edit...", null, btEdit_Click);
            tsmiRemove = new ToolStripMenuItem("Remove", null, btRemove_Click);
            contextMenuStrip.Items.AddRange(new ToolStripItem[] { tsmiAdd, tsmiEdit, tsmiRemove });
            contextMenuStrip.Opening += contextMenuStrip_Opening;
            chName = new ColumnHeader { Text = "Name", Width = 120 };
            chValue = new ColumnHeader { Text = "Value", Width = 150 };
            chTitle = new ColumnHeader { Text = "Title", Width = 150 };
            lvVariables = new ListView { Name = "lvVariables", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, ContextMenuStrip = contextMenuStrip };
            lvVariables.Columns.AddRange(new[] { chName, chValue, chTitle });
            lvVariables.SelectedIndexChanged += lvVariables_SelectedIndexChanged;
            btAdd = new Button { Name = "btAdd", Text = "Add..." };
            btEdit = new Button { Name = "btEdit", Text = "Edit..." };
            btRemove = new Button { Name = "btRemove", Text = "Remove" };
            btAdd.Click += btAdd_Click;
            btEdit.Click += btEdit_Click;
            btRemove.Click += btRemove_Click;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.TopDown, Width = 90 };
            buttons.Controls.AddRange(new Control[] { btAdd, btEdit, btRemove });
            tbStamp.Controls.Add(stampFrame);
            tbCustom.Controls.Add(lvVariables);
            tbCustom.Controls.Add(buttons);
            tabs.TabPages.Add(tbStamp);
            tabs.TabPages.Add(tbCustom);
            Controls.Add(tabs);
            ClientSize = new Size(520, 400);
            Text = "Model Variables";
        }
    }
}
