/*
 * Item categories counted from Char at zero; None is -1, and Last follows the final category.
 */
namespace Zenlebex.Sqs.Common
{
    public enum ItemType
    {
        None = -1,
        Char = 0,
        Weapons,
        Armor,
        Necklace,
        Rings,
        Item,
        Materials,
        BuffItem,
        Egg,
        Last
    }
}
