/*
 * Static helpers that scale UI panels in and out with TweenScale components. Pop grows a panel
 * from 40% of its scale, Close shrinks it to 30%, and Switch shrinks one panel before the Next
 * coroutine hides it and grows another. Pop and Next borrow the animation curve from page 9's
 * TweenScale, so that page must carry one.
 */
using UnityEngine;
using System.Collections;

public class UIaPopupPanel : MonoBehaviour
{
    private static float dur = 0.2f;

    public static void Pop(GameObject tar , GameObject EventReceiver , string callWhenFinished)
    {
        TweenScale tst = tar.GetComponent<TweenScale>();
        if (tst == null)
        {
            // Reuses an existing TweenScale if present, so repeated pops do not stack components.
            tst = tar.AddComponent<TweenScale>();
        }

        tst.animationCurve = UICommon.instance.g_arrayPages[9].GetComponent<TweenScale>().animationCurve;
        tst.from = tar.transform.localScale * 0.4f;
        tst.to = tar.transform.localScale;
        tst.duration = dur;
        tst.eventReceiver = EventReceiver;
        tst.callWhenFinished = callWhenFinished;

        tar.SetActive(true);
        tst.enabled = true;
        // Reset restarts the tween from its from value, so a pop can replay on an object that is
        // already active.
        tst.Reset();
    }

    public static void Pop(GameObject tar)
    {
        Pop(tar , null , null);
    }

    public static void Close(GameObject tar, GameObject EventReciever, string callWhenFinished)
    {
        // The old tween is removed and a new one added, so no curve or settings from Pop carry
        // over. The object stays active, and any hiding is left to callWhenFinished.
        Destroy(tar.GetComponent<TweenScale>());
        TweenScale tst = tar.AddComponent<TweenScale>();
        tst.method = UITweener.Method.Linear;
        tst.to = tar.transform.localScale * 0.3f;
        tst.from = tar.transform.localScale;
        tst.duration = dur;
        tst.eventReceiver = EventReciever;
        tst.callWhenFinished = callWhenFinished;
        tst.enabled = true;
        tst.Reset();
    }

    /// <summary>
    /// Stored statically for Next, so a second Switch before Next finishes replaces the pair.
    /// </summary>
    private static GameObject go_from, go_to;
    public static void Switch(GameObject from, GameObject to)
    {
        go_from = from;
        go_to = to;
        TweenScale tst = from.GetComponent<TweenScale>();
        if (tst == null)
        {
            tst = from.AddComponent<TweenScale>();
        }

        tst.method = UITweener.Method.Linear;
        tst.from = from.transform.localScale;
        tst.to = new Vector3(0.1f, 0.1f, 0.1f);
        tst.duration = dur;
        tst.callWhenFinished = "Next";
        tst.eventReceiver = UICommon.instance.gameObject;
        tst.enabled = true;
        tst.Reset();

        Next();
    }

    public static IEnumerator Next()
    {
        float mTime = 0;
        // Waits dur seconds by adding each frame's deltaTime, matching the length of the shrink
        // tween.
        while (mTime < dur)
        {
            yield return 1;
            mTime += Time.deltaTime;
        }
        go_from.SetActive(false);
        go_to.SetActive(true);
        float scaleX = go_to.transform.localScale.x;
        // Makes the target's scale uniform from its x value, which becomes the end point of the
        // grow tween.
        go_to.transform.localScale = new Vector3(scaleX, scaleX, scaleX);

        TweenScale tst = go_to.GetComponent<TweenScale>();
        if (tst == null)
        {
            tst = go_to.AddComponent<TweenScale>();
        }
        tst.animationCurve = UICommon.instance.g_arrayPages[9].GetComponent<TweenScale>().animationCurve;
        tst.to = go_to.transform.localScale;
        tst.from = new Vector3(0.1f, 0.1f, 0.1f);
        tst.duration = dur;

        tst.enabled = true;
        tst.Reset();

    }
}
