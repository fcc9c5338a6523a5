// Stand-in for SharePodLib's export client type: the third parameter of IPodFileExporter.PerformCopy
// (the program passes null).
namespace SharePodLib.Export.Client
{
    public interface IExportClient
    {
    }
}
