/*
 * On Awake this shows the first suit and the xionger object; for role 3 it swaps the two
 * characters' textures.
 */
using UnityEngine;

public class PlayerHug : MonoBehaviour
{
	public GameObject[] suits;
	public GameObject xionger;

	void Awake ()
	{

        var roleId = GameRecordUtil.GetInt("RoleID");
        int selectIndex = 0;

		for (int i = 0; i < suits.Length; i++) {
			suits [i].SetActive (i == selectIndex);
		}
        xionger.SetActive(true);

        if (roleId == 3) {
            var newXiongda = Resources.Load("texture/chr/texture_xiongda", typeof(Texture2D)) as Texture2D;
            var newXionger = Resources.Load("texture/chr/texture_xionger", typeof(Texture2D)) as Texture2D;
            // Renderers named texture_xionger get the texture_xiongda image, and the next line
            // does the reverse on the suit, so each model wears the other's texture.
            InitPlayer.changeTexture(xionger.transform, "texture_xionger", newXiongda);
            InitPlayer.changeTexture(suits[selectIndex].transform, "texture_xiongda", newXionger);
        }
    }
}
