/*
 * Toggles one list row between a compact panel and a detailed panel, with a 0.2-second background
 * stretch. isExpand moves 0 → 1 → 2 on expand and 2 → 1 → 0 on fold. The static
 * UIaExpandList.b_lock is held during the animation, so no row starts another until the delayed
 * showDetail or showSimple releases it. The parent UIaExpandList shifts the rows below.
 */
using UnityEngine;

public class UIaExpandItem : MonoBehaviour {
    public GameObject tinyPanel;
    public GameObject bigPanel;
    public GameObject[] BackGround;
    public int index;
    /// <summary>
    /// 0 means folded, 1 animating, 2 expanded; Switch ignores state 1.
    /// </summary>
    private int isExpand;
    private float duration = 0.2f;
    	
    private void Switch()
    {
        if (UIaExpandList.b_lock) return;
        if (isExpand == 2)
        {
            fold();
        }
        else if (isExpand == 0)
        {
            expand();
        }
    }

    private void expand()
    {
        isExpand = 1;
        UIaExpandList.b_lock = true;
        transform.parent.GetComponent<UIaExpandList>().onExpand(index);
        tinyPanel.SetActive(false);

        foreach (GameObject g in BackGround)
        {
            // Backgrounds grow 80 units taller; fold subtracts the same 80, so the two stay
            // balanced.
            TweenScale.Begin(g, duration, new Vector3(g.transform.localScale.x, 
                g.transform.localScale.y + 80, 1));
        }
        Invoke("showDetail", duration);
    }

    private void fold()
    {
        isExpand = 1;
        UIaExpandList.b_lock = true;
        transform.parent.GetComponent<UIaExpandList>().onFold(index);
        bigPanel.SetActive(false);

        foreach (GameObject g in BackGround)
        {
            TweenScale.Begin(g, duration, new Vector3(g.transform.localScale.x,
                 g.transform.localScale.y - 80, 1));
        }
        Invoke("showSimple", duration);
    }

    void showDetail()
    {
        isExpand = 2;
        UIaExpandList.b_lock = false;
        bigPanel.SetActive(true);
    }

    void showSimple()
    {
        isExpand = 0;
        UIaExpandList.b_lock = false;
        tinyPanel.SetActive(true);
    }
}
