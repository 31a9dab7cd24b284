// Stand-in for Steamworks.NET and the Steam client (a sign-in service, not here): Init succeeds
// locally, stats and achievements are kept in memory and each one set or stored is printed, and
// request/store results are queued and handed to Callback<T> handlers by SteamAPI.RunCallbacks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public enum EResult { k_EResultOK, k_EResultInvalidParam }

    public struct AppId_t
    {
        internal uint id;
        internal AppId_t(uint id) { this.id = id; }
    }

    public struct CGameID
    {
        readonly ulong id;
        public CGameID(AppId_t app) { id = app.id; }
        public static explicit operator ulong(CGameID game) { return game.id; }
    }

    public struct UserStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserStatsStored_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public static class SteamAPI
    {
        internal const uint LocalAppId = 1; // this game, as the local stand-in numbers it
        internal static bool initialized;
        static readonly List<Action> pending = new List<Action>();
        internal static readonly List<object> callbacks = new List<object>();

        public static bool Init() { initialized = true; return true; }

        public static void RunCallbacks()
        {
            if (!initialized) return;
            Action[] due = pending.ToArray();
            pending.Clear();
            foreach (Action deliver in due) deliver();
        }

        // For the host and tests: forgets the sign-in, queued results, handlers, stats and achievements.
        public static void Reset()
        {
            initialized = false;
            pending.Clear();
            callbacks.Clear();
            SteamUserStats.stats.Clear();
            SteamUserStats.achievements.Clear();
        }

        internal static void Queue<T>(T result) { pending.Add(() => Callback<T>.Dispatch(result)); }

        internal static void Check()
        {
            if (!initialized) throw new InvalidOperationException("Steamworks is not initialized.");
        }
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID() { SteamAPI.Check(); return new AppId_t(SteamAPI.LocalAppId); }
    }

    public static class SteamUserStats
    {
        internal static readonly Dictionary<string, int> stats = new Dictionary<string, int>();
        internal static readonly HashSet<string> achievements = new HashSet<string>();

        public static bool RequestCurrentStats()
        {
            SteamAPI.Check();
            // The result is always OK here, whereas Steam can report a failure in this callback.
            SteamAPI.Queue(new UserStatsReceived_t { m_nGameID = SteamAPI.LocalAppId, m_eResult = EResult.k_EResultOK });
            return true;
        }

        public static bool StoreStats()
        {
            SteamAPI.Check();
            Console.WriteLine("steam: stats stored (" + stats.Count + " stats, " + achievements.Count + " achievements)");
            SteamAPI.Queue(new UserStatsStored_t { m_nGameID = SteamAPI.LocalAppId, m_eResult = EResult.k_EResultOK });
            return true;
        }

        // A stat never set reads 0.
        public static bool GetStat(string name, out int value)
        {
            SteamAPI.Check();
            // Steam returns false for a stat name the game does not define, or before the
            // requested stats have arrived, but this stub returns true for any name at any time.
            stats.TryGetValue(name, out value);
            return true;
        }

        public static bool SetStat(string name, int value)
        {
            SteamAPI.Check();
            stats[name] = value;
            Console.WriteLine("steam: stat " + name + " = " + value);
            return true;
        }

        public static bool GetAchievement(string name, out bool achieved)
        {
            SteamAPI.Check();
            achieved = achievements.Contains(name);
            return true;
        }

        public static bool SetAchievement(string name)
        {
            SteamAPI.Check();
            // Steam rejects an achievement name the game does not define and returns false, but
            // here any name is added and true is returned.
            achievements.Add(name);
            Console.WriteLine("steam: achievement " + name + " set");
            return true;
        }

        // There is no achievement list from Steam here: "name" gives the api name, anything else "".
        public static string GetAchievementDisplayAttribute(string name, string key)
        {
            SteamAPI.Check();
            return key == "name" ? name : "";
        }

        public static bool ResetAllStats(bool achievementsToo)
        {
            SteamAPI.Check();
            stats.Clear();
            if (achievementsToo) achievements.Clear();
            Console.WriteLine(achievementsToo ? "steam: stats and achievements reset" : "steam: stats reset");
            return true;
        }
    }

    public sealed class Callback<T>
    {
        readonly Action<T> handler;
        Callback(Action<T> handler) { this.handler = handler; }

        public static Callback<T> Create(Action<T> handler)
        {
            var callback = new Callback<T>(handler);
            SteamAPI.callbacks.Add(callback);
            return callback;
        }

        // A handler on a destroyed Unity object is dropped instead of called.
        internal static void Dispatch(T result)
        {
            foreach (Callback<T> callback in SteamAPI.callbacks.OfType<Callback<T>>().ToArray())
            {
                if (callback.handler.Target is UnityEngine.Object owner && owner == null) { SteamAPI.callbacks.Remove(callback); continue; }
                callback.handler(result);
            }
        }
    }
}
