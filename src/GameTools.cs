/*
 * Static helpers that play audio only while the saved volume settings are above zero, format a
 * quoted key-value fragment for logs, and build a comma-separated list of owned currencies.
 */
using UnityEngine;
public class GameTools 
{
	public static string getDataPath() 
	{   
		string path = string.Empty;
		path = "jar:file://"+Application.dataPath+"!/assets";  
		return path;   
	}

	public static void PlayEff(AudioSource _audio , AudioClip _clip)
	{
		if(GameRecordUtil.EffectVolumn > 0)
			_audio.PlayEffect(_clip);
	}


	public static void Play(AudioSource _audio , AudioClip _clip)
	{
		if(GameRecordUtil.MusicVolumn <= 0 || _clip == null)
			return;
		if(_audio.clip != _clip)
			_audio.clip = _clip;
		if(!_audio.isPlaying)
			_audio.Play();
	}

	public static string LOGFORMAT(string strKey, object strValue, bool isEnd = false)
	{
		// Example: key lv with value 5 gives "lv":"5", with a trailing comma unless isEnd is true.
		return isEnd ? "\"" + strKey + "\":\"" + strValue.ToString() + "\"" : "\"" + strKey + "\":\"" + strValue.ToString() + "\",";
	}

	public static string getItemList()
	{
		string result = string.Empty;
		for(int i= 1; i<73;i++)
		{
			UICurrencyType currencyType = (UICurrencyType)(i);

			int num = GameRecordUtil.GetCurrency(currencyType);
			string logText = string.Empty;

			// The three hero types report the role's level instead of the currency count, so they
			// appear even when that count is zero.
			if(currencyType == UICurrencyType.HeroXD){
				logText = i.ToString() + "_" + GameRecordUtil.GetRoleLevel (1);
			}else if(currencyType == UICurrencyType.HeroXE){
				logText = i.ToString() + "_" + GameRecordUtil.GetRoleLevel (3);
			}else if(currencyType == UICurrencyType.HeroGTQ){
				logText = i.ToString() + "_" + GameRecordUtil.GetRoleLevel ((int)CHARACTOR.GTQ);
			}else if(num > 0){
				logText = i.ToString() + "_" + num.ToString();
			}
            if (string.Empty != logText)
            {
                // Entries are joined with commas and no leading one, e.g. 3_10 then 5_2 gives
                // 3_10,5_2.
                result += string.Empty == result ? logText : "," + logText;
            }
		}
		return result;
	}
}
