using UnityEngine;

/// <summary>
/// All the menues in the shop, used to select between menues
/// </summary>
public enum ShopMenus
{
    /// <summary>
    /// Implicit values start at zero, so ShopHome is the default value.
    /// </summary>
    ShopHome,
    Costumes,
    Powerups,
    Utilities,
    IAPs,
}
