/*
 * Keeps metal and bought skin names in static fields; PurchaseSkin takes the price from Metal and
 * appends the skin's name.
 */
using System.Collections.Generic;

// The player's data, kept in memory.
public static class DBmanager
{
    public static int Metal;
    public static List<string> SkinsPurchased = new List<string>();

    public static void PurchaseSkin(SkinShopItemData skin) {
        Metal -= skin.price;
        SkinsPurchased.Add(skin.name);
    }
}
