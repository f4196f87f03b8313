// Stand-in for the ESRI.ArcGIS.Client library, which no registry here serves. It holds only the
// members that src/ calls: the map turns clicks into points but draws no layers, the local
// service checks the package and names its URL, and the route task joins the input points.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.esri.com/arcgis/client/2009", "ESRI.ArcGIS.Client")]
[assembly: XmlnsDefinition("http://schemas.esri.com/arcgis/client/2009", "ESRI.ArcGIS.Client.Symbols")]

namespace ESRI.ArcGIS.Client
{
    public static class ArcGISRuntime
    {
        // The stand-in has no native runtime to load.
        public static void Initialize()
        {
        }
    }

    // A clickable surface whose coordinates are its own pixels; a renderer is not rebuilt.
    [ContentProperty("Layers")]
    public class Map : Border
    {
        public Map()
        {
            Background = Brushes.Transparent;
        }

        public List<GraphicsLayer> Layers { get; } = new List<GraphicsLayer>();
    }

    public class GraphicsLayer
    {
        public List<Graphic> Graphics { get; } = new List<Graphic>();
    }

    public class Graphic
    {
        public Geometry.Geometry Geometry { get; set; }
        public Symbols.Symbol Symbol { get; set; }
    }

    public enum DrawMode
    {
        Point
    }

    public class DrawEventArgs : EventArgs
    {
        public Geometry.Geometry Geometry { get; set; }
    }

    public class Draw
    {
        public Draw(Map map)
        {
            map.MouseLeftButtonUp += (s, e) =>
            {
                if (!IsEnabled) return;
                var position = e.GetPosition(map);
                DrawComplete?.Invoke(this, new DrawEventArgs { Geometry = new Geometry.MapPoint(position.X, position.Y) });
            };
        }

        public DrawMode DrawMode { get; set; }
        public bool IsEnabled { get; set; }
        public event EventHandler<DrawEventArgs> DrawComplete;
    }
}

namespace ESRI.ArcGIS.Client.Geometry
{
    public abstract class Geometry
    {
    }

    public class MapPoint : Geometry
    {
        public MapPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public class Polyline : Geometry
    {
        public List<List<MapPoint>> Paths { get; } = new List<List<MapPoint>>();
    }
}

namespace ESRI.ArcGIS.Client.Symbols
{
    public abstract class Symbol
    {
    }

    public enum SimpleMarkerStyle
    {
        Circle
    }

    public class SimpleMarkerSymbol : Symbol
    {
        public Brush Color { get; set; }
        public double Size { get; set; }
        public SimpleMarkerStyle Style { get; set; }
    }

    public class SimpleLineSymbol : Symbol
    {
        public Brush Color { get; set; }
        public double Width { get; set; }
    }
}

namespace ESRI.ArcGIS.Client.Tasks
{
    using ESRI.ArcGIS.Client.Geometry;

    public class GPParameter
    {
    }

    public class FeatureSet
    {
        public List<Graphic> Features { get; } = new List<Graphic>();
    }

    public class GPFeatureRecordSetLayer : GPParameter
    {
        // The stand-in finds its input by type, so the parameter name is not kept.
        public GPFeatureRecordSetLayer(string name)
        {
        }

        public FeatureSet FeatureSet { get; } = new FeatureSet();
    }

    public class GPExecuteResults
    {
        public List<GPParameter> OutParameters { get; } = new List<GPParameter>();
    }

    public class GPExecuteCompleteEventArgs : EventArgs
    {
        public GPExecuteResults Results { get; } = new GPExecuteResults();
    }

    public class TaskFailedEventArgs : EventArgs
    {
        public Exception Error { get; set; }
    }

    // Stands in for the route task behind the service URL: the route runs through the input
    // points in their order.
    public class Geoprocessor
    {
        // Nothing is sent to the URL: the task runs here.
        public Geoprocessor(string url)
        {
        }

        public event EventHandler<GPExecuteCompleteEventArgs> ExecuteCompleted;
        public event EventHandler<TaskFailedEventArgs> Failed;

        public void ExecuteAsync(List<GPParameter> parameters)
        {
            var path = new List<MapPoint>();
            foreach (var layer in parameters.OfType<GPFeatureRecordSetLayer>())
                path.AddRange(layer.FeatureSet.Features.Select(f => f.Geometry).OfType<MapPoint>());
            if (path.Count < 2)
            {
                Failed?.Invoke(this, new TaskFailedEventArgs { Error = new ArgumentException("A route needs at least two point locations.") });
                return;
            }
            var route = new Polyline();
            route.Paths.Add(path);
            var output = new GPFeatureRecordSetLayer("Routes");
            output.FeatureSet.Features.Add(new Graphic { Geometry = route });
            var args = new GPExecuteCompleteEventArgs();
            args.Results.OutParameters.Add(output);
            ExecuteCompleted?.Invoke(this, args);
        }
    }
}

namespace ESRI.ArcGIS.Client.Local
{
    public enum GPServiceType
    {
        Execute
    }

    // Stands in for the local server: starting checks that the package exists and names the
    // service URL on this machine after it.
    public class LocalGeoprocessingService
    {
        private readonly string _path;

        public LocalGeoprocessingService(string path, GPServiceType serviceType)
        {
            _path = path;
        }

        public Exception Error { get; private set; }
        public string UrlGeoprocessingService { get; private set; }

        public void StartAsync(Action<LocalGeoprocessingService> callback)
        {
            if (!File.Exists(_path))
                Error = new FileNotFoundException("Package not found.", _path);
            else
                UrlGeoprocessingService = "http://localhost/arcgis/rest/services/" + Path.GetFileNameWithoutExtension(_path) + "/GPServer";
            callback(this);
        }
    }
}
