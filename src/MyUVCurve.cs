/*
 * Scrolls this renderer's main texture by advancing its offset each frame at the set speeds, after
 * applying the set tiling at start.
 */
using UnityEngine;

public class MyUVCurve : MonoBehaviour {

	public float m_fScrollSpeedX = 1.0f;
	public float m_fScrollSpeedY = 0.0f;
	public float m_fTilingX = 1.0f;
	public float m_fTilingY = 1.0f;
	public float m_fOffsetX = 0f;
	public float m_fOffsetY = 0f;
	
	protected Vector3 m_OriginalScale = new Vector3();
	protected Vector2 m_OriginalTiling = new Vector2();
	protected Vector2 m_EndOffset = new Vector2();
	protected Vector2 m_RepeatOffset = new Vector2();
	
	protected Renderer m_Renderer;
	
	void Start ()
	{
		m_Renderer = renderer;
		renderer.material.mainTextureScale = new Vector2(m_fTilingX, m_fTilingY);
		
		float fRepeatX = m_fOffsetX + m_fTilingX;
		// Keeps the fractional part of offset plus tiling. The cast truncates toward zero, so a
		// negative result is shifted up: -1.3 gives -0.3, then 0.7.
		m_RepeatOffset.x = fRepeatX - (int)fRepeatX;
		if (m_RepeatOffset.x < 0.0f)
			m_RepeatOffset.x++;
		
		float fRepeatY = m_fOffsetY + m_fTilingY;
		m_RepeatOffset.y = fRepeatY - (int)fRepeatY;
		if (m_RepeatOffset.y < 0.0f)
			m_RepeatOffset.y++;
		
		// One minus the fractional part of the tiling, so a tiling of 2.25 gives 0.75.
		m_EndOffset.x = 1.0f - ((m_fTilingX - (int)m_fTilingX) + ((m_fTilingX - (int)m_fTilingX) < 0.0f ? 1 : 0));
		m_EndOffset.y = 1.0f - ((m_fTilingY - (int)m_fTilingY) + ((m_fTilingY - (int)m_fTilingY) < 0.0f ? 1 : 0));
	}

	
	// Update is called once per frame
	void Update () 
	{
		// An offset of 1 is one full texture repeat, so a speed of 1 scrolls one repeat per
		// second.
		m_fOffsetX += Time.deltaTime * m_fScrollSpeedX;
		m_fOffsetY += Time.deltaTime * m_fScrollSpeedY;
		
		m_Renderer.material.mainTextureOffset = new Vector2(m_fOffsetX, m_fOffsetY);
	}
}
