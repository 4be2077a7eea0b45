/*
 * Opens the skin shop through the Host and checks its list items: the price on each buy button,
 * equip buttons only for owned skins, the equipped marker, background colours by rarity and the
 * metal count. It then checks buying, equipping and the lock when metal is short, changing the
 * static DBmanager lists and metal directly.
 */
using Xunit;

public class SkinShopTests
{
    Host host = new Host("Ann");

    [Fact]
    public void ShopListsTheSkins() {
        host.Command("shop");
        SkinShopItem comet = host.ShopItem("Comet");
        // The price is shown by the TMP_Text child of the buy button.
        Assert.Equal("40", comet.buyBtn.GetComponentInChildren<TMPro.TMP_Text>().text);
        Assert.False(comet.equipBtn.gameObject.activeSelf);
        Assert.True(host.ShopItem("Default").equippedIndicator.activeSelf);
        // Comet is a basic skin, Nebula rare and Supernova legendary, each matched by the shop's
        // colour for that rarity.
        Assert.Equal(host.shop.basicColor, comet.backgroundImg.color);
        Assert.Equal(host.shop.rareColor, host.ShopItem("Nebula").backgroundImg.color);
        Assert.Equal(host.shop.legendaryColor, host.ShopItem("Supernova").backgroundImg.color);
        Assert.Equal("0", host.shop.metalsTxt.text);
    }

    [Fact]
    public void BuyingTakesThePriceAndOwnsTheSkin() {
        // Sixty frames collect the 40 metal PickupTests shows, exactly Comet's price, so the
        // purchase leaves 0.
        host.Command("run 60");
        host.Command("shop");
        host.Command("buy Comet");
        Assert.Equal(0, DBmanager.Metal);
        // The list must still hold four items after the purchase.
        Assert.Equal(4, host.shop.listItemsParent.childCount);
        Assert.True(host.ShopItem("Comet").equipBtn.gameObject.activeSelf);
    }

    [Fact]
    public void EquippingMovesTheMark() {
        // Nebula is marked owned before the shop opens so its equip button is available.
        DBmanager.SkinsPurchased.Add("Nebula");
        host.Command("shop");
        host.Command("equip Nebula");
        Assert.Equal("Nebula", SkinShopManager.GetEquipedSkin());
        Assert.True(host.ShopItem("Nebula").equippedIndicator.activeSelf);
        Assert.False(host.ShopItem("Default").equippedIndicator.activeSelf);
    }

    [Fact]
    public void TooLittleMetalLocksBuyingAndOwnedSkinsShowEquip() {
        DBmanager.SkinsPurchased.Add("Supernova");
        host.Command("shop");
        // Metal starts at 0, below Comet's price of 40, so this purchase must add nothing.
        host.Command("buy Comet");
        Assert.DoesNotContain("Comet", DBmanager.SkinsPurchased);
        // An owned skin hides its buy button and shows equip instead.
        Assert.False(host.ShopItem("Supernova").buyBtn.gameObject.activeSelf);
        Assert.True(host.ShopItem("Supernova").equipBtn.gameObject.activeSelf);
    }
}
