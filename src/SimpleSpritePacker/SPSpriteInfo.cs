/*
 * Pairs a packed sprite with the asset it came from and exposes a display name and a size for it.
 * The name comes from the sprite, then from the original object, then an empty string, and
 * instances sort by that name.
 */
using UnityEngine;
using System;

namespace SimpleSpritePacker
{
	/// <summary>
	/// Used for serialization. Stores a sprite and its slice information.
	/// </summary>

	[Serializable]
	public class SPSpriteInfo : IComparable<SPSpriteInfo>
	{
		public Sprite mSprite;
		public UnityEngine.Object mOriginalObject;

		public string name
		{
			get
			{
				if (mSprite != null) return mSprite.name;
				return (mOriginalObject != null) ? mOriginalObject.name : string.Empty;
			}
		}

		public Vector2 sizeForComparison
		{
			get
			{
				// The original object wins when set: a Texture2D gives its pixel width and height,
				// a Sprite its rect size. mSprite is used only when no original object is set, so
				// an original of any other type yields zero.
				if (mOriginalObject != null)
				{
					if (mOriginalObject is Texture2D)
					{
						return new Vector2( (mOriginalObject as Texture2D).width, (mOriginalObject as Texture2D).height);
					}
					else if (mOriginalObject is Sprite)
					{
						Rect rect = (mOriginalObject as Sprite).rect;
						return rect.size;
					}
				}
				else if (mSprite != null)
				{
					return mSprite.rect.size;
				}
				return Vector2.zero;
			}
		}

		public int CompareTo (SPSpriteInfo other)
		{
			// This uses culture-sensitive string ordering, and a null other throws.
			return name.CompareTo(other.name);
		}
	}
}
