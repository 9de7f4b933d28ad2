// Stand-in for Prime31's Game Center plug-in (GameCenterBinding): nobody is ever signed in; what
// the game asks for is recorded.
using System;
using System.Collections.Generic;

public enum GameCenterLeaderboardTimeScope { Today, Week, AllTime }

public static class GameCenterBinding
{
    public static readonly List<string> asked = new List<string>();

    public static bool isPlayerAuthenticated() { return false; }
    public static void authenticateLocalPlayer() { asked.Add("authenticateLocalPlayer"); }
    public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope)
    {
        asked.Add("showLeaderboardWithTimeScope " + timeScope);
        Console.WriteLine("[GameCenter] leaderboard " + timeScope + " asked; nobody is signed in");
    }
}
