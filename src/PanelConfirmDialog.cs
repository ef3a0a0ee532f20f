/*
 * Shows an upper-cased congratulation popup with either a plain second line or a prize line with a
 * coin or heart icon. While it is open it hides the current page. Confirming collects the prize
 * when one was shown, then closes the popup, and the close callback restores the page and the
 * saved scale.
 */
using UnityEngine;

public class PanelConfirmDialog : MonoBehaviour 
{


    public UILabel LabelTitle = null;
	public UILabel Label1 = null;
	public UILabel Label2 = null;
    public UILabel Label3 = null;

    public GameObject Coin = null;
    public GameObject Heart = null;

    private Vector3 CongratulationPanelScale;

    private bool forPrize = false;

    public void Congratulations(string title, string info1, string info2, bool showSprite, CurrencyType type)
    {
        title = title.ToUpper();
        info1 = info1.ToUpper();
        info2 = info2.ToUpper();

        LabelTitle.text = title;
        Label1.text = info1;

        // The prize layout uses Label3 and sets forPrize, so confirming collects the prize.
        if (showSprite)
        {
            forPrize = true;

            this.Label2.gameObject.SetActive(false);
            Label3.gameObject.SetActive(true);

            Label3.text = info2;

            // Currency types other than coins and hearts leave both icons as they were.
            switch (type)
            {
                case CurrencyType.coins:
                    Coin.SetActive(true);
                    Heart.SetActive(false);
                    break;

                case CurrencyType.hearts:
                    Coin.SetActive(false);
                    Heart.SetActive(true);
                    break;
            }
        }
        else
        {
            this.Label2.gameObject.SetActive(true);
            Label3.gameObject.SetActive(false);
            Coin.SetActive(false);
            Heart.SetActive(false);

            Label2.text = info2;
        }

        // Scale is saved before the popup animates it, so confirmCongratulations1 can put it back.
        CongratulationPanelScale = this.transform.localScale;
        UICommon.instance.g_oCurrent_page.SetActive(false);

        UIaPopupPanel.Pop(this.gameObject);
    }

    private void confirmCongratulations()
    {
        if (forPrize)
        {
            PrizeAward.instance.CollectPrize();
            forPrize = false; 
        }
        
        // Passes confirmCongratulations1 by name as the method to run once closing finishes.
        UIaPopupPanel.Close(this.gameObject, this.gameObject, "confirmCongratulations1");
    }

    private void confirmCongratulations1()
    {
        this.gameObject.SetActive(false);
        UICommon.instance.g_oCurrent_page.SetActive(true);
        this.transform.localScale = CongratulationPanelScale;
    }
}
