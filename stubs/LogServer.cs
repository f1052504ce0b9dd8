// Stand-in for the analytics log server: prints each record it receives.
using UnityEngine;

public static class LogServer
{
    public static void Receive(string record) => Debug.Log("[log server] " + record);
}
