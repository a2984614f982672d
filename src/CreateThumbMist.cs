/*
 * Turns a JSON map of 64-bit flag words into a half-resolution fog thumbnail on this object's
 * Image and returns how many sampled cells are opened. MistData and MistDataEntry mirror the JSON
 * shape that JsonUtility fills. create loads the words into a Hashtable, samples every second row
 * and column, and reads one bit per sample through WorldUtil.R_Shift.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using XLua;


[Serializable]
public class MistData
{
    public List<MistDataEntry> data;
}

[Serializable]
public class MistDataEntry
{
    public string k;
    public System.Int64 v;
}


[LuaCallCSharp(GenFlag.No)]
public class CreateThumbMist : MonoBehaviour {

	Hashtable dict;

	// Use this for initialization
	void Start () {
		
	}

	void Awake()
	{

	}

	public int create(string str,int w,int h)
	{		
		
		MistData dataobj = JsonUtility.FromJson<MistData>(str);

		List<MistDataEntry> list = dataobj.data;

		dict = new Hashtable();

		foreach(MistDataEntry entry in list)
		{
			// A duplicate key in the JSON makes Hashtable.Add throw.
			dict.Add(entry.k,entry.v);
		}

		
		/////////////////////////
		Texture2D texture =  new Texture2D(w / 2, h / 2);

		int opennum = 0;

		for( int i = 0; i  < h; i+= 2)
		{		

			for(int j = 0; j < w; j+=2)
			{

				// Each cell maps to a word key and a bit: j = 4, i = 2 gives 40002, which is word
				// 625, bit 2.
				int single = j * 10000 + i;	 

				int idx = (int)Mathf.Floor(  single/64);

				int bit = single % 64;

				Color color ; 

				if(dict.Contains(idx.ToString()))
				{
					System.Int64 val = (System.Int64)dict[idx.ToString()];

					System.UInt64 num = WorldUtil.R_Shift(val , bit);
					// A set bit paints a fully transparent pixel and counts as opened; a clear bit
					// or a missing word paints the translucent tint.
					if(num == 1)
					{
						color = new Color(0,0,0,0); 

						opennum ++;
					}
					else
					{
						color = new Color( 0.73f,0.81f,0.83f,0.4f); 
					}

					// (h-2-i)/2 flips rows because texture row 0 is at the bottom.
					texture.SetPixel(j/2,(h-2-i)/2, color);
				} 
				else
				{
					color = new Color( 0.73f,0.81f,0.83f,0.4f); 
					texture.SetPixel(j/2,(h-2-i)/2, color);
				}


			}
		}
		 
		Sprite sprite = Sprite.Create(texture, new Rect(0,0,w / 2,h/2), new Vector2(0.5f, 0.5f));

		base.transform.GetComponent<Image>().sprite = sprite;


		texture.Apply();

		return  opennum;
	}

}
