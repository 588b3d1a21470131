/*
 * Holds one mission's boss dialogue as underscore-separated strings and splits them into line
 * arrays when read, with firstTalk naming who speaks first.
 */
using UnityEngine;

[System.Serializable]
public class BossTalk
{
    public int missionId;
    public string bossImage;
    public string bossString; //each string separate by _
    public string playerString;
    public string firstTalk; //boss or player

    public string[] bossDialogue
    {
        get
        {
            // Only an exactly empty string yields null; "Hi_Go" gives {"Hi", "Go"}, split fresh on
            // each read.
            if(bossString != string.Empty)
            {
                return bossString.Split('_');
            }
            return null;
        }
    }

    public string[] playerDialogue
    {
        get
        {
            if (playerString != string.Empty)
            {
                return playerString.Split('_');
            }
            return null;
        }
    }

}
