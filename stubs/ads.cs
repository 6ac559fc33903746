// Stand-in for Unity Ads (UnityEngine.Advertisements): always ready; showing an ad prints a line.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() => true;
        public static void Show() => System.Console.WriteLine("an ad was shown");
    }
}
