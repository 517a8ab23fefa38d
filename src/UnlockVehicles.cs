/*
 * Handles buying cars on the selection screen. On the first run it seeds "LockedCar" + i flags
 * with only car 0 owned, and every Start hides the lock icons of owned cars and shows the cash.
 * OnBuyClick reads the selected car from the scroll bar, freezes navigation and touch, and opens
 * either the confirm dialog or the insufficient-cash dialog. OnConfirmClick pays and unlocks,
 * while OnCancelClick and OnOkClick restore the lock and navigation. OnBuyClick must run first,
 * because it sets lockSystem for the others.
 */
using UnityEngine;

public class UnlockVehicles : MonoBehaviour
{
    /// <summary>
    /// Prices are indexed by car, in the same order as the scroll view's children.
    /// </summary>
    public float[] vehicle_costs;
    public int totalCars;
    public GameObject carSelectionScrollBar;
    public GameObject scrollView;
    private UIScrollBar uiScrollBarScript;
    public UILabel availableCash;
    private GameObject lockSystem;
    public GameObject buyNavigation;
    public GameObject next, back;
    public GameObject inSufficientCashNavigation;

    // Use this for initialization
    void Start()
    {
        uiScrollBarScript = carSelectionScrollBar.GetComponent<UIScrollBar>();

        // The "OneTime" flag makes this seeding run only once per install; later launches keep
        // whatever was bought.
        if (PlayerPrefs.GetInt("OneTime") != 1)
        {
            PlayerPrefs.SetInt("TotalUnlockedVehicles", 0);
            for (int i = 0; i < totalCars; i++)
            {
                if (i == 0)
                    PlayerPrefs.SetInt("LockedCar" + i, 1);
                else
                    PlayerPrefs.SetInt("LockedCar" + i, 0);
            }
            PlayerPrefs.SetInt("currentCar", 0);

            PlayerPrefs.SetInt("OneTime", 1);
        }

        // Cash is stored as a float and shown truncated to a whole number.
        availableCash.text = "" + ((int)PlayerPrefs.GetFloat("cash"));

        // Car 0 is skipped, so its lock icon stays as the scene sets it; each child needs a child
        // object named "lock".
        for (int i = 1; i < totalCars; i++)
        {
            if (PlayerPrefs.GetInt("LockedCar" + i) == 1)
            {
                scrollView.transform.GetChild(i).transform.FindChild("lock").gameObject.SetActive(false);
            }
        }
        buyNavigation.SetActive(false);
        inSufficientCashNavigation.SetActive(false);
    }

    public void OnConfirmClick()
    {
        // Uses the same rule as UIManager.ModeTap: value * steps truncated, with steps - 1 at
        // exactly 1. With 4 steps, a value of 0.667 selects car 2.
        float index = uiScrollBarScript.value * uiScrollBarScript.numberOfSteps;
        if (uiScrollBarScript.value == 1)
        {
            index = uiScrollBarScript.value * (uiScrollBarScript.numberOfSteps - 1);
        }
        lockSystem = scrollView.transform.GetChild((int)index).transform.FindChild("lock").gameObject;
        // Cash is checked again here; if it no longer covers the price, nothing happens and the
        // confirm dialog stays open.
        if (PlayerPrefs.GetFloat("cash") >= vehicle_costs[(int)index])
        {
            lockSystem.SetActive(false);
            PlayerPrefs.SetInt("LockedCar" + (int)index, 1);
            PlayerPrefs.SetFloat("cash", PlayerPrefs.GetFloat("cash") - vehicle_costs[(int)index]);
            // Saving right after the deduction writes both the unlock and the new balance to disk
            // together.
            PlayerPrefs.Save();
            availableCash.text = "" + ((int)PlayerPrefs.GetFloat("cash"));
            buyNavigation.SetActive(false);
            // Re-enables the touch, arrows, scrolling and scroll-bar collider that OnBuyClick
            // turned off.
            DontDestroy.canTouch = true;
            next.GetComponent<UISprite>().enabled = true;
            back.GetComponent<UISprite>().enabled = true;
            scrollView.GetComponent<UIScrollView>().enabled = true;
            carSelectionScrollBar.GetComponent<BoxCollider>().enabled = true;
        }
    }

    public void OnBuyClick()
    {
        float index = uiScrollBarScript.value * uiScrollBarScript.numberOfSteps;
        if (uiScrollBarScript.value == 1)
        {
            index = uiScrollBarScript.value * (uiScrollBarScript.numberOfSteps - 1);
        }
        // The scroll-bar collider is disabled first, so the selected car cannot change while a
        // dialog is open.
        carSelectionScrollBar.GetComponent<BoxCollider>().enabled = false;
        lockSystem = scrollView.transform.GetChild((int)index).transform.gameObject;
        print("index=" + (int)index);
        print("wewe=" + (lockSystem.transform.name));
        lockSystem = scrollView.transform.GetChild((int)index).transform.FindChild("lock").gameObject;
        if (PlayerPrefs.GetFloat("cash") >= vehicle_costs[(int)index])
        {
            buyNavigation.SetActive(true);
            // The lock icon is hidden while either dialog is up; Cancel and Ok put it back.
            lockSystem.SetActive(false);
            DontDestroy.canTouch = false;
            next.GetComponent<UISprite>().enabled = false;
            back.GetComponent<UISprite>().enabled = false;
            scrollView.GetComponent<UIScrollView>().enabled = false;
        }
        else
        {
            inSufficientCashNavigation.SetActive(true);
            lockSystem.SetActive(false);
            DontDestroy.canTouch = false;
            next.GetComponent<UISprite>().enabled = false;
            back.GetComponent<UISprite>().enabled = false;
            scrollView.GetComponent<UIScrollView>().enabled = false;
        }
    }

    public void OnCancelClick()
    {
        buyNavigation.SetActive(false);
        // Cancelling writes nothing to PlayerPrefs, so the car stays locked and the cash is
        // unchanged.
        lockSystem.SetActive(true);
        DontDestroy.canTouch = true;
        next.GetComponent<UISprite>().enabled = true;
        back.GetComponent<UISprite>().enabled = true;
        scrollView.GetComponent<UIScrollView>().enabled = true;
        carSelectionScrollBar.GetComponent<BoxCollider>().enabled = true;
    }

    public void OnOkClick()
    {
        inSufficientCashNavigation.SetActive(false);
        // Dismissing the insufficient-cash dialog restores the same state as cancelling a
        // purchase.
        lockSystem.SetActive(true);
        DontDestroy.canTouch = true;
        next.GetComponent<UISprite>().enabled = true;
        back.GetComponent<UISprite>().enabled = true;
        scrollView.GetComponent<UIScrollView>().enabled = true;
        carSelectionScrollBar.GetComponent<BoxCollider>().enabled = true;
    }
}
