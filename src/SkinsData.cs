/*
 * Asset holding the list of skin entries the shop displays.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SkinsData", menuName = "dorvavio/SkinsData", order = 0)]
public class SkinsData : ScriptableObject
{
    [SerializeField]
    public SkinShopItemData[] skins;
}
