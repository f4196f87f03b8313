/*
 * Initializes the ArcGIS runtime when the application starts. If initialization throws, it shows
 * the exception text and shuts the application down.
 */
using System;
using System.Windows;

namespace PointToPointRouting_Example
{
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                ESRI.ArcGIS.Client.ArcGISRuntime.Initialize();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                this.Shutdown();
            }
        }
    }
}
