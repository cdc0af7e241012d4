// Stand-in for the grid control library that design.aspx registers: only what the page uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Aspose.Grid.Web.Data;
using NPOI.SS.Util;

namespace Aspose.Grid.Web
{
	public enum PresetStyle { Standard, CustomStyle }

	public class GridWeb : WebControl, IPostBackDataHandler, IPostBackEventHandler
	{
		string activeCell;

		public GridWeb()
		{
			WebWorksheets = new WebWorksheets();
			WebWorksheets.Add();
		}

		public bool XhtmlMode { get; set; }
		public PresetStyle PresetStyle { get; set; }
		public bool EditMode { get; set; } = true;
		public bool ForceValidation { get; set; }
		public bool ShowDefaultGridLine { get; set; } = true;
		public bool ShowSubmitButton { get; set; } = true;
		public bool ShowSaveButton { get; set; } = true;
		public bool ShowUndoButton { get; set; } = true;
		public bool ShowHeaderBar { get; set; } = true;
		public bool ShowTabBar { get; set; } = true;
		public bool EnableDoubleClickEvent { get; set; }
		public bool EnablePaging { get; set; }
		public bool EnableStyleDialogbox { get; set; } = true;
		public bool EnableClientFreeze { get; set; }
		public bool EnableClientRowOperations { get; set; }
		public bool EnableClientColumnOperations { get; set; }
		public bool EnableClientMergeOperations { get; set; }
		public int MinColumn { get; set; }
		public int MaxColumn { get; set; }
		public int MinRow { get; set; }
		public int MaxRow { get; set; }
		public int PageSize { get; set; }
		public WebWorksheets WebWorksheets { get; private set; }
		public int ActiveSheetIndex => WebWorksheets.ActiveSheetIndex;
		public WebCell ActiveCell => string.IsNullOrEmpty(activeCell) ? null : new WebCell { Name = activeCell };
		public event EventHandler SheetTabClick;

		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			activeCell = postCollection[postDataKey]?.ToUpperInvariant();
			return false;
		}

		public void RaisePostDataChangedEvent()
		{
		}

		public void RaisePostBackEvent(string eventArgument)
		{
			WebWorksheets.ActiveSheetIndex = int.Parse(eventArgument);
			SheetTabClick?.Invoke(this, EventArgs.Empty);
		}

		public void SaveAGW2File(string fileName) => File.WriteAllBytes(fileName, SaveState());
		public void LoadAGW2File(string fileName) => LoadState(File.ReadAllBytes(fileName));
		protected override object SaveViewState() => SaveState();
		protected override void LoadViewState(object savedState) => LoadState((byte[])savedState);

		byte[] SaveState()
		{
			Hashtable state = new Hashtable();
			foreach(PropertyInfo option in Options())
				state[option.Name] = option.GetValue(this, null);
			state["Style"] = Style.Value;
			state["Sheets"] = WebWorksheets;
			return ToData(state);
		}

		void LoadState(byte[] data)
		{
			Hashtable state = (Hashtable)FromData(data);
			foreach(PropertyInfo option in Options())
				option.SetValue(this, state[option.Name], null);
			Style.Value = (string)state["Style"];
			WebWorksheets = (WebWorksheets)state["Sheets"];
		}

		static IEnumerable<PropertyInfo> Options() => typeof(GridWeb).GetProperties()
			.Where(p => p.DeclaringType == typeof(GridWeb) && p.CanWrite && p.PropertyType.IsValueType);

		internal static byte[] ToData(object value)
		{
			MemoryStream stream = new MemoryStream();
			new BinaryFormatter().Serialize(stream, value);
			return stream.ToArray();
		}

		internal static object FromData(byte[] data) => new BinaryFormatter().Deserialize(new MemoryStream(data));

		protected override void RenderContents(HtmlTextWriter writer)
		{
			for(int i = 0; i < WebWorksheets.Count; i++)
				writer.Write("<a href=\"{0}\">{1}</a>", Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString()),
					HttpUtility.HtmlEncode(WebWorksheets[i].Name));
			WebWorksheet sheet = WebWorksheets[ActiveSheetIndex];
			int rows = 0, columns = 0;
			foreach(string name in sheet.Cells.Keys.Concat(sheet.Hyperlinks.Links.Keys))
			{
				CellReference cell = new CellReference(name);
				rows = Math.Max(rows, cell.Row + 1);
				columns = Math.Max(columns, cell.Col + 1);
			}
			writer.Write("<table>");
			for(int row = 0; row < rows; row++)
			{
				writer.Write("<tr>");
				for(int column = 0; column < columns; column++)
				{
					string name = new CellReference(row, column).FormatAsString(), text;
					Hyperlink link;
					sheet.Cells.TryGetValue(name, out text);
					if(sheet.Hyperlinks.Links.TryGetValue(name, out link))
						text = string.Format("<a href=\"{0}\" target=\"{1}\" title=\"{2}\">{3}</a>", HttpUtility.HtmlAttributeEncode(link.Url),
							HttpUtility.HtmlAttributeEncode(link.Target), HttpUtility.HtmlAttributeEncode(link.ToolTip), HttpUtility.HtmlEncode(link.Text));
					else
						text = HttpUtility.HtmlEncode(text);
					writer.Write("<td>{0}</td>", text);
				}
				writer.Write("</tr>");
			}
			writer.Write("</table>");
		}
	}

	public class ViewerStyleTemplate
	{
		string styles;

		public void parseFromString(string text) => styles = text;
		public void setStylesForControl(GridWeb grid) => grid.Style.Value = styles;
		public void getStylesFromControl(GridWeb grid) => styles = grid.Style.Value;
		public string persistToString() => styles;
	}
}
