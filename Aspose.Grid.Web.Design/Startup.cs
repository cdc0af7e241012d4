/*
 * Program entry point whose only action is calling ViewerStyleTemplate.ShowDesigner on a
 * single-threaded apartment thread.
 */
using System;

namespace Aspose.Grid.Web.Design
{
    public class Startup
    {
        public Startup()
        {
        }
        
        [STAThread]
        static void Main()
        {
            Aspose.Grid.Web.Design.ViewerStyleTemplate.ShowDesigner();

        }
    }
}
