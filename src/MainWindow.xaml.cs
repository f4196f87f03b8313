/*
 * Lets the user place a start point and an end point on the map, then sends both to a local
 * geoprocessing service and draws the routes it returns. The constructor starts the service
 * asynchronously and enables Solve only if it starts without error. It also sets up a point draw
 * tool, and the tool's completion handler stores the point for whichever kind the Start or End
 * button last chose. Solve does nothing until both points exist, then runs the "Route110712" task.
 * Its results arrive in Gp_ExecuteCompleted, which adds them to the graphics layer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ESRI.ArcGIS.Client;
using ESRI.ArcGIS.Client.Geometry;
using ESRI.ArcGIS.Client.Tasks;
using ESRI.ArcGIS.Client.Local;

namespace PointToPointRouting_Example
{
    public partial class MainWindow : Window
    {
        public enum PointType
        {
            Start,
            End
        }

        /// <summary>
        /// Set by the Start and End buttons, this decides which of the two points the next
        /// completed drawing replaces.
        /// </summary>
        PointType _pointType;
        Graphic _startPoint = null, _endPoint = null;
        Draw _draw = null;

        LocalGeoprocessingService _localGPService = null;

        public MainWindow()
        {
            InitializeComponent();

            _localGPService = new LocalGeoprocessingService(@"C:\Temp\Route110712\Route110712.gpk", GPServiceType.Execute);
            _localGPService.StartAsync(service =>
            {
                // Startup failure is reported through Error, so Solve stays disabled unless it is
                // null.
                if (service.Error == null) SolveButton.IsEnabled = true;
                else MessageBox.Show("Error starting routing service");
            });

            _draw = new Draw(_map);
            _draw.DrawMode = DrawMode.Point;
            _draw.DrawComplete += (s, e) =>
                {
                    if (_pointType == PointType.Start)
                    {
                        // A point placed again replaces the old one, so the map shows the points
                        // that Solve uses.
                        _graphicsLayer.Graphics.Remove(_startPoint);
                        _startPoint = new Graphic() { Geometry = e.Geometry };
                        _startPoint.Symbol = LayoutRoot.Resources["StartSymbol"] as ESRI.ArcGIS.Client.Symbols.Symbol;
                        _graphicsLayer.Graphics.Add(_startPoint);
                    }
                    else
                    {
                        _graphicsLayer.Graphics.Remove(_endPoint);
                        _endPoint = new Graphic() { Geometry = e.Geometry };
                        _endPoint.Symbol = LayoutRoot.Resources["EndSymbol"] as ESRI.ArcGIS.Client.Symbols.Symbol;
                        _graphicsLayer.Graphics.Add(_endPoint);
                    }
                    // Turning the tool off after one point means each button press places exactly
                    // one point.
                    _draw.IsEnabled = false;
                };
        }

        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            _draw.IsEnabled = true;
            _pointType = PointType.Start;
        }

        private void EndButton_Click(object sender, RoutedEventArgs e)
        {
            _draw.IsEnabled = true;
            _pointType = PointType.End;
        }

        private void SolveButton_Click(object sender, RoutedEventArgs e)
        {
            // Both points are required as input locations, so a click before both are placed is
            // ignored.
            if (null == _startPoint || null == _endPoint) return;
            Geoprocessor gp = new Geoprocessor(_localGPService.UrlGeoprocessingService + "/Route110712");
            List<GPParameter> inputs = new List<GPParameter>();
            var inputPoints = new GPFeatureRecordSetLayer("Input Locations");
            inputPoints.FeatureSet.Features.Add(_startPoint);
            inputPoints.FeatureSet.Features.Add(_endPoint);
            inputs.Add(inputPoints);

            // A new Geoprocessor is created on each click, so its handlers must be attached before
            // ExecuteAsync starts the task.
            gp.ExecuteCompleted += Gp_ExecuteCompleted;
            gp.Failed += (object senderObject, TaskFailedEventArgs taskFailedEventArgs) =>
            {
                MessageBox.Show("Execute Error \n" + taskFailedEventArgs.Error.Message, "Geoprocessing Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            };
            gp.ExecuteAsync(inputs);
        }

        private void Gp_ExecuteCompleted(object sender, GPExecuteCompleteEventArgs e)
        {
            // A graphic with no symbol is not drawn, so each route gets the route symbol.
            foreach (GPFeatureRecordSetLayer routeLayer in e.Results.OutParameters.OfType<GPFeatureRecordSetLayer>())
            {
                foreach (Graphic route in routeLayer.FeatureSet.Features)
                {
                    route.Symbol = LayoutRoot.Resources["RouteSymbol"] as ESRI.ArcGIS.Client.Symbols.Symbol;
                    // Routes from each run are added, and earlier routes are never removed here.
                    _graphicsLayer.Graphics.Add(route);
                }
            }
        }
    }
}
