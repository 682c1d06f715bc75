// Stand-in for the Unity Ads plug-in (an ad service; not its code): no ads are fetched, a shown ad is a printed line.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool _initialized;

        public static void Initialize(string gameId)
        {
            _initialized = true;
            System.Console.WriteLine("[ad] video ads initialised for game " + gameId);
        }

        /// <summary>An ad is ready once the service is initialised.</summary>
        public static bool isReady() => _initialized;

        public static void Show() => System.Console.WriteLine("[ad] video ad played");

        /// <summary>Stand-in only: back to not initialised, so no ad is ready.</summary>
        public static void Reset() { _initialized = false; }
    }
}
