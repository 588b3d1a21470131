using UnityEngine;

// Holds the platform's answer whether puzzle pieces may drop (AldeniaSDK.getPuzzlePieceData).
public class ItemDropMgr : MonoBehaviour
{
	public static ItemDropMgr instance;
	public bool canDrop;

	void Awake()
	{
		instance = this;
	}

	public void ServerCallback(bool ok)
	{
		canDrop = ok;
	}
}
