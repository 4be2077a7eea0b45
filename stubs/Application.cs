// Stand-in for Unity's Application: the data folder is the build output.
namespace UnityEngine;

public static class Application
{
    public static string dataPath => System.AppContext.BaseDirectory.TrimEnd('/');
}
