/*
 * Runs the name-entry popup. The typed name is checked locally for length and characters, and a
 * valid name is stored in _Data.AndroidUserName and sent through NetworkManager while a spinner
 * replaces the buttons. NotifyText shows hint or error text; every error clears the input and
 * brings the buttons back. Cancelling closes the popup back to the TOP page and raises a saved
 * counter, and ShouldOpenNameRegister stops allowing the popup once that counter reaches 3.
 */
using UnityEngine;

public class PanelSubmitName : MonoBehaviour {

    static PanelSubmitName _instance = null;

    public static PanelSubmitName instance
    {
        get
        {
            if (_instance == null)
            {
				 // The popup is found as the PanelLogin child of UICommon's object.
				 _instance = UICommon.instance.transform.FindChild("PanelLogin").GetComponent<PanelSubmitName>();
            }
            return _instance;
        }
    }
    public UILabel Label;

    public GameObject Invalid;
    public GameObject BtnOK;
    public GameObject BtnCancel;

    public GameObject Spinner;

    public Vector3 LocalScale;
    private const string RegisterNameTime ="RegisterNameTime";
    void Awake()
    {
        // Keeps the scale from wake-up so SubmitNameCancel1 can put it back after the popup
        // closes.
        LocalScale = transform.localScale;
    }

	// Use this for initialization
	void OnEnable () 
    {
        NotifyText(ErrorTextType.DEFAULT);
        SetButtonsActive(true);
	}

    void SubmitName() 
    {
        string newName = Label.text;
        if (!NamehVerify(newName))
        {
            return;
        }

        // Shows the spinner and takes OK and Cancel away until the reply. They come back only
        // through NotifyText with an error or on reopening.
        SetButtonsActive(false);

        // The name is stored locally before the network request is sent.
        _Data.AndroidUserName = newName;
        NetworkManager.instance.SubmitName(newName);
    }

    public void SubmitNameCancel()
    {
        UIaPopupPanel.Close(gameObject, gameObject, "SubmitNameCancel1");
        //记录弹出框弹出次数
        NameRegisterTimeIncrease();
    }

    /// <summary>
    /// Closes the popup like SubmitNameCancel but does not raise the saved counter, so a timeout
    /// does not use up one of the 3 allowed openings.
    /// </summary>
    public void SubmitNameTimeout()
    {
        UIaPopupPanel.Close(gameObject, gameObject, "SubmitNameCancel1");
    }
   
    void SubmitNameCancel1()
    {
        gameObject.SetActive(false);
        UICommon.instance.g_oCurrent_page = UICommon.instance.g_arrayPages[(int)pices.TOP];
        UICommon.instance.g_oCurrent_page.SetActive(true);
        transform.localScale = LocalScale;
    }
    
    private bool NamehVerify(string text)
    {
        Logger.logError(text);
        //长度限制
        if (text.Length < 5 || text.Length > 15)
        {
            NotifyText(ErrorTextType.INVALID_LENGTH);
            return false;
        }

        char[] values = text.ToCharArray();
        foreach (char letter in values)
        {
            int charCode = letter;
            //是否是数字和字母
            if (!IsNumOrLetter(charCode))
            {
                NotifyText(ErrorTextType.INVALID_CHARACTER);
                return false;
            }
            // Lower-case letters get past IsNumOrLetter and are rejected here, so only digits and
            // A-Z remain. The first bad character sets the message: "ABC12" passes, "abC12" gives
            // LOW_CASE and "AB-12" gives INVALID_CHARACTER.
            if (!IsUpperCase(charCode))
            {
                NotifyText(ErrorTextType.LOW_CASE);
                return false;
            }
        }
        return true;
    }
    private bool IsNumOrLetter(int i)
    {
        bool matches = false;

        // Character codes 48-57, 97-122 and 65-90 are the ASCII digits, lower-case letters and
        // upper-case letters.
        if ((i > 47 && i < 58) ||
            (i > 96 && i < 123) ||
            (i > 64 && i < 91))
        {
            matches = true;
        }
        return matches;
    }
    private bool IsUpperCase(int i)
    {
        // Returns true for every code except a-z, so digits also count as upper case.
        if (i > 96 && i < 123)
            return false;
        return true;
    }

    private void SetButtonsActive(bool active)
    {
        Spinner.SetActive(!active);
        BtnOK.SetActive(active);
        BtnCancel.SetActive(active);
    }
    //每次打開都判斷次數是否小於3次
    public bool ShouldOpenNameRegister()
    {
        // Returns true while the saved cancel count is 0, 1 or 2. The count is raised only by
        // SubmitNameCancel.
        int tiems = SPPrefs.GetInt(RegisterNameTime, 0);
        if (tiems < 3)
        {
            return true;
        }
        return false;
    }

    //記錄打開次數
    private void NameRegisterTimeIncrease()
    {
        int tiems = SPPrefs.GetInt(RegisterNameTime, 0);
        SPPrefs.SetInt(RegisterNameTime, ++tiems);
        SPPrefs.Save();
    }

    public enum ErrorTextType
    {
        INVALID_CHARACTER,
        LOW_CASE,
        INVALID_LENGTH,
        ALREADY_USED,
        DEFAULT
    }

    public void NotifyText(ErrorTextType type = ErrorTextType.DEFAULT)
    {
        Invalid.GetComponent<UILabel>().color = Color.red;
        switch (type)
        {
            case ErrorTextType.INVALID_LENGTH:
                Invalid.GetComponent<UILabel>().text = "5 - 15 CHARACTERS ONLY.";
                break;
            case ErrorTextType.INVALID_CHARACTER:
                Invalid.GetComponent<UILabel>().text = "ALPHANUMERIC ONLY. PLEASE TRY AGAIN.";
                break;
            case ErrorTextType.ALREADY_USED:
                Invalid.GetComponent<UILabel>().text = "USERNAME IS NOT AVAILABLE";
                break;
            case ErrorTextType.LOW_CASE:
                Invalid.GetComponent<UILabel>().text = "NAME SHOULD BE UPPER CASE";
                  break;
            default:
                Invalid.GetComponent<UILabel>().text = "LETTERS AND NUMBERS ONLY";
                Invalid.GetComponent<UILabel>().color= Color.white;
                break;
        }

        // Errors empty the input and restore OK and Cancel after a submit. DEFAULT only resets the
        // white hint text.
        if (type != ErrorTextType.DEFAULT)
        {
            Label.text = string.Empty;
            SetButtonsActive(true);
        }
    }
}
