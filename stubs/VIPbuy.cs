// Stand-in for the purchase service (VIPbuy): nothing can be bought here, so every purchase goes
// unpaid and PlayerPrefs "Fanbei" stays as it was.
using UnityEngine;

public class VIPbuy
{
    public static VIPbuy Instance = new VIPbuy();

    public void Fanbei()
    {
        Debug.Log("VIPbuy: Fanbei not paid");
    }
}
