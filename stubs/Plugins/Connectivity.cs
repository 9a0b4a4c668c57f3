// Stand-in for Plugin.Connectivity: the phone is online (whether the backend answers is the backend's business).
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new Connectivity();

        sealed class Connectivity : IConnectivity
        {
            public bool IsConnected => true;
        }
    }
}

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}
