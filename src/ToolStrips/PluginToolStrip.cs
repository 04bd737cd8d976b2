using System;
using System.Linq;
using System.Windows.Forms; 
using Data.Documents;
using Data.Lists;
using Data.Modules;
using Data.Schemas;
using Elvora.UI.Dock;
using ToolDescriptors;

namespace ToolStrips
{
    /// <summary>
    /// Tool strip built from document records for plugin commands; Plugins returns the records
    /// array as passed in.
    /// </summary>
    internal class PluginToolStrip : Elvora.Controls.Common.ToolStripEx
    {	
        DocumentRecord[] _plugins;
        string attributesString;
        bool _drawPockets;
        long _cutFillType;
        bool _showDialog;

	    public PluginToolStrip(string title, DocumentRecord[] plugins)
	    {		
		Reload(title, plugins);
	    }

	/// <summary>
	/// Shows the records: a button for each record with a command line, and for its sections a
	/// command item for each schema and a layer drop-down for each list. The title names the strip.
	/// </summary>
	public void Reload(string title, DocumentRecord[] plugins)
	{
		Text = title;
		_plugins = plugins;
		Items.Clear();
		foreach (DocumentRecord record in plugins)
		{
			if (record.DocumentPath() != null)
				AddPluginItem(new ToolDescriptor(record.DocumentTitle(), record.DocumentPath()), new string[0], title, Items, record);
			foreach (ModuleBase section in record.Sections())
			{
				if (section is SchemaRecord)
					Items.Add(new CommandToolStripItem((SchemaRecord)section));
				else if (section is ListRecord)
					Items.Add(new LayerDropDownButton((ListRecord)section));
			}
		}
	}

	private void OnButtonClick(object sender, EventArgs e)
	{
	}

	private void OnMenuClick(object sender, EventArgs e)
	{
	}

	/// <summary>Runs the tool's command line, with the registers as its arguments, in the command line.</summary>
	private void button_Click(object sender, ToolDescriptor descriptor, string[] registers, string plugin)
	{
		CommandLineView.Instance.Execute(string.Join(" ", new[] { descriptor.Command }.Concat(registers)));
	}

	private static void AddPluginItem(ToolDescriptor descriptor, string[] registers, string plugin, ToolStripItemCollection items, object value)
	{
		SizedToolStripButton button = new SizedToolStripButton { Text = descriptor.Title, ToolTipText = descriptor.Command, Tag = value, DisplayStyle = ToolStripItemDisplayStyle.Text };
		button.Font = new System.Drawing.Font(button.Font.FontFamily, 6.5f);
		button.Click += delegate { ((PluginToolStrip)button.Owner).button_Click(button, descriptor, registers, plugin); };
		items.Add(button);
	}

	private void OnMenuOpening(object sender, EventArgs e)
	{
	}

	private void OnMenuClosed(object sender, EventArgs e)
	{
	}

	public DocumentRecord[] Plugins 
	{ 
		// Returns the stored array itself, so a caller that changes its elements changes the
		// strip's view too.
		get { return _plugins; }
	}

	public override string ToString()
	{
		// Returns an empty string rather than the type name.
		return "";
	}	

	public ToolStripButton ActionButton
	{
		get { return null; }
	}

	public bool IsPinned
	{
		// Always reports pinned; assignments are discarded.
		get { return true; }
		set { }
	}

	public void SetEngine(Elvora.FoundationClasses.Diesel.DieselEngine engine)
	{
	}

	public bool HasChanges
	{
		get { return true; }
	}

	public int ComputeWidth(int height)
	{
		// Returns 0 for any height.
		return 0;
	}

	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);
	}

	protected override void OnLayout(LayoutEventArgs e)
	{
		base.OnLayout(e);
	}

	void NotifyAttributeObservers()
	{
	}
    }
    }
