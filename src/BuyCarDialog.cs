/*
 * Panel that shows a purchase message set by InitBuyCarDialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCarDialog : BasePanel {

	public Text info;

    public void InitBuyCarDialog(string message)
    {
        info.text = message;
    }
}
