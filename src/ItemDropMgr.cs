using UnityEngine;

// Takes the platform's answer whether puzzle pieces may drop (AldeniaSDK.getPuzzlePieceData); nothing keeps or reads it.
public class ItemDropMgr : MonoBehaviour
{
	public static ItemDropMgr instance;

	void Awake()
	{
		instance = this;
	}

	public void ServerCallback(bool ok)
	{
	}
}
