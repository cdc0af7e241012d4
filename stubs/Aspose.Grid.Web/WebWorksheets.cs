// Stand-in for the grid control library's sheets, cells and hyperlinks; Excel files go through NPOI.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Aspose.Grid.Web.Data
{
	public enum HyperlinkActionType { OpenUrl, CellCommand }

	[Serializable]
	public class WebWorksheets : IEnumerable
	{
		List<WebWorksheet> sheets = new List<WebWorksheet>();

		public int ActiveSheetIndex { get; set; }
		public int Count => sheets.Count;
		public WebWorksheet this[int index] => sheets[index];
		public IEnumerator GetEnumerator() => sheets.GetEnumerator();

		public void Clear()
		{
			sheets.Clear();
			ActiveSheetIndex = 0;
		}

		public WebWorksheet Add() => Add(UnusedName());

		public WebWorksheet Add(string name)
		{
			WebWorksheet sheet = new WebWorksheet { Name = name };
			sheets.Add(sheet);
			return sheet;
		}

		public WebWorksheet AddCopy(int index)
		{
			WebWorksheet copy = (WebWorksheet)GridWeb.FromData(GridWeb.ToData(sheets[index]));
			copy.Name = UnusedName();
			sheets.Add(copy);
			return copy;
		}

		public void RemoveAt(int index)
		{
			sheets.RemoveAt(index);
			ActiveSheetIndex = Math.Max(0, Math.Min(ActiveSheetIndex, Count - 1));
		}

		string UnusedName()
		{
			int number = 1;
			while(sheets.Exists(sheet => sheet.Name == "Sheet" + number))
				number++;
			return "Sheet" + number;
		}

		public void ImportExcelFile(string fileName)
		{
			IWorkbook book;
			using(FileStream stream = File.OpenRead(fileName))
				book = WorkbookFactory.Create(stream);
			Clear();
			for(int i = 0; i < book.NumberOfSheets; i++)
			{
				WebWorksheet sheet = Add(book.GetSheetName(i));
				foreach(IRow row in book.GetSheetAt(i))
					foreach(ICell cell in row)
						if(cell.ToString() != "")
							sheet.Cells[new CellReference(cell.RowIndex, cell.ColumnIndex).FormatAsString()] = cell.ToString();
			}
		}

		public void SaveToExcelFile(string fileName)
		{
			IWorkbook book = fileName.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase) ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
			foreach(WebWorksheet sheet in sheets)
			{
				ISheet target = book.CreateSheet(sheet.Name);
				foreach(KeyValuePair<string, string> cell in sheet.Cells)
				{
					CellReference name = new CellReference(cell.Key);
					(target.GetRow(name.Row) ?? target.CreateRow(name.Row)).CreateCell(name.Col).SetCellValue(cell.Value);
				}
			}
			using(FileStream stream = File.Create(fileName))
				book.Write(stream);
		}
	}

	[Serializable]
	public class WebWorksheet
	{
		internal Dictionary<string, string> Cells = new Dictionary<string, string>();

		public string Name;
		public Hyperlinks Hyperlinks = new Hyperlinks();
	}

	public class WebCell
	{
		public string Name;
	}

	[Serializable]
	public class Hyperlinks
	{
		internal Dictionary<string, Hyperlink> Links = new Dictionary<string, Hyperlink>();

		public Hyperlink AddHyperlink(WebCell cell)
		{
			Hyperlink link;
			if(!Links.TryGetValue(cell.Name, out link))
				Links[cell.Name] = link = new Hyperlink();
			return link;
		}

		public void RemoveHyperlink(WebCell cell) => Links.Remove(cell.Name);
	}

	[Serializable]
	public class Hyperlink
	{
		public HyperlinkActionType ActionType;
		public string CellCommand, ImageUrl, Target, Text, ToolTip, Url;
	}
}
