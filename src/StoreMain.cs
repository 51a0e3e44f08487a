/*
 * Runs the store screen: it switches between a main panel, a weapons panel and an upgrades panel,
 * and pages through secondary weapons one at a time. A 1-based weaponIndex picks row weaponIndex-1
 * of WeaponsDetail and is also cast to Constant.SecondaryWeapon to get the name used for the
 * sprite, the title and the saved purchase count. Every index change is followed by
 * loadWeaponDetails so the view matches the index. buyWeaponPressed selects an owned weapon, buys
 * one when the displayed cash covers the price, or opens the in-app screen on the parent
 * UIMainMenu. Constant.selectedView records the open panel, and UIMainMenu reads it to route the
 * back key.
 */
using UnityEngine;


public class StoreMain : MonoBehaviour {

    public GameObject StoreMainView;
    public GameObject StoreWeapon;
    public GameObject StoreUpgrades;
    /// <summary>
    /// Kept between 1 and 9 by weaponNextPressed and weaponPreviousPressed, matching the nine rows
    /// of WeaponsDetail.
    /// </summary>
    private int weaponIndex = 1;
    public GameObject WeaponView;
    public TextMesh coinsText;
    /// <summary>
    /// buyWeaponPressed parses this text back into an integer, so it must hold the plain number
    /// written by updateCash.
    /// </summary>
    public TextMesh cashText;
    //Description as 0 Cost as 1
    private string[,] WeaponsDetail = { { "An ideal sidekick for battling enemies","650" }, { "Track and shoot enemies not in line" + System.Environment.NewLine + "of sight", "1600"}, { "Reinforced set of rockets to give" + System.Environment.NewLine + "enemies a tough battle","4000"},{"A laser beam tracking enemies all " + System.Environment.NewLine + "around", "10000"},{"High power focused laser beam to" + System.Environment.NewLine + "pierce through enemy armours","25000"},{"Blow away all enemies visible. Damages"+System.Environment.NewLine + "boss slighty","75"},{"Protect yourself with some extra life","50"},{"Couple of Sidekicks to boost your" + System.Environment.NewLine +" firepower","40000"},{"Ultimate solution to fire power." + System.Environment.NewLine + "One hit and your enemy is wiped away!","50000"}};
	// Use this for initialization
	void Start () {
        // Loaded before loadWeaponDetails so the Selected badge matches the saved choice on the
        // first weapon shown.
        Constant.SELECTED_SECONDARY_WEAPON = PreferenceManager.GetSelectedWeapon();
        loadWeaponDetails();
        updateCash();
        updateCoins();
        // Reopens whichever sub-panel Constant.selectedView names, so coming back to the store
        // keeps the last panel; MAIN leaves the layout as it is.
        if(Constant.selectedView == Constant.CurrentView.UPGRADES)
            showUpgradeView();
        if (Constant.selectedView == Constant.CurrentView.WEAPON)
            showWeaponsView();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void showWeaponsView()
    {
        Constant.selectedView = Constant.CurrentView.WEAPON;
        StoreWeapon.SetActive(true);
        StoreMainView.SetActive(false);
    }

    public void showUpgradeView()
    {
        Constant.selectedView = Constant.CurrentView.UPGRADES;
        StoreMainView.SetActive(false);
        StoreUpgrades.SetActive(true);
    }

    public void backFromUpgradeView()
    {
        Constant.selectedView = Constant.CurrentView.MAIN;
        StoreMainView.SetActive(true);
        StoreUpgrades.SetActive(false);
    }

    public void backFromWeaponsView()
    {
        Constant.selectedView = Constant.CurrentView.MAIN;
        StoreMainView.SetActive(true);
        StoreWeapon.SetActive(false);
    }

    /// <summary>
    /// Closes both sub-panels whichever one is open, so the back key needs no knowledge of the
    /// current panel.
    /// </summary>
    public void backKeyPressed()
    {
        Constant.selectedView = Constant.CurrentView.MAIN;
        StoreMainView.SetActive(true);
        StoreUpgrades.SetActive(false);
        StoreWeapon.SetActive(false);
    }

    public void weaponNextPressed()
    {
        // 9 is the last weapon; it maps to row 8 of WeaponsDetail.
        if (weaponIndex < 9)
        {
            weaponIndex++;
            loadWeaponDetails();
        }
    }

    void loadWeaponDetails()
    {
        
        WeaponView.transform.FindChild("CashText").gameObject.SetActive(true);
        WeaponView.transform.FindChild("CashIcon").gameObject.SetActive(true);
        WeaponView.transform.FindChild("WeaponImg").GetComponent<tk2dSprite>().spriteId = WeaponView.transform.FindChild("WeaponImg").GetComponent<tk2dSprite>().GetSpriteIdByName(((Constant.SecondaryWeapon)weaponIndex).ToString());
        WeaponView.transform.FindChild("WeaponText").GetComponent<TextMesh>().text = ((Constant.SecondaryWeapon)weaponIndex).ToString();
        // The table is 0-based while weaponIndex is 1-based; for example index 2 reads row 1,
        // whose cost text is "1600".
        WeaponView.transform.FindChild("WeaponDetails").GetComponent<TextMesh>().text = WeaponsDetail[weaponIndex-1,0];
        WeaponView.transform.FindChild("CashText").GetComponent<TextMesh>().text = WeaponsDetail[weaponIndex - 1, 1];
        // Cleared on every refresh; only the count-based weapons fill it in below.
        WeaponView.transform.FindChild("WeaponCountText").GetComponent<TextMesh>().text = string.Empty;
        int weaponCount = PreferenceManager.GetWeaponBought(((Constant.SecondaryWeapon)weaponIndex).ToString());
        Debug.Log(PreferenceManager.GetWeaponBought(((Constant.SecondaryWeapon)weaponIndex).ToString()));
        if (Constant.SELECTED_SECONDARY_WEAPON == weaponIndex)
        {
            WeaponView.transform.FindChild("BtnSelected").gameObject.SetActive(true);
        }
        else
        {
            WeaponView.transform.FindChild("BtnSelected").gameObject.SetActive(false);
        }
        // Indexes 6 and 7 are bought by count: they show how many are owned and always offer Buy.
        // The others switch the button to Select once their count is above zero.
        if (weaponIndex >= 6 && weaponIndex < 8)
        {
            WeaponView.transform.FindChild("WeaponCountText").GetComponent<TextMesh>().text = "You Have "+weaponCount+" "+((Constant.SecondaryWeapon)weaponIndex).ToString();
            WeaponView.transform.FindChild("BuyButton").FindChild("BuyText").GetComponent<TextMesh>().text = "Buy";
        }
        else if (PreferenceManager.GetWeaponBought(((Constant.SecondaryWeapon)weaponIndex).ToString()) > 0)
        {
            WeaponView.transform.FindChild("BuyButton").FindChild("BuyText").GetComponent<TextMesh>().text = "Select";
        }
        else
        {
            WeaponView.transform.FindChild("BuyButton").FindChild("BuyText").GetComponent<TextMesh>().text = "Buy";
        }
    }

    public void weaponPreviousPressed()
    {
        if (weaponIndex > 1)
        {
            weaponIndex--;
            loadWeaponDetails();
        }
    }

    public void resetState()
    {
        StoreMainView.SetActive(true);
        StoreWeapon.SetActive(false);
        StoreUpgrades.SetActive(false);
        weaponIndex = 1;
        loadWeaponDetails();
        updateCash();
        updateCoins();
    }

    public void buyWeaponPressed()
    {
        int weaponCount = PreferenceManager.GetWeaponBought(((Constant.SecondaryWeapon)weaponIndex).ToString());
        if (weaponCount > 0)
        {
            // An owned weapon other than 6 or 7 is selected rather than bought again. Its type
            // enum is offset by one, so index 3 becomes type value 2, and the choice is saved.
            if (weaponIndex < 6 || weaponIndex > 7)
            {
                Constant.SELECTED_SECONDARY_WEAPON = weaponIndex;
                Constant.secondaryWeaponType = (Constant.Player_Secondary_Weapon_Type)(weaponIndex - 1);
                WeaponView.transform.FindChild("BtnSelected").gameObject.SetActive(true);
                PreferenceManager.SetSelectedWeapon(weaponIndex);
            }
            else if (System.Convert.ToInt32(cashText.text.ToString()) - System.Convert.ToInt32(WeaponsDetail[weaponIndex - 1, 1])>=0 && weaponIndex < 8)
            {
                // Buying another of weapon 6 or 7 needs the displayed cash to cover the price; for
                // example cash 100 and price 75 leaves 25, which is not below zero, so the
                // purchase goes through.
                BuyWeapon(weaponIndex);
                WeaponView.transform.FindChild("WeaponCountText").GetComponent<TextMesh>().text = "You Have " + (weaponCount+1) + " " + ((Constant.SecondaryWeapon)weaponIndex).ToString();
            }
            else
            {
                // Without enough cash, the in-app purchase screen is opened on the parent
                // UIMainMenu.
                transform.parent.GetComponent<UIMainMenu>().showInAppScreen();
            }
        }
        else if (System.Convert.ToInt32(cashText.text.ToString()) - System.Convert.ToInt32(WeaponsDetail[weaponIndex - 1, 1]) >= 0)
        {
            // A first purchase turns the button into Select for ordinary weapons. For weapons 6
            // and 7 it updates the owned count instead; the Selected badge waits until Select is
            // pressed.
            BuyWeapon(weaponIndex);
            if (weaponIndex < 6 || weaponIndex > 7)
            {
                WeaponView.transform.FindChild("BuyButton").FindChild("BuyText").GetComponent<TextMesh>().text = "Select";
            }else{
                WeaponView.transform.FindChild("WeaponCountText").GetComponent<TextMesh>().text = "You Have " + (weaponCount+1) + " " + ((Constant.SecondaryWeapon)weaponIndex).ToString();
            }
        }
        else {
            transform.parent.GetComponent<UIMainMenu>().showInAppScreen();
        }
    }

    /// <summary>
    /// Logs a bought event with the weapon name, subtracts the price from saved cash, records the
    /// purchase and refreshes the cash label.
    /// </summary>
    private void BuyWeapon(int weaponId)
    {
        System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
        dictionary.Add(FlurryManager.Weapon, ((Constant.SecondaryWeapon)weaponId).ToString());
        Constant.getFlurryManager().logEvent(FlurryManager.WeaponBought, dictionary);
        // The price is passed as a negative amount, so addCash lowers the balance.
        PreferenceManager.addCash(-System.Convert.ToInt32(WeaponsDetail[weaponId - 1, 1]));
        PreferenceManager.SetWeaponBought(((Constant.SecondaryWeapon)weaponIndex).ToString(), 1);
        updateCash();
    }

    public void updateCash()
    {
        // Refreshed from saved preferences, not computed locally, so the label always shows the
        // stored balance.
        cashText.text = PreferenceManager.GetCash().ToString();
    }

    public void updateCoins()
    {
        coinsText.text = PreferenceManager.GetCoins().ToString();
    }
}
