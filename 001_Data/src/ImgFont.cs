/*
 * Renders a string as a row of sprite glyphs. Each character becomes a pooled ImageForFont image
 * showing the sprite named prefix plus that character, sized natively and then scaled, with 'B'
 * using its own scale. setTxt and setTxt3 first measure every glyph into mSizes, then spawn the
 * images and position them left to right. reset returns the images to the pool; it runs before
 * each new string and when this object is recycled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ImgFont : BaseBehaviour, IRecyclable
{
	/// <summary>
	/// Sprite-name prefixes for callers to pass as prefix.
	/// </summary>
	public const string GwSubHP = "UI_ZD_GW_SS_";
	public const string GwBaoJi = "UI_ZD_GW_BJ_";
	public const string WjSubHP = "UI_ZD_WJ_SS_";
	public const string WjAddMP = "UI_ZD_HL_Txt_";
	public const string WjAddHP = "UI_ZD_WJ_HX_";
	public const string WeaponFire = "UI_ZD_GW_Fire_";
	public const string WeaponIce = "UI_ZD_GW_Ice_";
	public const string WeaponLt = "UI_ZD_GW_Lt_";

	public const string ZD_NUM_SS = "UI_ZD_GW_SS_";

	public const string zhandouli = "UI_TY_zdl_";
	public const string viplv = "UI_TY_vip_";

	protected RectTransform mRectTrans;

	private float mGap;

	private string ImagePrefabName = "ImageForFont";

	private List<GameObject> mGameObjs = new List<GameObject>();
	private List<Vector2> mSizes = new List<Vector2>();

	private float mScale = 1f;
	private float mBaoJiScale = 1f;

	public override void Awake()
	{
		base.Awake();

		mRectTrans = getComponent<RectTransform>();
	}

	public virtual void setTxt2(string value, string prefix = null, string atlasName = null, float scale = 1, float baoJiScale = 1)
	{
		setTxt(value, prefix, atlasName, scale, baoJiScale);
	}

	public virtual void setTxt(string value, string prefix = null, string atlasName = null, float scale = 1f, float baoJiScale = 1f)
	{
		// A null or empty value returns before reset, so the glyphs already shown stay in place.
		if (StringExtension.isNullOrEmpty(value))
		{
			return;
		}
		reset();
		mScale = scale;
		mBaoJiScale = baoJiScale;
		char[] array = value.ToCharArray();
		if (array == null) return;

		float all_width = 0;
		Vector2 size = Vector2.zero;

		float scale2 = 1f;

		string atlas_name = atlasName;
		for (int i = 0; i < array.Length; i++)
		{
			Rect dt = SingletonTemplate<Res>.Singleton.GetSpriteRect(prefix + array[i]);

			// A character with no sprite rectangle aborts the whole string; because reset already
			// ran, nothing is shown.
			if (dt.width == 0 || dt.height == 0)
			{
				return;
			}
            if (array[i] == 'B')
            {
                scale2 = baoJiScale;
            }
            else
            {
                scale2 = mScale;
            }
			size.x = dt.width * scale2;
			size.y = dt.height * scale2;
			all_width += dt.width * scale2;
			mSizes.Add(size);
		}
		// The total width is the scaled glyph widths plus one gap between each pair of neighbors.
		all_width += (array.Length - 1) * mGap;

		GameObject go;
		// Starting at minus half the width centers the row on the pivot: widths 20 and 30 with no
		// gap give glyph centers at -15 and 10.
		float blockX = -all_width / 2;
		// For the EVDATO_Font atlas the row is not centered: the first glyph's center sits at 0
		// and the rest follow to its right.
		if (atlas_name == "EVDATO_Font")
		{
            blockX = 0;
        }
		for (int i = 0; i < array.Length; i++)
		{
			go = SingletonBehaviour<MonoObjectPool>.Singleton.spawn(ImagePrefabName);
			if (go == null)
			{
				Debug.LogError("  go == null  atlasName:" + atlasName);
				return;
			}
			mGameObjs.Add(go);
			Image img = go.getOrAddComponent<Image>();
			if (img == null)
			{
				Debug.LogError(" img == null  atlasName:" + atlasName);
				return;
			}
			SingletonTemplate<Res>.Singleton.SetImageSprite(img, atlas_name, prefix + array[i]);
			if (img == null)
			{
				Debug.LogError(" img == null  222  atlasName:" + atlasName);
				return;
			}
			img.SetNativeSize();
			go.transform.SetParent(transform, false);
			if (atlas_name == "EVDATO_Font")
			{
				if (i == 0)
				{
					blockX = 0;
				}
				else
				{
					blockX += mSizes[i].x * 0.5f;
				}
			}
			else
			{
				 blockX += mSizes[i].x * 0.5f;
			}
			img.rectTransform.localPosition = new Vector3(blockX, 0, 0);
			// Layout uses the scaled widths stored in mSizes, and the same scale goes onto the
			// image, since SetNativeSize leaves it at the unscaled sprite size.
			scale2 = array[i] == 'B' ? mBaoJiScale : mScale;
			img.rectTransform.localScale = new Vector3(scale2, scale2, 1);
			// Advancing by the other half width plus the gap puts the next glyph's left edge one
			// gap past this glyph's right edge.
			blockX += mSizes[i].x * 0.5f + mGap;
		}
	}

	public virtual void setTxt3(string value, float offsetWidth, string prefix = null, string atlasName = null, float scale = 1f, float baoJiScale = 1f)
	{
		if (StringExtension.isNullOrEmpty(value))
		{
			return;
		}
		reset();
		mScale = scale;
		mBaoJiScale = baoJiScale;
		char[] array = value.ToCharArray();
		if (array == null) return;

		Sprite sprite = null;
		float all_width = 0;
		Vector2 size = Vector2.zero;

		float scale2 = 1f;

		// setTxt3 measures the glyphs with one temporary pooled image, reading each EVDATO_Font
		// sprite's textureRect, and recycles that image before building the row.
		GameObject go = SingletonBehaviour<MonoObjectPool>.Singleton.spawn(ImagePrefabName);
		if (go == null)
		{
			return;
		}
		Image img = go.GetComponent<Image>();
        if (img == null)
        {
            return;
        }

		for (int i = 0; i < array.Length; i++)
		{
			SingletonTemplate<Res>.Singleton.SetImageSprite(img, "EVDATO_Font", prefix + array[i]);
			if (img.sprite == null)
			{
				return;
			}
			sprite = img.sprite;
			if (array[i] == 'B')
			{
				scale2 = baoJiScale;
			}
			else
			{
				scale2 = mScale;
			}
            size.x = sprite.textureRect.width * scale2;
            size.y = sprite.textureRect.height * scale2;
            all_width += sprite.textureRect.width * scale2;
			mSizes.Add(size);
		}
        GameObjectExtension.recycle(img.gameObject);
		all_width += (array.Length - 1) * mGap;


		// The row starts at minus half of the caller's offsetWidth, not at minus half of the
		// measured total.
		float lX = -offsetWidth / 2;
		for (int i = 0; i < array.Length; i++)
		{
			GameObject go2 = SingletonBehaviour<MonoObjectPool>.Singleton.spawn(ImagePrefabName);
			if (go2 == null)
			{
				return;
			}
			mGameObjs.Add(go2);
			img = go2.GetComponent<Image>();
			if (img == null)
			{
				return;
			}
			SingletonTemplate<Res>.Singleton.SetImageSprite(img, "EVDATO_Font", prefix + array[i]);
			if (img == null)
			{
                return;
			}
			img.SetNativeSize();
			go2.transform.SetParent(transform, false);
			lX += mSizes[i].x * 0.5f;
			img.rectTransform.localPosition = new Vector3(lX, 0, 0);
			scale2 = array[i] == 'B' ? baoJiScale : mScale;
			img.rectTransform.localScale = new Vector3(scale2, scale2, 1);
			lX += mSizes[i].x * 0.5f + mGap;
		}
	}

	public virtual void onSpawn()
	{

	}

	public virtual void reset()
	{
		// Every spawned glyph goes back to the pool and the sizes are cleared, so indexes in
		// mSizes match the next string's characters.
		foreach (GameObject go in mGameObjs)
		{
			GameObjectExtension.recycle(go);
		}
		mGameObjs.Clear();
		mSizes.Clear();
	}

	public virtual void onRecycle()
	{
		reset();
	}
}
