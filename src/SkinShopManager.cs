/*
 * Builds the skin shop list from a SkinsData asset and shows the player's metal. It also stores
 * the equipped skin name in PlayerPrefs, falling back to "Default".
 */
using UnityEngine;
using TMPro;

public class SkinShopManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so the shop rows can call Populate after a buy or equip.
    /// </summary>
    public static SkinShopManager instance;

    public SkinsData skinsData;
    public TMP_Text metalsTxt;
    public GameObject listItemPrefab;
    public Transform listItemsParent;

    public Color basicColor = Color.grey;
    public Color rareColor = Color.blue;
    public Color legendaryColor = Color.red;

    private void Awake() {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        Populate();
    }

    // Update is called once per frame
    void Update()
    {  
    }

    public void Populate() {
        // Destroy is deferred to the end of the frame, so childCount stays fixed during this loop
        // and every old row is removed.
        for (int i=0; i<listItemsParent.childCount; i++) {
            Destroy(listItemsParent.GetChild(i).gameObject);
        }

        for (int i=0; i<skinsData.skins.Length; i++) {
            SkinShopItem shopItem = Instantiate(listItemPrefab, listItemsParent).GetComponent<SkinShopItem>();
            shopItem.Set(skinsData.skins[i]);

            // Base maps to basicColor, Rare to rareColor, and any other type falls to
            // legendaryColor.
            shopItem.backgroundImg.color = skinsData.skins[i].skinType == SkinType.Base ? basicColor : (skinsData.skins[i].skinType == SkinType.Rare ? rareColor: legendaryColor);
        }

        metalsTxt.text = DBmanager.Metal.ToString();
    }

    public static void EquipSkin(string skin) {
        // Save writes the choice to disk at once instead of waiting for the app to quit.
        PlayerPrefs.SetString("shipSkin", skin);
        PlayerPrefs.Save();
    } 

    public static string GetEquipedSkin() {
        if (PlayerPrefs.HasKey("shipSkin"))
            return PlayerPrefs.GetString("shipSkin");
        else 
            return "Default";
    }
}
