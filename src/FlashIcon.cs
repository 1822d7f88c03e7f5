/*
 * Pulses the alpha of whichever of UISprite, UILabel or SpriteRenderer is found first on the
 * object, bouncing it between 0.5 and 1 every frame. With isRed set it keeps full opacity and
 * instead fades the tint between pale red and full red. The object must carry one of the three
 * components.
 */
using UnityEngine;

public class FlashIcon : MonoBehaviour
{
	private UISprite _uiSpriteBase = null;
	private UILabel _labelBase = null;
	private SpriteRenderer _spriteBase = null;
	
	private float nowAlphe;
	
	private bool flash;
	
	public bool flashFirst = false;
	
	public bool isRed = false;

	/// <summary>
	/// While this is set, Update forces opaque white every frame; nowAlphe keeps its value, so
	/// pulsing resumes from there.
	/// </summary>
	public bool isOffFlash = false;
	
	// Use this for initialization
	void Start ()
	{
		_uiSpriteBase = GetComponent<UISprite>();
		
		if( _uiSpriteBase == null )
		{
			_labelBase = GetComponent<UILabel>();
			
			if( _labelBase == null )
			{
				_spriteBase = GetComponent<SpriteRenderer>();
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (isOffFlash == true) {
			SettingColor (new Color (1, 1, 1, 1));
			return;
		}
		
		Color col;
		
		if( _uiSpriteBase != null )
		{
			col = _uiSpriteBase.color;
		}else if( _labelBase != null )
		{
			col = _labelBase.color;
		}else{
			col = _spriteBase.color;
		}
		
		if( flash == true )
		{
			if( flashFirst == true )
			{
				// With flashFirst the alpha moves 1 per second, otherwise 0.5 per second, so one
				// 0.5-to-1 swing takes 0.5 s or 1 s.
				nowAlphe+=Time.deltaTime;
			}else{
				nowAlphe+=Time.deltaTime/2;
			}
			
			
			
			if( nowAlphe >= 1 )
			{
				nowAlphe = 1;
				
				flash = false;
			}
		}else{
			if( flashFirst == true )
			{
				nowAlphe-=Time.deltaTime;
			}else{
				nowAlphe-=Time.deltaTime/2;
			}
			
			// nowAlphe starts at 0 with flash false, so the first frame clamps it to 0.5 and
			// begins the rise.
			if( nowAlphe <= 0.5f )
			{
				nowAlphe = 0.5f;
				
				flash = true;
			}
		}
		
		col.a = nowAlphe;
		
		if( isRed )
		{
			col.r = 1;
			col.g = 1-nowAlphe;
			col.b = 1-nowAlphe;
			col.a = 1;
		}
		
		
		SettingColor( col );
	}
	
	private void SettingColor( Color col )
	{
		if( _uiSpriteBase != null )
		{
			_uiSpriteBase.color = col;
		}else if( _labelBase != null )
		{
			_labelBase.color = col;
		}else{
			_spriteBase.color = col;
		}
	}
}
