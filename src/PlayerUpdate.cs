/*
 * Holds a static table of level rows loaded from the Levels resource XML. Lookups by level id
 * return the experience threshold and the level-up reward. ReadXml must run first; until then
 * every row holds default values.
 */
using System;
using UnityEngine;
using Mono.Xml;
using System.Security;

public class PlayerUpdate
{
	public static PlayUpdateData[] updateData = new PlayUpdateData[20];
	
    public static void ReadXml()
    {
        SecurityParser parse = new SecurityParser();
        // Resources.Load takes the path without the extension, so this yields Levels.
        string path = "Levels.xml".Split('.')[0];

        parse.LoadXml(Resources.Load(path).ToString());
        SecurityElement root = parse.ToXml();
        int index = 0;
        // Only Level children are stored, in document order, and their attribute values stay as
        // strings.
        foreach (SecurityElement element in root.Children)
        {
            if (element.Tag == "Level")
            {
                updateData[index].Level = element.Attribute("id");
                updateData[index].NeedExp = element.Attribute("exp");
                updateData[index].gold = element.Attribute("gold");
                updateData[index].diamond = element.Attribute("diamond");
                updateData[index].pineapple = element.Attribute("pineapple");
                updateData[index].strawberry = element.Attribute("strawberry");
                updateData[index].banana = element.Attribute("banana");
                updateData[index].watermelon = element.Attribute("watermelon");
                index++;
            }
        }
    }
	
	public static bool IsPlayerUpdate(int _level)
	{
        if (_level >= 20)
        {
            return false; 
        }

        // The threshold is the next level's: level 4 compares PlayerExp against the row with id 5.
        // If no row matches or its exp fails to convert, the threshold stays 0.
        _level++;
		int needExp = 0;
		for(int i=0;i<20;i++)
		{
			if(updateData[i].Level == _level.ToString())
			{
                try
                {
				    needExp = System.Convert.ToInt32(updateData[i].NeedExp);
                }
                catch
                {
                }
			}
		}
        return GameRecordUtil.GetInt("PlayerExp") >= needExp;
	}
	
	public static PlayUpdateData getUpdateReward(int _level)
	{
		PlayUpdateData data;
		data = new PlayUpdateData();
		for(int i=0;i<20;i++)
		{
			// With no match, a fresh PlayUpdateData is returned; with duplicate ids, the last
			// match wins.
			if(updateData[i].Level == _level.ToString())
			{
				data = updateData[i];
			}
		}
		return data;
	}
}
