/*
 * Counts set flag bits in the JSON format that CreateThumbMist reads, and provides R_Shift, the
 * single-bit read that both of them use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class WorldUtil{

	public static int GetOpenedMistCount(string str,int w,int h)
	{
		int count = 0;
		
		MistData dataobj = JsonUtility.FromJson<MistData>(str);
		
		List<MistDataEntry> list = dataobj.data;

		int single,idx,bit;

		foreach(MistDataEntry entry in list)
		{			
			int key = Convert.ToInt32(entry.k);
			for(int i = 0 ;i < 64;++ i)
			{
				// Key 625 with i = 2 gives 40002, so idx 4 and bit 2; an idx outside 0–959 is
				// logged and not counted.
				single = key * 64 + i ;
				
				idx = (int)Mathf.Floor(  single/10000);

				bit = single % 64;


				if( idx >= 0 && idx < 960 && bit >= 0 && bit <960)
				{
					System.UInt64 num = R_Shift(entry.v, i);
					if(1ul == num)
					{
						count ++;
					}
				}
				else
				{
					Debug.Log( entry.k + "--"+ idx +"," + bit);
				}
			
			}			
		}
		
		return count;
		
	}

	public static UInt64 R_Shift(System.Int64 num, double offset)
	{
		UInt64 _num;

		// A negative value keeps its two's-complement bits, so the sign bit is read like any other
		// bit.
		if ( num < 0 )
		{
			 _num = (UInt64)( ~(-num)+1);
		}
		else
		{
			_num = (UInt64)num;
		}
		
		// Halving offset times shifts right, then %2 keeps the lowest bit: 6 with offset 1 gives
		// 3, then 1.
		for(int i = 1;i <= offset;i ++)
		{
			_num = _num/2; 
		}
		
		_num %= 2;
		
		return _num;
		
    }

	

}
