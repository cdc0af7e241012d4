/*
 * Shows a DesignParameters object in a property grid and has DesignHost run the page whenever a
 * command button or a sheet is clicked. The returned HTML is shown as plain text. After each run,
 * any message the page left is shown once and then cleared, and the sheet list is rebuilt from
 * SheetNames.
 */
using System;
using System.Windows.Forms;

namespace Aspose.Grid.Web.Design
{
	/// <summary>
	/// The designer window: the parameters, a button for each command, the active cell, the
	/// sheet list, and the page's HTML as text in place of a browser view.
	/// </summary>
	public class DesignForm : Form
	{
		DesignParameters parameters;
		DesignHost host;
		PropertyGrid properties = new PropertyGrid { Dock = DockStyle.Left, Width = 320 };
		TextBox activeCell = new TextBox { Dock = DockStyle.Top };
		ListBox sheets = new ListBox { Dock = DockStyle.Left };
		TextBox html = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };

		public DesignForm(DesignParameters parameters, DesignHost host)
		{
			this.parameters = parameters;
			this.host = host;
			Text = "Grid designer";
			Width = 1000;
			Height = 700;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
			foreach(DesignCmd cmd in Enum.GetValues(typeof(DesignCmd)))
				if(cmd != DesignCmd.None)
				{
					Button button = new Button { Text = cmd.ToString(), AutoSize = true };
					button.Click += delegate { parameters.cmd = cmd; Run(-1); };
					buttons.Controls.Add(button);
				}
			// Leaves parameters.cmd as it is, so a tab click is posted along with any command the
			// page has not cleared.
			sheets.Click += delegate { if(sheets.SelectedIndex >= 0) Run(sheets.SelectedIndex); };
			properties.SelectedObject = parameters;
			Controls.AddRange(new Control[] { html, sheets, properties, activeCell, buttons });
		}

		void Run(int tabIndex)
		{
			html.Text = host.Run(parameters, activeCell.Text, tabIndex);
			if(parameters.message != null)
			{
				MessageBox.Show(this, parameters.message);
				parameters.message = null;
			}
			properties.Refresh();
			sheets.Items.Clear();
			sheets.Items.AddRange(parameters.SheetNames ?? new string[0]);
			// Only the upper bound is checked, so an index past the end of the refilled list
			// leaves nothing selected.
			if(parameters.activeSheetIndex < sheets.Items.Count)
				sheets.SelectedIndex = parameters.activeSheetIndex;
		}
	}
}
