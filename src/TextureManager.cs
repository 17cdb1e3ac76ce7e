/*
 * Singleton holding three texture caches: cards (15 held, from Resources), HD cards (5 held,
 * loaded through ResManager) and card backgrounds (6 held); ClearCache empties all three with
 * nothing kept.
 */
using UnityEngine;

public class TextureManager
{
	protected static TextureManager instance;
	public static TextureManager Instance
	{
		get
		{
			if(instance==null)
			{
				instance=new TextureManager();
			}
			return instance;
		}
	}
		
	public TextureInfo card = new TextureInfo(Config.GetCardPath(),15);
	public TextureInfo cardHD = new TextureInfo(Config.GetHDCardPath(),5,1);
	public TextureInfo cardBg = new TextureInfo(Config.GetCardBgPath(),6);

	public TextureManager()
	{

	}

	public void ClearCache()
	{
		card.ClearCache();
		cardHD.ClearCache();
		cardBg.ClearCache();
	}
}
