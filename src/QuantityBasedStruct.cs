using UnityEngine;

/// <summary>
/// Structure to hold a quantity of an item the player reached, to notify the quantity based achievements.
/// </summary>
public class QuantityBasedStruct : BaseAchievementStruct
{
    /// <summary>
    /// The item counted.
    /// </summary>
    public AchievementConfig.ITEM m_Item;

    /// <summary>
    /// How many of it: added to the count of an incremental achievement, the count itself otherwise.
    /// </summary>
    public int m_iQuantity;

    /// <summary>
    /// The level it was reached in (0 = any level).
    /// </summary>
    public int m_iLevel;

    public QuantityBasedStruct(AchievementConfig.ITEM i_Item, int i_Quantity, int i_Level)
    {
        Setup(i_Item, i_Quantity, i_Level);
    }

    /// <summary>
    /// Sets the struct up again, to notify another item with it.
    /// </summary>
    public void Setup(AchievementConfig.ITEM i_Item, int i_Quantity, int i_Level)
    {
        m_Item = i_Item;
        m_iQuantity = i_Quantity;
        m_iLevel = i_Level;
    }

    public AchievementConfig.ITEM Item
    {
        get { return m_Item; }
    }

    public int Quantity
    {
        get { return m_iQuantity; }
    }

    public int Level
    {
        get { return m_iLevel; }
    }
}
