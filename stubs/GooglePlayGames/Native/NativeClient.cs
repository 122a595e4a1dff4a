// Stand-in for the Play Games service on a device: sign-in succeeds; it keeps each leaderboard's
// best and each achievement's state, which the two UIs print, in leaderboards.txt and
// achievements.txt; saved games are files beside them in Application.persistentDataPath/cloud (all
// in memory where no folder is set), with a version each, so that a commit from a stale open is
// kept as an unmerged copy for the next open to resolve.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GooglePlayGames.Android;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames.Native
{
    public class NativeClient : IPlayGamesClient, ISavedGameClient
    {
        private class Achievement
        {
            public bool revealed, unlocked;
            public int steps;
        }

        private class SavedFile
        {
            public int version;
            public byte[] data = new byte[0];
            public byte[] unmerged;
        }

        private class Metadata : ISavedGameMetadata
        {
            public string filename;
            public int version;
            public bool unmerged;
        }

        private class Resolver : IConflictResolver
        {
            public ISavedGameMetadata chosen;

            public void ChooseMetadata(ISavedGameMetadata chosenMetadata)
            {
                chosen = chosenMetadata;
            }
        }

        private readonly PlayGamesClientConfiguration configuration;
        private bool signedIn;
        private readonly Dictionary<string, long> leaderboards = new Dictionary<string, long>();
        private readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
        private readonly Dictionary<string, SavedFile> files = new Dictionary<string, SavedFile>();

        public NativeClient(PlayGamesClientConfiguration configuration, AndroidClient androidClient)
        {
            this.configuration = configuration;
            foreach (string[] parts in Kept("leaderboards.txt"))
                leaderboards[parts[0]] = long.Parse(parts[1]);
            foreach (string[] parts in Kept("achievements.txt"))
                achievements[parts[0]] = new Achievement { revealed = bool.Parse(parts[1]), unlocked = bool.Parse(parts[2]), steps = int.Parse(parts[3]) };
        }

        // The words of each line of a file that Keep wrote; none where there is no such file.
        private static IEnumerable<string[]> Kept(string name)
        {
            string path = Folder == null ? null : Path.Combine(Folder, name);
            if (path != null && File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                    yield return line.Split(' ');
        }

        /// <summary>
        /// There is no sign-in UI and no network: the player is signed in at once, unlike the
        /// plugin, where sign-in can fail or be cancelled.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            callback(true);
        }

        public bool IsAuthenticated()
        {
            return signedIn;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // A new score replaces the kept one only when it is higher, whereas the service can
            // also rank lower scores as better, per leaderboard.
            if (signedIn && (!leaderboards.TryGetValue(board, out long best) || score > best))
                leaderboards[board] = score;
            Keep();
            callback(signedIn);
        }

        public void UnlockAchievement(string achievementId, Action<bool> callback)
        {
            if (signedIn)
                Get(achievementId).revealed = Get(achievementId).unlocked = true;
            Keep();
            callback(signedIn);
        }

        public void RevealAchievement(string achievementId, Action<bool> callback)
        {
            if (signedIn)
                Get(achievementId).revealed = true;
            Keep();
            callback(signedIn);
        }

        public void IncrementAchievement(string achievementId, int steps, Action<bool> callback)
        {
            // Steps only add up here and never unlock the achievement; the service unlocks an
            // incremental achievement when it reaches its total steps.
            if (signedIn)
                Get(achievementId).steps += steps;
            Keep();
            callback(signedIn);
        }

        private Achievement Get(string achievementId)
        {
            if (!achievements.TryGetValue(achievementId, out Achievement a))
                achievements[achievementId] = a = new Achievement();
            return a;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("[leaderboard] " + leaderboardId + ": " + (leaderboards.TryGetValue(leaderboardId, out long best) ? best.ToString() : "no score"));
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("[achievements] " + achievements.Count);
            foreach (KeyValuePair<string, Achievement> a in achievements)
                Debug.Log("[achievement] " + a.Key + ": " + (a.Value.unlocked ? "unlocked" : a.Value.revealed ? "revealed" : "hidden") + ", " + a.Value.steps + " steps");
        }

        public ISavedGameClient GetSavedGameClient()
        {
            return configuration.SavedGamesEnabled ? this : null;
        }

        /// <summary>
        /// source and prefetchDataOnConflict are ignored: data always comes from the local copy,
        /// and on a conflict both byte arrays are passed.
        /// </summary>
        public void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict, ConflictCallback conflictCallback, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
        {
            if (!signedIn)
            {
                completedCallback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            SavedFile file = Open(filename);
            if (file.unmerged != null)
            {
                Resolver resolver = new Resolver();
                conflictCallback(resolver, new Metadata { filename = filename, version = file.version }, file.data,
                    new Metadata { filename = filename, version = file.version, unmerged = true }, file.unmerged);
                if (resolver.chosen == null)
                    return;
                if (((Metadata)resolver.chosen).unmerged)
                    file.data = file.unmerged;
                file.unmerged = null;
                file.version++;
                Store(filename, file);
            }
            completedCallback(SavedGameRequestStatus.Success, new Metadata { filename = filename, version = file.version });
        }

        /// <summary>
        /// updateForMetadata is ignored, whereas the service would store the description, cover
        /// image and played time that it carries.
        /// </summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            Metadata opened = (Metadata)metadata;
            SavedFile file = Open(opened.filename);
            if (opened.version == file.version)
            {
                file.data = updatedBinaryData;
                file.version++;
            }
            else
            {
                file.unmerged = updatedBinaryData;
            }
            Store(opened.filename, file);
            callback(SavedGameRequestStatus.Success, new Metadata { filename = opened.filename, version = file.version });
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            completedCallback(SavedGameRequestStatus.Success, Open(((Metadata)metadata).filename).data);
        }

        private static string Folder
        {
            get { return Application.persistentDataPath == null ? null : Path.Combine(Application.persistentDataPath, "cloud"); }
        }

        private void Keep()
        {
            if (Folder == null)
                return;
            Directory.CreateDirectory(Folder);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, long> board in leaderboards)
                lines.Add(board.Key + " " + board.Value);
            File.WriteAllLines(Path.Combine(Folder, "leaderboards.txt"), lines);
            lines.Clear();
            foreach (KeyValuePair<string, Achievement> a in achievements)
                lines.Add(a.Key + " " + a.Value.revealed + " " + a.Value.unlocked + " " + a.Value.steps);
            File.WriteAllLines(Path.Combine(Folder, "achievements.txt"), lines);
        }

        private SavedFile Open(string filename)
        {
            if (!files.TryGetValue(filename, out SavedFile file))
            {
                files[filename] = file = new SavedFile();
                string path = Folder == null ? null : Path.Combine(Folder, filename);
                if (path != null && File.Exists(path))
                    file.data = File.ReadAllBytes(path);
                if (path != null && File.Exists(path + ".unmerged"))
                    file.unmerged = File.ReadAllBytes(path + ".unmerged");
            }
            return file;
        }

        private void Store(string filename, SavedFile file)
        {
            if (Folder == null)
                return;
            Directory.CreateDirectory(Folder);
            string path = Path.Combine(Folder, filename);
            File.WriteAllBytes(path, file.data);
            if (file.unmerged != null)
                File.WriteAllBytes(path + ".unmerged", file.unmerged);
            else
                File.Delete(path + ".unmerged");
        }
    }
}
