/*
 * Bounded cache of textures loaded by name from one folder. With type 0 it loads synchronously
 * through Resources. With any other type it requests folder+name+".jpg" from ResManager, parks the
 * waiting UITextures and callbacks per name, and serves them in OnIconLoadOK. Every stored texture
 * passes through AddTex, which evicts the oldest entry once more than texMax are held.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class TextureInfo
{
	private string folder;
	private Dictionary<string,List<UITexture>> texDic;
	private Dictionary<string,List<TextureDelegate>> callBackDic;
	private Dictionary<string,Texture> texAssetDic;
	/// <summary>
	/// Insertion order of cached names, used for first-in first-out eviction.
	/// </summary>
	private Queue<string> texQue;
	private int texMax;
	private int type;
	public TextureInfo(string folder,int texMax,int type=0)
	{
		texDic=new Dictionary<string, List<UITexture>>();
		callBackDic=new Dictionary<string, List<TextureDelegate>>();
		texAssetDic=new Dictionary<string, Texture>();
		texQue=new Queue<string>();
		this.folder=folder;
		this.texMax=texMax;
		this.type=type;
	}

	/// <summary>
	/// Unloads every cached texture except those named in ignores, which stay cached and re-enter
	/// the queue; pending waiter lists are left untouched.
	/// </summary>
	public void ClearCache(List<string> ignores=null)
	{
		Dictionary<string,Texture> newTexAssetDic=null;
		texQue.Clear();
		foreach(string key in texAssetDic.Keys)
		{
			Texture texture=texAssetDic[key];
			if(ignores==null || !ignores.Contains(key))
			{
                if (type == 0)
                {
                    Resources.UnloadAsset(texture);
                }
                else
                {
                    GameObject.Destroy(texture);
                }
			}
			else
			{
				if(newTexAssetDic==null)
				{
					newTexAssetDic=new Dictionary<string, Texture>();
				}
				newTexAssetDic.Add(key,texture);
				texQue.Enqueue(key);
			}
		}
		texAssetDic.Clear();
		if(newTexAssetDic!=null)
		{
			texAssetDic=newTexAssetDic;
		}
	}

	public bool HasTexture(string name)
	{
		return texAssetDic.ContainsKey(name);
	}

	public delegate void TextureDelegate(Texture param);
	public void SetTexture(string name,TextureDelegate callBack)
	{
		if(callBack==null)
		{
			return;
		}
		
		// A cache hit calls back at once; with type 0 a missing resource means the callback is
		// never called.
		if(texAssetDic.ContainsKey(name))
		{
			callBack(texAssetDic[name]);
			return;
		}

		if(type==0)
		{
			Texture2D texture2D = Resources.Load(folder+name) as Texture2D;
			if(texture2D!=null)
			{
				AddTex(name,texture2D);
				callBack(texture2D);
			}
		}
		else
		{
			if(!callBackDic.ContainsKey(name))
			{
				callBackDic.Add(name,new List<TextureDelegate>());
			}
			if(!texDic.ContainsKey(name))
			{
				texDic.Add(name,new List<UITexture>());
			}
			callBackDic[name].Add(callBack);
            // Each call issues its own request, even when one for the same name is already
            // pending.
            ResManager.Instance.GetRes(folder + name + ".jpg", OnIconLoadOK, ResManager.LoadPriority.Immediate);
		}
	}

	public void SetTexture(string name,UITexture texComp)
	{
		if(texAssetDic.ContainsKey(name))
		{
			texComp.mainTexture = texAssetDic[name];
			return;
		}
		if(type==0)
		{
			Texture2D texture2D = Resources.Load(folder+name) as Texture2D;
			if(texture2D!=null)
			{
				AddTex(name,texture2D);
				texComp.mainTexture = texture2D;
			}
		}
		else
		{
			if(!callBackDic.ContainsKey(name))
			{
				callBackDic.Add(name,new List<TextureDelegate>());
			}
			if(!texDic.ContainsKey(name))
			{
				texDic.Add(name,new List<UITexture>());
			}
			texDic[name].Add(texComp);
            ResManager.Instance.GetRes(folder + name + ".jpg", OnIconLoadOK, ResManager.LoadPriority.Immediate);
		}
	}

	void OnIconLoadOK(LoadHelper data)
	{
		// The key is the text between the last '/' and the last '.', so "cards/c101.jpg" yields
		// "c101"; names must not contain '/' or the key will not match the waiter lists.
		int from=data.Url.LastIndexOf("/")+1;
        int to = data.Url.LastIndexOf(".");
        string name = data.Url.Substring(from, to - from);
		Texture2D texture2D=data.www.texture;
        AddTex(name, texture2D);
		List<UITexture> uiTextureList=texDic[name];
		for(int i=0,iCount=uiTextureList.Count;i<iCount;i++)
		{
			uiTextureList[i].mainTexture=texture2D;
		}
		// The lists are emptied, not removed, so later loads of the same name reuse them.
		uiTextureList.Clear();
		List<TextureDelegate> textureDelegateList=callBackDic[name];
		for(int i=0,iCount=textureDelegateList.Count;i<iCount;i++)
		{
			textureDelegateList[i](texture2D);
		}
		textureDelegateList.Clear();
	}

	private void AddTex(string name,Texture tex)
	{
		if(texAssetDic.ContainsKey(name))
		{
			return;
		}

		texAssetDic.Add(name,tex);
		texQue.Enqueue(name);

        // For example, with texMax 5 the sixth distinct name evicts the first; for types other
        // than 0 the texture is destroyed and unused assets are unloaded.
        if (texQue.Count > this.texMax)
        {
            string removeKey = texQue.Dequeue();
            Texture ta = texAssetDic[removeKey];
            texAssetDic.Remove(removeKey);
            if (type == 0)
            {
                Resources.UnloadAsset(ta);
            }
            else
            {
                GameObject.Destroy(ta);
                Resources.UnloadUnusedAssets();
            }
        }
	}
}
