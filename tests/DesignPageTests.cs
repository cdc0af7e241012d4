/*
 * Drives design.aspx from the DesignWeb folder through a DesignHost, setting parameters.cmd before
 * each run as the designer window does. Each test then checks the returned HTML and what the page
 * wrote back into DesignParameters. xUnit builds a new instance, and so a new host without view
 * state, for every test. Files go to a random temporary folder that Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Aspose.Grid.Web;
using Aspose.Grid.Web.Design;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

// Drives design.aspx through DesignHost and DesignParameters, as the designer window does.
public class DesignPageTests : IDisposable
{
	DesignHost host = NewHost();
	DesignParameters parameters = new DesignParameters { SheetNames = new[] { "Data", "Sums" }, Url = "http://a/" };
	/// <summary>
	/// The trailing slash lets file names be appended directly.
	/// </summary>
	string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName + "/";

	public void Dispose() => Directory.Delete(folder, true);

	static DesignHost NewHost() => DesignHost.Create(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../DesignWeb"));

	string Run(DesignCmd cmd, string activeCell = "", int tabIndex = -1)
	{
		parameters.cmd = cmd;
		return host.Run(parameters, activeCell, tabIndex);
	}

	/// <summary>
	/// A tab link's href ends with the closing ') of its postback call, which sets it apart from
	/// hyperlinks inside cells.
	/// </summary>
	static string[] Sheets(string html) => Regex.Matches(html, "'\\)\">([^<]*)</a>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();

	/// <summary>
	/// Only bool and int properties count, so the style, sheet names and the fields are left out.
	/// Both arrays come from the same reflected order and compare element by element.
	/// </summary>
	static string[] Options(DesignParameters values) => typeof(DesignParameters).GetProperties()
		.Where(p => p.PropertyType == typeof(bool) || p.PropertyType == typeof(int)).Select(p => p.Name + "=" + p.GetValue(values)).ToArray();

	[Fact]
	public void FirstRequestRestoresSheetNamesAndPostbackKeepsAddedSheet()
	{
		// The first run shows the two given names. SheetAdd then appends Sheet1, the first SheetN
		// name not yet in use.
		Assert.Equal(new[] { "Data", "Sums" }, Sheets(Run(DesignCmd.None)));
		Run(DesignCmd.SheetAdd);
		Assert.Equal(new[] { "Data", "Sums", "Sheet1" }, Sheets(Run(DesignCmd.None)));
	}

	[Fact]
	public void NewLeavesOneBlankSheet()
	{
		Run(DesignCmd.None);
		Run(DesignCmd.AddHyperlink, "A1");
		string html = Run(DesignCmd.New);
		Assert.Equal(new[] { "Sheet1" }, Sheets(html));
		Assert.DoesNotContain("http://a/", html);
	}

	[Fact]
	public void SheetCommandsActOnTheSheetWhoseTabWasClicked()
	{
		Run(DesignCmd.None);
		Run(DesignCmd.AddHyperlink, "B2");
		Run(DesignCmd.SheetCopy);
		// Clicking tab 2 selects the copy, which keeps the B2 hyperlink.
		string html = Run(DesignCmd.None, "", 2);
		Assert.Equal(2, parameters.activeSheetIndex);
		Assert.Equal(new[] { "Data", "Sums", "Sheet1" }, Sheets(html));
		Assert.Contains("http://a/", html);
		parameters.sheetName = "Copy";
		Assert.Equal(new[] { "Data", "Sums", "Copy" }, Sheets(Run(DesignCmd.ChangeSheetName)));
		Assert.Equal(new[] { "Data", "Sums" }, Sheets(Run(DesignCmd.SheetDelete)));
		// After Copy is deleted, the active index is clamped to 1. Two more deletes empty the
		// list, and the page is left showing a single blank Sheet1.
		Run(DesignCmd.SheetDelete);
		html = Run(DesignCmd.SheetDelete);
		Assert.Equal(new[] { "Sheet1" }, Sheets(html));
		Assert.DoesNotContain("http://a/", html);
	}

	[Fact]
	public void HyperlinksNeedAnActiveCell()
	{
		parameters.Target = "_blank";
		parameters.ToolTip = "Tip";
		parameters.Text = "Go";
		Run(DesignCmd.None);
		Assert.DoesNotContain("http://a/", Run(DesignCmd.AddHyperlink));
		Assert.Equal("Please select a cell first!", parameters.message);
		// The lower-case b2 still hits B2, since the grid upper-cases the posted name. Row two
		// renders an empty A2 before the link.
		Assert.Contains("<td></td><td><a href=\"http://a/\" target=\"_blank\" title=\"Tip\">Go</a></td>", Run(DesignCmd.AddHyperlink, "b2"));
		Assert.DoesNotContain("http://a/", Run(DesignCmd.RemoveHyperlink, "B2"));
	}

	[Theory]
	[InlineData("xls")]
	[InlineData("xlsx")]
	public void ImportThenSaveKeepsSheetsAndCells(string extension)
	{
		IWorkbook book = extension == "xls" ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
		book.CreateSheet("Prices").CreateRow(1).CreateCell(0).SetCellValue("Tea");
		book.CreateSheet("Stock").CreateRow(0).CreateCell(2).SetCellValue(12);
		using(FileStream stream = File.Create(parameters.fileName = folder + "in." + extension))
			book.Write(stream);
		Assert.Contains("<td>Tea</td>", Run(DesignCmd.Import));
		Assert.Equal(new[] { "Prices", "Stock" }, parameters.SheetNames);
		parameters.fileName = folder + "out." + extension;
		Run(DesignCmd.Save);
		book = WorkbookFactory.Create(parameters.fileName);
		Assert.Equal("Stock", book.GetSheetName(1));
		Assert.Equal("Tea", book.GetSheetAt(0).GetRow(1).GetCell(0).StringCellValue);
		// Saved cells are always written as strings, so the imported number 12 reads back through
		// StringCellValue.
		Assert.Equal("12", book.GetSheetAt(1).GetRow(0).GetCell(2).StringCellValue);
	}

	[Fact]
	public void OpenBringsBackWhatSave2Saved()
	{
		parameters.presetStyle = PresetStyle.CustomStyle;
		parameters.customString = "color:navy";
		int number = 0;
		// Every bool is flipped from its default and every int gets a distinct number 1, 2, 3 and
		// so on, so any option that is lost or swapped on the way through Save2 and Open shows up.
		foreach(PropertyInfo option in typeof(DesignParameters).GetProperties())
			if(option.PropertyType == typeof(bool))
				option.SetValue(parameters, !(bool)option.GetValue(parameters));
			else if(option.PropertyType == typeof(int))
				option.SetValue(parameters, ++number);
		Run(DesignCmd.ApplyOptions);
		parameters.fileName = folder + "grid.agw2";
		Run(DesignCmd.Save2);
		// A new host has no view state, so Open must restore everything from the file alone.
		DesignParameters opened = new DesignParameters { fileName = parameters.fileName, cmd = DesignCmd.Open };
		NewHost().Run(opened, "", -1);
		Assert.Equal(PresetStyle.CustomStyle, opened.presetStyle);
		Assert.Equal("color:navy", opened.customString);
		Assert.Equal(parameters.SheetNames, opened.SheetNames);
		Assert.Equal(Options(parameters), Options(opened));
	}

	[Fact]
	public void SubmitSetsOptionsAndOnlyApplyStyleSetsTheCss()
	{
		parameters.presetStyle = PresetStyle.CustomStyle;
		parameters.customString = "color:navy";
		Assert.Matches("id=\"GridWeb1\" style=\"[^\"]*color:navy", Run(DesignCmd.ApplyStyle));
		parameters.customString = "color:red";
		parameters.ShowTabBar = false;
		parameters.PageSize = 30;
		// Submit sends the options but not the style, so the file keeps navy and Open brings it
		// back over red.
		Run(DesignCmd.Submit);
		string[] submitted = Options(parameters);
		parameters.fileName = folder + "grid.agw2";
		Run(DesignCmd.Save2);
		Run(DesignCmd.Open);
		Assert.Equal(submitted, Options(parameters));
		Assert.Equal("color:navy", parameters.customString);
	}

	[Fact]
	public void FailedOpenReportsTheMessageAndKeepsTheCommand()
	{
		parameters.fileName = folder + "none.agw2";
		// A missing file gives a message naming it, and cmd stays Open because the command is
		// never cleared.
		Run(DesignCmd.Open);
		Assert.Contains("none.agw2", parameters.message);
		Assert.Equal(DesignCmd.Open, parameters.cmd);
	}
}
