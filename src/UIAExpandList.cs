/*
 * Moves the rows after a toggled row down or back up by distance and resizes that row's collider,
 * so the taller detail area of an expanded row stays clickable.
 */
using UnityEngine;

public class UIaExpandList : MonoBehaviour {
    public GameObject[] Itemlist = new GameObject[8];
    public int distance = 1;
    public static bool b_lock = false;

    public void onExpand(int index)
    {
        // Rows before index stay put; only later rows shift, here down by distance.
        for (int i = index+1; i < Itemlist.Length; i++)
        {
            TweenPosition.Begin(Itemlist[i], 0.2f, Itemlist[i].transform.localPosition + new Vector3(0, -distance, 0));
        }

        Itemlist[index].GetComponent<BoxCollider>().center = new Vector3(0, -45, 0);
        Itemlist[index].GetComponent<BoxCollider>().size = new Vector3(650, 240, 0);
    }

    public void onFold(int index)
    {
        for (int i = index + 1; i < Itemlist.Length; i++)
        {
            // Subtracting a negative offset moves the rows back up by distance, undoing onExpand.
            TweenPosition.Begin(Itemlist[i], 0.2f, Itemlist[i].transform.localPosition - new Vector3(0, -distance, 0));
        }

        Itemlist[index].GetComponent<BoxCollider>().center = new Vector3(0, 0, 0);
        Itemlist[index].GetComponent<BoxCollider>().size = new Vector3(650, 150, 0);
    }
}
