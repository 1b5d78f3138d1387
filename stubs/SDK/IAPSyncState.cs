// Stands for the platform SDK's payment-callback codes (namespace game): the "code" that the
// payment plugin reports to its listener.
namespace game
{
    public enum IAPSyncState
    {
        kPaySuccess,
        kPayFailed,
        kPayCancel,
        kPayTimeout,
        kPayInfoNotFull,
        kPayProcessing
    }
}
