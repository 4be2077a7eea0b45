// Stand-in for Mirror's NetworkTime: the game clock, with no round trip on a host.
using UnityEngine;

namespace Mirror;

public static class NetworkTime
{
    public static double time => Time.frameCount * 0.02;
    public static double rtt => 0;
}
