using System;
using System.Windows.Forms; 
using Data.Documents;
using ToolDescriptors;

namespace bx
{
    /// <summary>
    /// Tool strip built from document records for plugin commands; Plugins returns the records
    /// array as passed in.
    /// </summary>
    internal class PluginToolStrip : Elvora.Controls.Common.ToolStripEx
    {	
        DocumentRecord[] _attributes2Display;
        string attributesString;
        bool _drawPockets;
        long _cutFillType;
        bool _showDialog;

	    public PluginToolStrip(string theme, DocumentRecord[] attributes2Display)
	    {		
	    }

	public void Reload(string theme, DocumentRecord[] plugins)
	{
	}

	private void OnButtonClick(object sender, EventArgs e)
	{
	}

	private void OnMenuClick(object sender, EventArgs e)
	{
	}

	private void button_Click(object sender, ToolDescriptor descriptor, string[] registers, string plugin)
	{
	}

	private static void AddPluginItem(ToolDescriptor descriptor, string[] registers, string plugin, ToolStripItemCollection items, object value)
	{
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
		get { return _attributes2Display; }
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
