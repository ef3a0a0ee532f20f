/*
 * Drives the looping character preview on the profile screen. ShowPlayerAnimation restarts a
 * coroutine chain that plays a clip sequence chosen by ability, toggling the crown, coin and armor
 * props in step with each clip. ShowShortManAnim plays a single clip on a second model instead.
 * Both Show methods set the preview material to full alpha and a cutout shader. HideAnim stops the
 * chain, restores the diffuse shader and the selected character's texture, and picks the in-game
 * player model.
 */
using UnityEngine;
using System.Collections;

public class ProfileSelectCharacterAnim : MonoBehaviour {

	public Animation anim;
	public string Animclip1;
	public string Animclip2;
	public string Animclip3;
	public string Animclip4;
	public string Animclip5;
	public string Animclip6;
	public string Animclip7;
	public string Animclip8;
	public string Animclip9;
	public string Animclip10;
	public string Animclip11;	
    public string Animclip12;	
    public string Animclip13;	
    public string Animclip14;	
    public string Animclip15;	
	

	public Animation ShortManAnim;
	public string AnimclipShortman1;
	public Material ShortManMaterial;

	public Transform crown1;
	public Transform crown2;
	public Transform crown3;

	public Material Playermaterial;
	public Transform CoinsInHand;
	public Transform CoinsThrow;
	public Transform Amor;


	/// <summary>
	/// Set by each Show call to record which model is on display.
	/// </summary>
	bool IsshortMan=false;
	bool mlocked=false;
	Texture2D Playertextture;

	/// <summary>
	/// Found through the GameMgr tag in Start; HideAnim uses it, so Start must have run first.
	/// </summary>
	PlayerManager PlayerMgr;
	// Use this for initialization
	void Start () {
		IsshortMan=false;
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
	}
	
	void OnEnable(){
	}

	/// <summary>
	/// StopAllCoroutines ends any previous AnimLoop before a new one starts, so only one sequence
	/// drives the props at a time. The ability is passed through to the coroutine as its argument.
	/// </summary>
	public void ShowPlayerAnimation(bool Locked=false,Texture2D mtexture=null,ability ab=ability.DEFAULT){
		IsshortMan = false;	
		mlocked = !Locked;
		StopAllCoroutines();
    	StartCoroutine("AnimLoop",ab);
		Playertextture = mtexture;
		// Color is a struct, so the copy has its alpha forced to 1 and must be assigned back for
		// the change to reach the material.
		Color tempA = Playermaterial.color;
		tempA.a=1f;
		Playermaterial.color=tempA;
		Playermaterial.shader = Shader.Find("Transparent/Cutout/Soft Edge Unlit");
	}
	
	/// <summary>
	/// Stops the main sequence and activates the short model to play its one clip.
	/// </summary>
	public void ShowShortManAnim(bool Locked=false,Texture2D mtexture=null){
		IsshortMan = true;
		mlocked = !Locked;
		StopAllCoroutines();
		Playertextture = mtexture;	
		ShortManAnim.gameObject.SetActive(true);
		ShortManAnim.Play(AnimclipShortman1);
		Color tempA = ShortManMaterial.color;
		tempA.a=1f;
		ShortManMaterial.color=tempA;
		ShortManMaterial.shader = Shader.Find("Transparent/Cutout/Soft Edge Unlit");

	}

	/// <summary>
	/// Repeats PlayANim forever. Yielding the nested coroutine waits for its whole sequence to
	/// finish before the next pass starts.
	/// </summary>
	IEnumerator AnimLoop(ability ab){
		while(true)
		yield return StartCoroutine("PlayANim",ab);
	}

