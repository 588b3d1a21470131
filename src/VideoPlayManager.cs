/*
 * Plays a rewarded video or an ad at a given position through GMGSDK and routes the outcome to
 * optional success and failure callbacks, falling back to alert tips when no callback is given. Ad
 * requests are dropped unless the static IsPlayAD flag is on. In the Windows editor the SDK is
 * skipped and every call counts as an immediate success.
 */
using UnityEngine;
using UnityEngine.Events;
using ZPStudio;


public class VideoPlayManager {

	[Header("是否播放插屏广告")]
	public static   bool IsPlayAD;

	#region 播放仓库视频
	/// <summary>
	/// 开始播放仓库视频
	/// </summary>
	public static void PlayVideo(VideoPosition pos , UnityEngine.Events.UnityAction successCallBack = null, UnityEngine.Events.UnityAction failCallBack = null, bool isAD = false)
	{
		// Only ad requests are gated; videos play whatever IsPlayAD holds.
		if (isAD && !IsPlayAD) {
			return;
		}
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			WDebug.WLog ("电脑路径");
			
			if (successCallBack != null)
			{
				successCallBack();
			}
			else if (!isAD)
			{
				UITipsShow.self.showAlertTip("Play video successfully.");
			}
			
		} else {
       
            WDebug.WLog("移动端路径");
     
			GMGSDK.ShowAdAndVideo((int)pos, (isSccess, type, Result, cdTime) =>
			{

				WDebug.WLog("进入SDK播放视频方法");
				if (isSccess)
				{
					WDebug.WLog("播放", type.ToString() + "成功");
					if (successCallBack != null)
					{
						WDebug.WLog("实现播放成功回调");
						
						successCallBack();
					}
					else if (type == PushType.Video)
					{
						UITipsShow.self.showAlertTip("Play video successfully.");
					}
				}
				else
				{
					WDebug.WLog("播放失败原因", Result.ToString());
					if (failCallBack != null)
					{
						failCallBack();
					}
					else
					{
						// Without a fail callback, only non-ad types show the failure tip; a
						// failed ad is only logged.
						if (type != PushType.Ad)
						{
							UITipsShow.self.showAlertTip("Can't watch the video, please try later.");
						}
						
						if (Result == AdPlayResultCode.CD)
						{
							WDebug.WLog("当前广告处于CD中剩余CD时间：" + cdTime);
						}
						else
						{
							WDebug.WLog("播放失败原因：" + Result.ToString());
						}
					}
				}
				
			});
		}
	}
	#endregion
}
