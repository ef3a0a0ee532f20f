/*
 * Switches between tabs: each public switchTabN calls show(N), which resets every tab to the off
 * look and hides every panel, then scales, colors and shows only the chosen tab and its panel.
 * tabCount is read from Tabs in Awake, so Panels needs at least as many entries as Tabs.
 */
using UnityEngine;

public class UIaToggleTab : MonoBehaviour
{
    public GameObject[] Tabs = new GameObject[3];
    public GameObject[] Panels = new GameObject[3];
    public float from;
    public float to;
    public Color OnColor;
    public Color OffColor;

    int tabCount;

    /// <summary>
    /// Fallback colors, used only when the inspector colors are left transparent.
    /// </summary>
    Color onColor = new Color(0.36f, 0.15f, 0.11f);
    Color offColor = new Color(0.4f, 0.26f, 0.18f);

    void Awake()
    {
        tabCount = Tabs.Length;
    }
    public void switchTab0()
    {
        show(0);
    }    
    public void switchTab1()
    {
        show(1);
    }    
    public void switchTab2()
    {
        show(2);
    }
    public void switchTab3()
    {
        show(3);
    }    
    void show(int index)
    {
        // A Color field left at its default has alpha 0, so in that case both inspector colors are
        // replaced by the built-in pair before any tab is drawn.
        if(OnColor.a <=0)
        {
            OnColor = onColor;
            OffColor = offColor;
        }

        Transform tBack;
        for (int i = 0; i < tabCount; i++)
        {

            tBack = Tabs[i].transform.FindChild("SpriteTab_OFF/SpriteBack").transform;
            // from sets the y scale of every off tab's background; to, set below, sets the chosen
            // tab's.
            tBack.localScale = new Vector3(tBack.localScale.x, from, 1);
            tBack.GetComponent<UISprite>().color = OffColor;
            Tabs[i].transform.FindChild("Label").GetComponent<UILabel>().color = new Color(0.73f, 0.41f, 0.06f);
            Panels[i].SetActive(false);
        }
        // index must be below tabCount or this throws.
        tBack = Tabs[index].transform.FindChild("SpriteTab_OFF/SpriteBack").transform;
        tBack.localScale = new Vector3(tBack.localScale.x, to, 1);
        tBack.GetComponent<UISprite>().color = OnColor;
        Tabs[index].transform.FindChild("Label").GetComponent<UILabel>().color = new Color(1, 1, 0.7f);
        Panels[index].SetActive(true);

    }
           
}
