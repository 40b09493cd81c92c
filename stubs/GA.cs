// Stand-in for the GameAnalytics service (GA.API.Design): an analytics service is not rebuilt; each
// event is printed and nothing is sent.
using System;

public static class GA
{
    public static class API
    {
        public static class Design
        {
            public static void NewEvent(string eventName, float x, float y, float z) => Console.WriteLine("GA EVENT " + eventName + " at (" + x + ", " + y + ", " + z + ")");
            public static void NewEvent(string eventName, float value) => Console.WriteLine("GA EVENT " + eventName + " = " + value);
        }
    }
}
