/*
 * One row of the skin shop, filled from a skin entry. It shows either a buy button, an equip
 * button or an equipped marker, and after a purchase or an equip it asks the shop to rebuild every
 * row.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Mirror;
using System;

public class SkinShopItem : MonoBehaviour
{
    public Image spaceshipImg;
    public Image backgroundImg;

    public Button buyBtn;
    public Button equipBtn;
    public GameObject equippedIndicator;
    public string name;

    public int price;
    public TMP_Text nameTxt;

    // Start is called before the first frame update
    void Start()
    {
        buyBtn.onClick.AddListener(onBuy);
        equipBtn.onClick.AddListener(onEquip);
    }

    public void Set(SkinShopItemData data) {
        name = data.name;
        nameTxt.text = data.name;
        price = data.price;
        spaceshipImg.sprite = data.image; 

        buyBtn.GetComponentInChildren<TMP_Text>().text = price.ToString();
        // The price stays visible but can't be clicked while the player's metal is below it.
        buyBtn.interactable = DBmanager.Metal >= price;
        // Buy shows only for unpurchased skins with a price above zero; a price of zero means the
        // skin is never bought, so equip shows instead.
        buyBtn.gameObject.SetActive(!DBmanager.SkinsPurchased.Contains(name) && price > 0);
        equipBtn.gameObject.SetActive(!buyBtn.gameObject.activeSelf);

        // The equipped skin replaces its equip button with the indicator.
        if (SkinShopManager.GetEquipedSkin() == name) {
            equipBtn.gameObject.SetActive(false);
            equippedIndicator.SetActive(true);
        } else {
            equippedIndicator.SetActive(false);
        }
    }

    void onEquip() {
        SkinShopManager.EquipSkin(name);
        SkinShopManager.instance.Populate();
    }

    void onBuy() {
        // Only the name and price are filled in for the purchase record.
        DBmanager.PurchaseSkin(new SkinShopItemData() {
            name = name,
            price = price
        });
        SkinShopManager.instance.Populate();
    }
}
