/*
 * Runs the shop screen. It makes sure billing is initialized, shows stored cash, and refreshes
 * when InAppHandler reports a cash purchase. Offer buttons map to the matching purchase calls.
 * Offer6 trades cash for coins locally and notifies UpdateCashAndCoins listeners, while the back
 * button just hides the screen.
 */
using UnityEngine;

public class InAppScreenHandler : MonoBehaviour {

    const int BUY_COINS_COST_IN_CASH = 100;
    const int COINS_FOR_CASH = 1000;
    public event System.Action UpdateCashAndCoins;

    public TextMesh currentCurrency;

    void Start()
    {
        InAppHandler.initialize();
        reloadCash();
    }

    void OnEnable() {
        // Paired with the removal in OnDisable so a hidden screen ignores purchase callbacks.
        InAppHandler.CashPurchased += updateCash;
    }
    void OnDisable() {
        InAppHandler.CashPurchased -= updateCash;
        // Drops every outside subscriber whenever the screen hides, so listeners must subscribe
        // again each time it is shown.
        UpdateCashAndCoins = null;
    }
    void updateCash(int c) {
        print("cash bought" + c);
        reloadCash();
    }

    void reloadCash() {
        currentCurrency.text = PreferenceManager.GetCash() + "";
    }

	void AdStatus(bool status) {
		print("Ad Status = "+ status);
	}
	
	void Offer1Selected(){
		InAppHandler.Purchase_Cash1();
	}

    void Offer2Selected()
    {
        InAppHandler.Purchase_Cash2();
    }
    void Offer3Selected()
    {
        InAppHandler.Purchase_Cash3();
    }
    void Offer4Selected()
    {
        InAppHandler.Purchase_Cash4();
    }
    void Offer5Selected()
    {
        InAppHandler.Purchase_Cash5();
    }
    void removeAdsSelected() {
		 InAppHandler.Purchase_AdRemoval();
	}

    void Offer6Selected()
    {
        // With 250 cash the exchange leaves 150 and adds 1000 coins; with 99 cash nothing changes.
        if (PreferenceManager.GetCash() >= BUY_COINS_COST_IN_CASH)
        {
            PreferenceManager.addCash(-100);
            PreferenceManager.addCoins(COINS_FOR_CASH);
            reloadCash();
            if (UpdateCashAndCoins != null)
            {
                UpdateCashAndCoins();
            }
        }
    }
    void resetAds(){
	}


    void BackButtonPressed() {
        gameObject.SetActive(false);
    }
}
