/*
 * Edits a model's variables in two parts. Stamp variables each sit in a text box of the
 * StampFrame, found by the names txtBlock1 to txtBlock30. Custom variables are rows of a list with
 * name, value and title columns. Execute fills both parts from the caller's dictionary, shows the
 * dialog, and on OK writes back into that same dictionary: boxes update or add StampModelAttribute
 * entries, rows update or add ConstantModelAttribute entries, and non-stamp keys with no row left
 * are removed. Add and Edit open ConstantAttributeDlg and pass the names already in use as
 * forbidden names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.Core.ModelAttributes;
using Elvora.Controls.Common;

namespace Elvora.Robur.Controls
{
    internal partial class ModelVariablesDlg : Elvora.Controls.Dialogs.StoredDlg
    {
        IContainer components = null;
        TabControl tabs;
        TabPage tbStamp;
        TabPage tbCustom;
        Button btEdit;
        Button btRemove;
        Button btAdd;
        /// <summary>
        /// Rows keep the name in Text, the value in SubItems[1] and the title in SubItems[2];
        /// Execute and btEdit_Click read them at those indices.
        /// </summary>
        ListView lvVariables;
        ColumnHeader chName;
        ColumnHeader chValue;
        ColumnHeader chTitle;
        Elvora.Robur.Controls.Stamp.StampFrame stampFrame;
        ContextMenuStrip contextMenuStrip;
        ToolStripMenuItem tsmiRemove;
        ToolStripMenuItem tsmiEdit;
        ToolStripMenuItem tsmiAdd;

        /// <summary>
        /// Returns false only on cancel. On OK with a null dictionary, or in read-only mode, it
        /// returns true and changes nothing.
        /// </summary>
        public static bool Execute(IDictionary<string, ModelAttribute> attributes, bool readOnly)
        {
            using (var dlg = new ModelVariablesDlg())
            {
                dlg.UpdateControls(readOnly);

                if (attributes != null)
                {
                    // Update Stamp variables.
                    foreach (var control in dlg.GetStampTextBoxes())
                    {
                        ModelAttribute attribute;
                        // A box's PlaceHolderText is its variable's key; a box without a matching
                        // key stays empty.
                        if (attributes.TryGetValue(control.PlaceHolderText, out attribute))
                            control.Text = attribute.ValueAsString;
                    }

                    // Update custom variables.
                    foreach (var key in attributes.Keys)
                    {
                        ModelAttribute attribute;
                        // Stamp attributes are shown in the boxes, so they get no list row. A
                        // ConstantModelAttribute's Description fills the title column; any other
                        // kind gets an empty title.
                        if (attributes.TryGetValue(key, out attribute))
                            if (!(attribute is StampModelAttribute))
                            {
                                if (attribute is ConstantModelAttribute)
                                {
                                    dlg.AddCustom(key, attribute.ValueAsString, (attribute as ConstantModelAttribute).Description);
                                }
                                else
                                {
                                    dlg.AddCustom(key, attribute.ValueAsString, "");
                                }
                            }
                    }
                }

                if (DialogResult.OK != dlg.ShowDialog())
                    return false;

                if (attributes == null || readOnly)
                    return true;

                // Update stamp variables.
                foreach (var control in dlg.GetStampTextBoxes())
                {
                    ModelAttribute attribute;
                    if (attributes.TryGetValue(control.PlaceHolderText, out attribute))
                    {
                        attribute.SetObject(control.Text);
                    }
                    else
                    {
                        // A stamp with no attribute yet is added. An empty box takes the default
                        // that GetStampOptions holds for its key, if there is one. The point
                        // arguments and the number start at zero.
                        var text = control.Text;
                        if (ModelVariableNotes.GetStampOptions().ContainsKey(control.PlaceHolderText))
                            if (string.IsNullOrEmpty(text))
                                text = ModelVariableNotes.GetStampOptions()[control.PlaceHolderText];
                        attributes.Add(
                            control.PlaceHolderText,
                            new StampModelAttribute(control.PlaceHolderText, new Point(0, 0), new PointF(0, 0), 0,
                                text));
                    }
                }

                // Update custom variables.
                var existing = attributes.Keys.ToList();
                // existing is taken after the stamp loop, so it includes stamps just added. Each
                // matched row removes its key, leaving the keys that have no row. Example: keys A,
                // B and stamp txtBlock1, with rows A and C. A is updated and C is added; of the
                // leftovers B and txtBlock1, B is removed and the stamp is kept.
                foreach (ListViewItem item in dlg.lvVariables.Items)
                {
                    var key = item.Text;
                    var value = item.SubItems[1].Text;
                    var title = item.SubItems[2].Text;
                    ModelAttribute attribute;
                    if (attributes.TryGetValue(key, out attribute))
                    {
                        attribute.SetObject(value);
                        if ((attribute is ConstantModelAttribute) && (title.Length >= 0))
                        {
                            (attribute as ConstantModelAttribute).Description = title;
                        }
                        existing.Remove(key);
                    }
                    else
                    {
                        // A blank title uses the constructor without a description.
                        if (title.Length == 0)
                            attributes.Add(key, new ConstantModelAttribute(key, value));
                        else
                            attributes.Add(key, new ConstantModelAttribute(key, value, title));
                    }
                }

                // The custom variables taken off the list are deleted.
                foreach (var key in existing)
                    if (!(attributes[key] is StampModelAttribute))
                        attributes.Remove(key);

                return true;
            }
        }

        private ModelVariablesDlg() : base()
        {
            InitializeComponent();

            // Set after InitializeComponent so the list exists; rows are ordered by
            // ListViewItemComparer.
            lvVariables.ListViewItemSorter = new ListViewItemComparer();
        }

        /// <summary>
        /// Read-only disables Add and Remove and makes the stamp boxes read-only on the control
        /// colour. Edit follows through the selection handler, which checks btRemove.Enabled.
        /// </summary>
        private void UpdateControls(bool readOnly)
        {
            btRemove.Enabled = !readOnly;
            btAdd.Enabled = !readOnly;

            foreach (var control in GetStampTextBoxes())
            {
                control.Enabled = !readOnly;
                control.ReadOnly = readOnly;
                if (readOnly)
                    control.BackColor = SystemColors.Control;
                else
                    control.BackColor = SystemColors.Window;
            }

            lvVariables_SelectedIndexChanged(lvVariables, new EventArgs());
        }

        private PlaceHolderTextBox FindStampTextBox(string name)
        {
            foreach (var control in GetStampTextBoxes())
            {
                if (control.PlaceHolderText == name)
                    return control;
            }

            return null;
        }

        private IEnumerable<PlaceHolderTextBox> GetStampTextBoxes()
        {
            // Numbers with no matching box are skipped, so the frame may hold fewer than 30 boxes;
            // boxes come back in number order.
            for (int i = 1; i <= 30; i++)
            {
                var placeholder = "txtBlock" + i.ToString();
                var control = stampFrame.FindStamp(placeholder);
                if (control != null)
                    yield return control;
            }
        }

        /// <summary>
        /// Stamp names come first, then list names; the result is used to build the forbidden-name
        /// lists.
        /// </summary>
        private IEnumerable<string> GetExistingVariables()
        {
            foreach (var control in GetStampTextBoxes())
                yield return control.PlaceHolderText;

            foreach(ListViewItem item in lvVariables.Items)
                yield return item.Text;
        }

        private void AddCustom(string key, string value, string title)
        {
            var item = new ListViewItem(key);
            item.SubItems.Add(value);
            item.SubItems.Add(title);
            lvVariables.Items.Add(item);
        }

        private void btAdd_Click(object sender, EventArgs e)
        {
            var name = string.Empty;
            var value = string.Empty;
            var title = string.Empty;
            var forbiddenNames = GetExistingVariables().ToList();

            // Cancel leaves the list unchanged.
            if (!ConstantAttributeDlg.Execute(forbiddenNames, ref name, ref value, ref title))
                return;

            AddCustom(name, value, title);
        }

        private void btRemove_Click(object sender, EventArgs e)
        {
            // Sort the selected indices so we can remove from the back.
            var indices = lvVariables.SelectedIndices.Cast<int>().ToList();
            // Removing the highest index first keeps the other indices valid: with rows 1 and 3
            // selected, removing row 1 first would shift row 3 to index 2.
            indices.Sort();

            // Remove items from the back.
            for (var i = indices.Count - 1; i >= 0; i--)
                lvVariables.Items.RemoveAt(indices[i]);
        }

        private void btEdit_Click(object sender, EventArgs e)
        {
            if (lvVariables.SelectedItems.Count != 1)
                return;

            var selected = lvVariables.SelectedItems[0];
            var oldName = selected.Text;
            var name = selected.Text;
            var value = selected.SubItems[1].Text;
            var title = selected.SubItems[2].Text;
            // The row's own name is allowed, so keeping it unchanged is accepted.
            var forbiddenNames = GetExistingVariables().Where(n => n != oldName).ToList();

            if (!ConstantAttributeDlg.Execute(forbiddenNames, ref name, ref value, ref title))
                return;

            selected.Text = name;
            selected.SubItems[1].Text = value;
            selected.SubItems[2].Text = title;
        }

        private void lvVariables_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit needs exactly one row and an editable dialog. The second condition is read from
            // btRemove.Enabled, which UpdateControls sets to the opposite of readOnly.
            var enabled = lvVariables.SelectedIndices.Count == 1 && btRemove.Enabled;

            btEdit.Enabled = enabled;
            tsmiEdit.Enabled = enabled;
        }

        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // With nothing selected the menu does not open.
            if (lvVariables.SelectedIndices.Count == 0)
                e.Cancel = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
