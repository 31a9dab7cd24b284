// Stand-in for Steamworks.NET and the Steam client (a sign-in service, not here): Init succeeds
// locally, stats and achievements are kept in memory and each one set or stored is printed, and
// request/store results are queued and handed to Callback<T> handlers by SteamAPI.RunCallbacks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public enum EResult { k_EResultOK = 1, k_EResultInvalidParam = 8 }

    public struct AppId_t
    {
        internal uint m_AppId;
        internal AppId_t(uint value) { m_AppId = value; }
    }

    public struct CGameID
    {
        internal ulong m_GameID;
        public CGameID(AppId_t nAppID) { m_GameID = nAppID.m_AppId; }
        public static explicit operator ulong(CGameID that) { return that.m_GameID; }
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
        internal const uint LocalAppId = 480;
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
        public static bool GetStat(string pchName, out int pData)
        {
            SteamAPI.Check();
            stats.TryGetValue(pchName, out pData);
            return true;
        }

        public static bool SetStat(string pchName, int nData)
        {
            SteamAPI.Check();
            stats[pchName] = nData;
            Console.WriteLine("steam: stat " + pchName + " = " + nData);
            return true;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            SteamAPI.Check();
            pbAchieved = achievements.Contains(pchName);
            return true;
        }

        public static bool SetAchievement(string pchName)
        {
            SteamAPI.Check();
            achievements.Add(pchName);
            Console.WriteLine("steam: achievement " + pchName + " set");
            return true;
        }

        // There is no achievement list from Steam here: "name" gives the api name, anything else "".
        public static string GetAchievementDisplayAttribute(string pchName, string pchKey)
        {
            SteamAPI.Check();
            return pchKey == "name" ? pchName : "";
        }

        public static bool ResetAllStats(bool bAchievementsToo)
        {
            SteamAPI.Check();
            stats.Clear();
            if (bAchievementsToo) achievements.Clear();
            Console.WriteLine(bAchievementsToo ? "steam: stats and achievements reset" : "steam: stats reset");
            return true;
        }
    }

    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        readonly DispatchDelegate func;
        Callback(DispatchDelegate func) { this.func = func; }

        public static Callback<T> Create(DispatchDelegate func)
        {
            var callback = new Callback<T>(func);
            SteamAPI.callbacks.Add(callback);
            return callback;
        }

        // A handler on a destroyed Unity object is dropped instead of called.
        internal static void Dispatch(T result)
        {
            foreach (Callback<T> callback in SteamAPI.callbacks.OfType<Callback<T>>().ToArray())
            {
                if (callback.func.Target is UnityEngine.Object owner && owner == null) { SteamAPI.callbacks.Remove(callback); continue; }
                callback.func(result);
            }
        }
    }
}
