// Stand-in for the Play Games plug-in's saved-game client: named saves of the signed-in player, kept in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames.OurUtils;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public class SavedGameClient : ISavedGameClient
    {
        private readonly PlayGamesPlatform platform;
        private readonly bool enabled;
        private readonly Dictionary<string, SavedGameMetadata> saves = new Dictionary<string, SavedGameMetadata>();
        private readonly Dictionary<string, byte[]> data = new Dictionary<string, byte[]>();
        private string newest;

        internal SavedGameClient(PlayGamesPlatform platform, bool enabled)
        {
            this.platform = platform;
            this.enabled = enabled;
        }

        /// <summary>
        /// Source and strategy are ignored because one in-memory copy per name never conflicts; the
        /// plug-in picks between conflicting versions by the strategy.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            SavedGameRequestStatus status = Check(!string.IsNullOrEmpty(filename));
            SavedGameMetadata open = null;
            if (status == SavedGameRequestStatus.Success)
            {
                SavedGameMetadata saved;
                open = saves.TryGetValue(filename, out saved)
                    ? new SavedGameMetadata(filename, saved.Description, saved.TotalTimePlayed, true)
                    : new SavedGameMetadata(filename, string.Empty, TimeSpan.Zero, true);
            }
            PlayGamesHelperObject.RunOnGameThread(() => callback(status, open));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            SavedGameRequestStatus status = Check(metadata != null && metadata.IsOpen);
            byte[] bytes = null;
            if (status == SavedGameRequestStatus.Success)
                bytes = data.TryGetValue(metadata.Filename, out bytes) ? (byte[])bytes.Clone() : new byte[0];
            PlayGamesHelperObject.RunOnGameThread(() => completedCallback(status, bytes));
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            SavedGameRequestStatus status = Check(metadata is SavedGameMetadata && metadata.IsOpen && updatedBinaryData != null);
            SavedGameMetadata stored = null;
            if (status == SavedGameRequestStatus.Success)
            {
                ((SavedGameMetadata)metadata).IsOpen = false;
                stored = new SavedGameMetadata(metadata.Filename,
                    updateForMetadata.IsDescriptionUpdated ? updateForMetadata.UpdatedDescription : metadata.Description,
                    updateForMetadata.IsPlayedTimeUpdated ? updateForMetadata.UpdatedPlayedTime.Value : metadata.TotalTimePlayed, false);
                saves[stored.Filename] = stored;
                data[stored.Filename] = (byte[])updatedBinaryData.Clone();
                newest = stored.Filename;
            }
            PlayGamesHelperObject.RunOnGameThread(() => callback(status, stored));
        }

        public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI,
            Action<SelectUIStatus, ISavedGameMetadata> callback)
        {
            SelectUIStatus status = !enabled ? SelectUIStatus.InternalError
                : !platform.IsAuthenticated() ? SelectUIStatus.AuthenticationError
                : newest == null ? SelectUIStatus.UserClosedUI : SelectUIStatus.SavedGameSelected;
            // The stand-in's list draws nothing: the player chooses the newest save, or closes it when there is none.
            SavedGameMetadata chosen = status == SelectUIStatus.SavedGameSelected ? saves[newest] : null;
            if (chosen != null || status == SelectUIStatus.UserClosedUI) Debug.Log(uiTitle + ": " + string.Join(", ", saves.Keys) + " (chosen: " + (newest ?? "none") + ")");
            PlayGamesHelperObject.RunOnGameThread(() => callback(status, chosen));
        }

        private SavedGameRequestStatus Check(bool input)
        {
            if (!enabled)
            {
                Debug.LogError("Saved games are not enabled in the PlayGamesClientConfiguration");
                return SavedGameRequestStatus.InternalError;
            }
            if (!platform.IsAuthenticated()) return SavedGameRequestStatus.AuthenticationError;
            return input ? SavedGameRequestStatus.Success : SavedGameRequestStatus.BadInputError;
        }
    }
}
