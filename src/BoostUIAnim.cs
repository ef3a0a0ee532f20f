/*
 * Plays the slide-in tweens that announce an active boost on the HUD, with one TweenPosition per
 * boost kind. Callers reach it through the static Instance set in Awake. They start a tween with
 * EnableAnim or one of the two instant methods, and clear every tween with HideTween.
 */
using UnityEngine;

public class BoostUIAnim : MonoBehaviour 
{
    public TweenPosition mArmor;
    public TweenPosition mDoubleScore;
    public TweenPosition mMagnet;
    public TweenPosition mDoubleCoins;
    public TweenPosition mDragon;
    public TweenPosition mInstantCoin;
    public TweenPosition mInstantScore;

    /// <summary>
    /// Points at the most recently awoken component, so with several in a scene the last Awake
    /// wins.
    /// </summary>
    public static BoostUIAnim Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Only five pickup kinds are mapped here, and any other PickUpType value leaves every tween
    /// untouched. Each case activates the object first, then Reset rewinds the tween so Play runs
    /// from its start even if it has played before.
    /// </summary>
    public void EnableAnim(PickUpType type)
    {
        switch(type)
        {
            case PickUpType.ARMOR:

                mArmor.gameObject.SetActive(true);
                mArmor.Reset();
                mArmor.Play(true);
                break;

            case PickUpType.COINSX2:

                mDoubleCoins.gameObject.SetActive(true);
                mDoubleCoins.Reset();
                mDoubleCoins.Play(true);
                break;

            case PickUpType.DRAGON:

                mDragon.gameObject.SetActive(true);
                mDragon.Reset();
                mDragon.Play(true);
                break;
            case PickUpType.MAGNET:

                mMagnet.gameObject.SetActive(true);
                mMagnet.Reset();
                mMagnet.Play(true);
                break;

            case PickUpType.SCOREX2:

                mDoubleScore.gameObject.SetActive(true);
                mDoubleScore.Reset();
                mDoubleScore.Play(true);
                break;
        }
    }

    public void EnableBoostUIInstantCoinAnim()
    {
        mInstantCoin.gameObject.SetActive(true);
        mInstantCoin.Reset();
        mInstantCoin.Play(true);
    }

    public void EnableBoostUIInstantScoreAnim()
    {
        mInstantScore.gameObject.SetActive(true);
        mInstantScore.Reset();
        mInstantScore.Play(true);
    }

    /// <summary>
    /// Deactivates all seven tween objects, the two instant ones included.
    /// </summary>
    public void HideTween()
    {
        mArmor.gameObject.SetActive(false);
        mDoubleCoins.gameObject.SetActive(false);
        mDragon.gameObject.SetActive(false);
        mMagnet.gameObject.SetActive(false);
        mDoubleScore.gameObject.SetActive(false);
        mInstantCoin.gameObject.SetActive(false);
        mInstantScore.gameObject.SetActive(false);
    }
}
