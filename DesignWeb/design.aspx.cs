/*
 * Drives a GridWeb spreadsheet control from a DesignParameters object that it reads from
 * Context.Items["Content"]; if no such object is there, the page leaves the grid alone. On load it
 * first restores the sheet captions on the first request, then runs the single pending command
 * named by designParameters.cmd. Most commands then call clearCmd. Open and Import also send the
 * resulting sheet names back through loadNewSheets. Sheet-tab clicks report the new active index
 * back the same way, and any exception from either handler is passed to showMessage instead of
 * escaping the page.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Aspose.Grid.Web;
using Aspose.Grid.Web.Data;
using Aspose.Grid.Web.Design;

namespace DesignWeb
{
	public class design : System.Web.UI.Page, IRequiresSessionState
	{
		protected Aspose.Grid.Web.GridWeb GridWeb1;
		protected System.Web.UI.WebControls.Button btnSubmit;
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		/// <summary>
		/// Hides Page.Profile with a typed version; the explicit cast throws InvalidCastException
		/// if the context profile is not a DefaultProfile.
		/// </summary>
		protected new System.Web.Profile.DefaultProfile Profile
		{
			get
			{
				return (System.Web.Profile.DefaultProfile)this.Context.Profile;
			}
		}

		protected System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				return this.Context.ApplicationInstance;
			}
		}

		/// <summary>
		/// Reads the shared DesignParameters for this request and applies its pending command to
		/// GridWeb1, writing results back into the same object.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//get the designParameters from the context
			DesignParameters designParameters = (DesignParameters)Context.Items["Content"];

			if(designParameters != null)
			{
				try
				{
					//restore worksheets captions
					if(!IsPostBack)
						if(designParameters.SheetNames != null && designParameters.SheetNames.Length > 0)
						{
							// Clearing first makes the captions replace the current sheets rather
							// than append to them, so three names yield exactly three sheets.
							GridWeb1.WebWorksheets.Clear();
							foreach(string item in designParameters.SheetNames)
								GridWeb1.WebWorksheets.Add(item);
						}

					switch(designParameters.cmd)
					{
						// Applies the preset style, then copies the full option set, so one
						// command updates both appearance and behaviour.
						case DesignCmd.ApplyOptions:
					
							GridWeb1.PresetStyle = designParameters.presetStyle;
							// A custom style is not in the preset, so it is rebuilt by parsing
							// customString into a template and pushing that template's styles onto
							// the control.
							if(designParameters.presetStyle == Aspose.Grid.Web.PresetStyle.CustomStyle)
							{
								Aspose.Grid.Web.ViewerStyleTemplate viewerStyleTemplate = 	new Aspose.Grid.Web.ViewerStyleTemplate();
								viewerStyleTemplate.parseFromString(designParameters.customString);
								viewerStyleTemplate.setStylesForControl(GridWeb1);
							}

							GridWeb1.EditMode = designParameters.EditMode;
							GridWeb1.ForceValidation = designParameters.ForceValid;
							GridWeb1.ShowDefaultGridLine = designParameters.ShowDefaultGridLine;
							GridWeb1.ShowSubmitButton = designParameters.ShowSubmitButton;
							GridWeb1.ShowSaveButton = designParameters.ShowSaveButton;
							GridWeb1.ShowUndoButton = designParameters.ShowUndoButton;
							GridWeb1.ShowHeaderBar = designParameters.ShowHeaderBar;
							GridWeb1.ShowTabBar = designParameters.ShowTabBar;
							GridWeb1.EnableDoubleClickEvent = designParameters.EnableDoubleClickEvent;
							GridWeb1.EnablePaging  = designParameters.EnablePaging;
							GridWeb1.EnableStyleDialogbox = designParameters.EnableStyleDialogbox;
							GridWeb1.EnableClientFreeze = designParameters.EnableClientFreeze;
							GridWeb1.EnableClientRowOperations = designParameters.EnableClientRowOperations;
							GridWeb1.EnableClientColumnOperations = designParameters.EnableClientColumnOperations;
							GridWeb1.EnableClientMergeOperations = designParameters.EnableClientMergeOperations;
							GridWeb1.MinColumn = designParameters.MinColumn;
							GridWeb1.MaxColumn = designParameters.MaxColumn;
							GridWeb1.MinRow = designParameters.MinRow;
							GridWeb1.MaxRow = designParameters.MaxRow;
							GridWeb1.PageSize = designParameters.PageSize;
							designParameters.clearCmd();
							break;
						// Style only; the option properties on the grid are left unchanged.
						case DesignCmd.ApplyStyle:
							GridWeb1.PresetStyle = designParameters.presetStyle;
							if(designParameters.presetStyle == Aspose.Grid.Web.PresetStyle.CustomStyle)
							{
								Aspose.Grid.Web.ViewerStyleTemplate viewerStyleTemplate = 	new Aspose.Grid.Web.ViewerStyleTemplate();
								viewerStyleTemplate.parseFromString(designParameters.customString);
								viewerStyleTemplate.setStylesForControl(GridWeb1);
							}
							break;
						case DesignCmd.Import:

							// The grid's sheets are replaced by the workbook's, so the captions
							// held in designParameters are refreshed from the grid afterwards.
							GridWeb1.WebWorksheets.ImportExcelFile(designParameters.fileName);

							designParameters.clearCmd();
							
							ArrayList importedSheetNames = new ArrayList();
							foreach(WebWorksheet worksheet in GridWeb1.WebWorksheets)
								importedSheetNames.Add(worksheet.Name);

							// ToArray(typeof(String)) builds a typed array, which is what lets the
							// cast to string[] succeed; a plain ToArray() would give object[] and
							// the cast would fail.
							designParameters.loadNewSheets((string [])importedSheetNames.ToArray(typeof(String)));

							break;
						case DesignCmd.Open:
							// After loading, the file's style and options now live in the grid, so
							// they are read back out and sent to designParameters to keep both
							// sides in agreement.
							GridWeb1.LoadAGW2File(designParameters.fileName);

							Aspose.Grid.Web.ViewerStyleTemplate template = new Aspose.Grid.Web.ViewerStyleTemplate();
							template.getStylesFromControl(GridWeb1);
							// The style is serialized with persistToString, the same string form
							// that ApplyStyle later parses from customString.
							designParameters.sendBackStyle(GridWeb1.PresetStyle, template.persistToString());

							designParameters.sendBackOptions(GridWeb1.EditMode, GridWeb1.ForceValidation,
								GridWeb1.EnableDoubleClickEvent, GridWeb1.ShowDefaultGridLine, 
								GridWeb1.ShowSubmitButton, GridWeb1.ShowSaveButton, GridWeb1.ShowUndoButton,
								GridWeb1.EnablePaging, GridWeb1.ShowHeaderBar, GridWeb1.ShowTabBar,
								GridWeb1.MinColumn, GridWeb1.MaxColumn, GridWeb1.MinRow, GridWeb1.MaxRow, GridWeb1.PageSize,
								GridWeb1.EnableStyleDialogbox, GridWeb1.EnableClientFreeze, GridWeb1.EnableClientRowOperations,
								GridWeb1.EnableClientColumnOperations, GridWeb1.EnableClientMergeOperations);

							designParameters.clearCmd();
							ArrayList openedSheetNames = new ArrayList();

							foreach(WebWorksheet worksheet in GridWeb1.WebWorksheets)
								openedSheetNames.Add(worksheet.Name);

							designParameters.loadNewSheets((string [])openedSheetNames.ToArray(typeof(String)));

							break;
						case DesignCmd.Save:

							// Save writes an Excel workbook, while Save2 writes the grid's own
							// AGW2 format, matching Import and Open respectively.
							GridWeb1.WebWorksheets.SaveToExcelFile(designParameters.fileName);
					
							designParameters.clearCmd();

							break;
						case DesignCmd.Save2:

							GridWeb1.SaveAGW2File(designParameters.fileName);

							designParameters.clearCmd();

							break;
						// Resets to a single default sheet.
						case DesignCmd.New:
							GridWeb1.WebWorksheets.Clear();
							GridWeb1.WebWorksheets.Add();

							designParameters.clearCmd();
							break;
						// Copies the same option set as ApplyOptions but leaves the style
						// untouched.
						case DesignCmd.Submit:
							GridWeb1.EditMode = designParameters.EditMode;
							GridWeb1.ForceValidation = designParameters.ForceValid;
							GridWeb1.ShowDefaultGridLine = designParameters.ShowDefaultGridLine;
							GridWeb1.ShowSubmitButton = designParameters.ShowSubmitButton;
							GridWeb1.ShowSaveButton = designParameters.ShowSaveButton;
							GridWeb1.ShowUndoButton = designParameters.ShowUndoButton;
							GridWeb1.ShowHeaderBar = designParameters.ShowHeaderBar;
							GridWeb1.ShowTabBar = designParameters.ShowTabBar;
							GridWeb1.EnableDoubleClickEvent = designParameters.EnableDoubleClickEvent;
							GridWeb1.EnablePaging  = designParameters.EnablePaging;
							GridWeb1.EnableStyleDialogbox = designParameters.EnableStyleDialogbox;
							GridWeb1.EnableClientFreeze = designParameters.EnableClientFreeze;
							GridWeb1.EnableClientRowOperations = designParameters.EnableClientRowOperations;
							GridWeb1.EnableClientColumnOperations = designParameters.EnableClientColumnOperations;
							GridWeb1.EnableClientMergeOperations = designParameters.EnableClientMergeOperations;
							GridWeb1.MinColumn = designParameters.MinColumn;
							GridWeb1.MaxColumn = designParameters.MaxColumn;
							GridWeb1.MinRow = designParameters.MinRow;
							GridWeb1.MaxRow = designParameters.MaxRow;
							GridWeb1.PageSize = designParameters.PageSize;
							designParameters.clearCmd();
							break;

						case DesignCmd.SheetAdd:
							GridWeb1.WebWorksheets.Add();
							designParameters.clearCmd();
							break;
						case DesignCmd.SheetCopy:
							// Duplicates whichever sheet is currently active.
							GridWeb1.WebWorksheets.AddCopy(GridWeb1.WebWorksheets.ActiveSheetIndex);
							designParameters.clearCmd();
							break;
						case DesignCmd.SheetDelete:
							// Deleting the only sheet would leave the grid empty, so a blank sheet
							// is added back to keep at least one.
							GridWeb1.WebWorksheets.RemoveAt(GridWeb1.WebWorksheets.ActiveSheetIndex);
							if(GridWeb1.WebWorksheets.Count == 0)
								GridWeb1.WebWorksheets.Add();			
							designParameters.clearCmd();
							break;
						case DesignCmd.ChangeSheetName:
							// Renames the active sheet to designParameters.sheetName.
							GridWeb1.WebWorksheets[GridWeb1.WebWorksheets.ActiveSheetIndex].Name = designParameters.sheetName;
							designParameters.clearCmd();
							break;
						case DesignCmd.AddHyperlink:
							// A hyperlink needs a target cell; without a selection the user is
							// told to pick one, and the command is still cleared.
							if(GridWeb1.ActiveCell != null)
							{
								// The new hyperlink is created on the active cell of the active
								// sheet, then every property is copied from designParameters.
								Hyperlink hyperlink = GridWeb1.WebWorksheets[GridWeb1.WebWorksheets.ActiveSheetIndex].
									Hyperlinks.AddHyperlink(GridWeb1.ActiveCell);

								hyperlink.ActionType = designParameters.ActionType;
								hyperlink.CellCommand = designParameters.CellCommand;
								hyperlink.ImageUrl = designParameters.ImageUrl;
								hyperlink.Target = designParameters.Target;
								hyperlink.Text = designParameters.Text;
								hyperlink.ToolTip = designParameters.ToolTip;
								hyperlink.Url = designParameters.Url;
							}
							else
								designParameters.showMessage("Please select a cell first!");
							designParameters.clearCmd();
							break;
						case DesignCmd.RemoveHyperlink:
							// Removal has the same active-cell precondition as adding.
							if(GridWeb1.ActiveCell != null)
								GridWeb1.WebWorksheets[GridWeb1.WebWorksheets.ActiveSheetIndex].
									Hyperlinks.RemoveHyperlink(GridWeb1.ActiveCell);
							else
								designParameters.showMessage("Please select a cell first!");
							designParameters.clearCmd();
							break;
					}
				}
				catch(Exception ex)
				{
					// Any failure, such as a bad file path or an invalid sheet index, is reported
					// through designParameters rather than as a server error.
					designParameters.showMessage(ex.Message);
				}
			}
		}

		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			// InitializeComponent runs first so the Load and SheetTabClick handlers are attached
			// before base.OnInit and before Load fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.GridWeb1.SheetTabClick += new System.EventHandler(this.GridWeb1_SheetTabClick);
		}

		/// <summary>
		/// Tells designParameters which sheet became active after the user clicked a tab, so the
		/// two stay in sync.
		/// </summary>
		private void GridWeb1_SheetTabClick(object sender, System.EventArgs e)
		{
			//get the designParameters from the context
			DesignParameters designParameters = (DesignParameters)Context.Items["Content"];

			if(designParameters != null)
			{
				try
				{
					// The index is read from GridWeb1 after the click has been processed, so it is
					// the newly selected sheet.
					designParameters.changeActiveSheetIndex(GridWeb1.ActiveSheetIndex);
				}
				catch(Exception ex)
				{
					designParameters.showMessage(ex.Message);
				}
			}
		}
	}
}
