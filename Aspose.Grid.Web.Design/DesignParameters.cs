/*
 * Carries the option values, the pending command and any message between the designer window and
 * design.aspx, which reads and updates this one object from another application domain. The form
 * edits the public properties in its property grid and sets cmd. The page answers through the
 * lower-case methods, which set the sheet names, active sheet, message, style and options. cmd,
 * message and activeSheetIndex are fields, so the property grid does not show them.
 */
using System;
using Aspose.Grid.Web.Data;

namespace Aspose.Grid.Web.Design
{
	/// <summary>
	/// The editor's settings and pending command; design.aspx calls back from its own domain.
	/// </summary>
	public class DesignParameters : MarshalByRefObject
	{
		public DesignCmd cmd;
		public string message;
		public int activeSheetIndex;

		public string[] SheetNames { get; set; }
		public PresetStyle presetStyle { get; set; }
		public string customString { get; set; }
		public string fileName { get; set; }
		public string sheetName { get; set; }
		public bool EditMode { get; set; } = true;
		public bool ForceValid { get; set; }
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
		public HyperlinkActionType ActionType { get; set; }
		public string CellCommand { get; set; }
		public string ImageUrl { get; set; }
		public string Target { get; set; }
		public string Text { get; set; }
		public string ToolTip { get; set; }
		public string Url { get; set; }

		// The page holds this object across domains for as long as the editor runs.
		public override object InitializeLifetimeService() => null;

		/// <summary>
		/// Marks the command done. After a run, cmd still holding its command means the page never
		/// cleared it, as the failed Open test shows.
		/// </summary>
		public void clearCmd() => cmd = DesignCmd.None;
		/// <summary>
		/// Replaces the whole array, and DesignForm rebuilds its sheet list from it after every
		/// run.
		/// </summary>
		public void loadNewSheets(string[] sheetNames) => SheetNames = sheetNames;
		/// <summary>
		/// Only stores the text. DesignForm shows it once and sets it back to null.
		/// </summary>
		public void showMessage(string text) => message = text;
		public void changeActiveSheetIndex(int index) => activeSheetIndex = index;

		/// <summary>
		/// Style and CSS text always change together. The tests show Open sending back the saved
		/// CSS, while Submit leaves customString as the form set it.
		/// </summary>
		public void sendBackStyle(PresetStyle style, string styles)
		{
			presetStyle = style;
			customString = styles;
		}

		/// <summary>
		/// The twenty arguments are positional, and their order differs from the order the
		/// properties are declared in, so a swapped argument silently lands on another option.
		/// forceValidation sets ForceValid.
		/// </summary>
		public void sendBackOptions(bool editMode, bool forceValidation, bool enableDoubleClickEvent,
			bool showDefaultGridLine, bool showSubmitButton, bool showSaveButton, bool showUndoButton,
			bool enablePaging, bool showHeaderBar, bool showTabBar,
			int minColumn, int maxColumn, int minRow, int maxRow, int pageSize,
			bool enableStyleDialogbox, bool enableClientFreeze, bool enableClientRowOperations,
			bool enableClientColumnOperations, bool enableClientMergeOperations)
		{
			EditMode = editMode;
			ForceValid = forceValidation;
			EnableDoubleClickEvent = enableDoubleClickEvent;
			ShowDefaultGridLine = showDefaultGridLine;
			ShowSubmitButton = showSubmitButton;
			ShowSaveButton = showSaveButton;
			ShowUndoButton = showUndoButton;
			EnablePaging = enablePaging;
			ShowHeaderBar = showHeaderBar;
			ShowTabBar = showTabBar;
			MinColumn = minColumn;
			MaxColumn = maxColumn;
			MinRow = minRow;
			MaxRow = maxRow;
			PageSize = pageSize;
			EnableStyleDialogbox = enableStyleDialogbox;
			EnableClientFreeze = enableClientFreeze;
			EnableClientRowOperations = enableClientRowOperations;
			EnableClientColumnOperations = enableClientColumnOperations;
			EnableClientMergeOperations = enableClientMergeOperations;
		}
	}
}
