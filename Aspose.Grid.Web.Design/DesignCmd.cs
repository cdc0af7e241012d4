namespace Aspose.Grid.Web.Design
{
	/// <summary>
	/// The command that design.aspx runs on its next request.
	/// </summary>
	public enum DesignCmd
	{
		None, ApplyOptions, ApplyStyle, Import, Open, Save, Save2, New, Submit,
		SheetAdd, SheetCopy, SheetDelete, ChangeSheetName, AddHyperlink, RemoveHyperlink
	}
}
