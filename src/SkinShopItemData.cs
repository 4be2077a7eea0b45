/*
 * Serializable description of one skin: name, sprite, price and rarity.
 */
using System;
using UnityEngine;

[Serializable]
public class SkinShopItemData
{
    public string name;
    public Sprite image;
    public int price;
    public SkinType skinType;
}
