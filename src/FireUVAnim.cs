using UnityEngine;
/// <summary>
/// Cycles the material texture through the first four entries of mtexture, so it needs at least
/// four.
/// </summary>
public class FireUVAnim : MonoBehaviour
{
    public Texture2D[] mtexture;
    int pictureCount;
	// Use this for initialization
	void Start ()
    {

	}

    void OnEnable()
    {
        // The frame shown at once here fills the half-second gap before the first timed change.
        InvokeRepeating("changePicture", 0.5f, 0.1f);
        changePicture();

    }

    void OnDisable()
    {
        // Stops the timer so a disabled object does not keep changing textures or start a second
        // timer on the next enable.
        CancelInvoke("changePicture");
    }
    void changePicture()
    {
        // pictureCount keeps counting across enables, so the cycle continues where it stopped.
        transform.renderer.material.mainTexture = mtexture[pictureCount++ % 4];

    }
	// Update is called once per frame
	void Update ()
    {
	
	}
}
