using System.IO;
using System.Windows.Forms;

namespace Aspose.Grid.Web.Design
{
	public class ViewerStyleTemplate
	{
		/// <summary>
		/// Starts the design-time UI on the web root, the parent of the folder that holds the exe.
		/// </summary>
		public static void ShowDesigner()
		{
			string webRoot = Path.GetDirectoryName(Path.GetDirectoryName(Application.ExecutablePath));
			Application.Run(new DesignForm(new DesignParameters(), DesignHost.Create(webRoot)));
		}
	}
}
