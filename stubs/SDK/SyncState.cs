// Stands for the platform SDK's user-callback codes (namespace game): the "code" that the user
// plugin reports to its listener.
namespace game
{
    public enum SyncState
    {
        kSyncStateForInitSuccess,
        kSyncStateForInitFailure,
        kSyncStateForLoginSuccess,
        kSyncStateForLoginFailure,
        kSyncStateForTimeout,
        kSyncStateForUserCancel,
        kSyncStateForLogoutSuccess,
        kSyncStateForLogoutFailure,
        kSyncStateForShowToolbar,
        kSyncStateForExitSuccess,
        kSyncStateForExitFailure,
        kSyncStateForAccountChange,
        kSyncStateForExitGame,
        kSyncStateForPay,
        kSyncStateSwitchSuccess,
        kSyncStateSwitchFailure,
        kSyncStateForSendCustomEvent,
        kSyncStateForChangeServer,
        kSyncStateforLogin,
        kSyncStateToLogin,
        kSyncStateChangeServer,
        kSyncStateToChangeServer
    }
}
