/*
 * Shows an upgrade level from 0 to 6 as six segment objects, turning on the first val of them.
 * Below the top level it prints the armor upgrade price for that level; at level 6 it hides the
 * price label and the buy label and button found under the parent.
 */
using UnityEngine;

public class UIaStageProcessBar : MonoBehaviour
{
    public GameObject priceLabel;
    public GameObject[] otheritemstodisappaer;
    private int level = 0;
    public GameObject[] processBar = new GameObject[6];

	public void setValue( int val)
    {
        // Values outside 0 to 6 are ignored, and the bar keeps its last state.
        if (val > 6 || val < 0)
            return;
        level = val;     
        for (int i = 0; i < val; i++)
            processBar[i].SetActive(true);
        for (int i = val; i < 6; i++)
            processBar[i].SetActive(false);
        if (val < 6)
            priceLabel.transform.GetComponent<UILabel>().text = _Data.instance.GetUtilityLevelPrice(ability.ARMOR, level).ToString();
        else if(val ==6){
            priceLabel.SetActive(false);
            base.transform.parent.FindChild("S_Detail/LabelBuy").gameObject.SetActive(false);
            base.transform.parent.FindChild("S_Detail/Button").gameObject.SetActive(false);   
        }
    }

}
