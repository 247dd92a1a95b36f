// Stand-in for the Play Games plug-in's saved-game enums.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success = 1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }

    public enum SelectUIStatus { SavedGameSelected = 1, UserClosedUI = 2, InternalError = -1, AuthenticationError = -3 }

    public enum ConflictResolutionStrategy { UseLongestPlaytime }
}
