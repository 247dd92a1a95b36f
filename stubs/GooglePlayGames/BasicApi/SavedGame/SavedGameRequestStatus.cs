// Stand-in for the Play Games plug-in's saved-game enums.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }

    public enum SelectUIStatus { SavedGameSelected = 1, UserClosedUI = 2, InternalError = -1, TimeoutError = -2, AuthenticationError = -3, BadInputError = -4 }

    public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }
}