	/// <summary>
	/// Every pass first hides all props and crowns, then picks one of three clip sequences by
	/// ability. Each step waits for the clip's own length, so the prop toggles line up with the
	/// clip boundaries.
	/// </summary>
	IEnumerator PlayANim(ability ab)
	{
        CoinsInHand.gameObject.SetActive(false);
        CoinsThrow.gameObject.SetActive(false);
        Amor.gameObject.SetActive(false);
        anim.gameObject.SetActive(true);
        crown1.gameObject.SetActive(false);
        crown2.gameObject.SetActive(false);
        crown3.gameObject.SetActive(false);
        // Score abilities show no crown during clip 1, then crown 1 in clip 2, crown 2 in clips 3
        // and 4, crown 3 in clip 5, and none in clips 6 and 7.
        if(ab==ability.INSTANTSCORE||ab==ability.SCOREX2)
        {
            anim.Play(Animclip1);
            yield return new WaitForSeconds(anim.GetClip(Animclip1).length);

            crown1.gameObject.SetActive(true);

            crown3.gameObject.SetActive(false);
            anim.Play(Animclip2);
            yield return new WaitForSeconds(anim.GetClip(Animclip2).length);

            crown1.gameObject.SetActive(false);

            crown2.gameObject.SetActive(true);

            crown3.gameObject.SetActive(false);
            anim.Play(Animclip3);
            yield return new WaitForSeconds(anim.GetClip(Animclip3).length);

            anim.Play(Animclip4);

            crown1.gameObject.SetActive(false);

            crown2.gameObject.SetActive(true);

            crown3.gameObject.SetActive(false);
            yield return new WaitForSeconds(anim.GetClip(Animclip4).length);


            anim.Play(Animclip5);

            crown1.gameObject.SetActive(false);

            crown2.gameObject.SetActive(false);

            crown3.gameObject.SetActive(true);
            yield return new WaitForSeconds(anim.GetClip(Animclip5).length);


            anim.Play(Animclip6);

            crown1.gameObject.SetActive(false);

            crown2.gameObject.SetActive(false);

            crown3.gameObject.SetActive(false);
            yield return new WaitForSeconds(anim.GetClip(Animclip6).length);

            anim.Play(Animclip7);

            crown1.gameObject.SetActive(false);

            crown2.gameObject.SetActive(false);

            crown3.gameObject.SetActive(false);
            yield return new WaitForSeconds(anim.GetClip(Animclip7).length);
        }
        else if(ab == ability.DEFAULT || ab == ability.DRAGON)
        {

            anim.Play(Animclip8);
            yield return new WaitForSeconds(anim.GetClip(Animclip8).length);

            // The armor prop is visible only during clip 9.
            Amor.gameObject.SetActive(true);
            anim.Play(Animclip9);
            yield return new WaitForSeconds(anim.GetClip(Animclip9).length);
            Amor.gameObject.SetActive(false);

            anim.Play(Animclip10);
            yield return new WaitForSeconds(anim.GetClip(Animclip10).length);
        }
        else if(ab == ability.COINX2||ab == ability.INSTANTCOIN || ab == ability.MAGNET)
        {
            anim.Play(Animclip11);
            yield return new WaitForSeconds(anim.GetClip(Animclip11).length);

            CoinsInHand.gameObject.SetActive(true);
            anim.Play(Animclip12);
            yield return new WaitForSeconds(anim.GetClip(Animclip12).length);

            CoinsInHand.gameObject.SetActive(false);
            CoinsThrow.gameObject.SetActive(true);
            anim.Play(Animclip13);
            yield return new WaitForSeconds(anim.GetClip(Animclip13).length);

            CoinsInHand.gameObject.SetActive(true);
            CoinsThrow.gameObject.SetActive(false);
            anim.Play(Animclip14);
            yield return new WaitForSeconds(anim.GetClip(Animclip14).length);

            CoinsInHand.gameObject.SetActive(false);
            anim.Play(Animclip15);
			// The last clip's length is multiplied by 6, so a 1.5 s clip holds for 9 s before the
			// loop restarts.
			yield return new WaitForSeconds(anim.GetClip(Animclip15).length*6);



        }
	
	}

	/// <summary>
	/// Selected characters with index 13 or 22 map to DefaultPlayer2, and all others map to
	/// DefaultPlayer1.
	/// </summary>
	public void HideAnim(){
		StopAllCoroutines();
		if(UIDataMgr.instance.UIProfile.GetSelectedCharacter().index==13 ||UIDataMgr.instance.UIProfile.GetSelectedCharacter().index==22 )
			PlayerMgr.CurrentPlayer = Characters.DefaultPlayer2;
		else
			PlayerMgr.CurrentPlayer = Characters.DefaultPlayer1;
		// Both materials go back to the diffuse shader, whichever Show call was used.
		Playermaterial.shader = Shader.Find("Transparent/Diffuse");
		ShortManMaterial.shader = Shader.Find("Transparent/Diffuse");
		Playermaterial.mainTexture = UIDataMgr.instance.UIProfile.GetSelectedCharacter().PlayerTexture;
		anim.gameObject.SetActive(false);
		ShortManAnim.gameObject.SetActive(false);


	}
}
