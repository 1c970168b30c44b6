/// <summary>
/// Lists core notification kinds, each pinned to an explicit integer from zero to nine.
/// </summary>
public enum CoreNotificationType
{
    ResetData = 0,
    ConnectivityChange = 1,
    ClientUpdateAvailable = 2,
    PurchaseInProgress = 3,
    PurchaseSuccessful = 4,
    PurchaseFailed = 5,
    InventoryUpdated = 6,
    ConsumedEquippedItem = 7,
    ReceivedStoreProducts = 8,
    UpdatedRequests = 9,
}
