/*
 * Pools score labels, coins, hearts, stars and nuts. InitContainer pre-creates 20 score and 20
 * coin objects, plus 3 each of the others, under one parent. Each getter returns the first
 * existing inactive object in its list, or creates and keeps a new one when all are in use. An
 * object goes back to the pool simply by being deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreList : MonoBehaviour
{
    public static ScoreList self;
    private List<GameObject> scoreList = new List<GameObject>();
    private List<GameObject> coinList = new List<GameObject>();
    private List<GameObject> heartList = new List<GameObject>();
    private List<GameObject> starList = new List<GameObject>();
    private List<GameObject> nutList = new List<GameObject>();
    void Awake()
    {
        self = this;
    }

    public void InitContainer(GameObject parent, GameObject score, GameObject coin, GameObject heart, GameObject star, GameObject nut)
    {
        for (int i = 0; i < 20; ++i)
        {
            scoreList.Add(NGUITools.AddChild(parent, score));
            coinList.Add(NGUITools.AddChild(parent, coin));
        }
        for (int i = 0; i < 3; ++i)
        {
            heartList.Add(NGUITools.AddChild(parent, heart));
            starList.Add(NGUITools.AddChild(parent, star));
            nutList.Add(NGUITools.AddChild(parent, nut));
        }
    }
    static public void ResetAll()
    {
        // Does nothing until an instance has awoken and set self.
        if (null == self)
        {
            return;
        }

        self.resetList(self.scoreList);
        self.resetList(self.coinList);
        self.resetList(self.heartList);
        self.resetList(self.starList);
        self.resetList(self.nutList);
    }
    public GameObject getScoreObj( GameObject parent, GameObject prefab)
    {
        return getObjectFromList(scoreList, parent, prefab);
    }
    public GameObject getCoinObj(GameObject parent, GameObject prefab)
    {
        return getObjectFromList(coinList, parent, prefab);
    }
    public GameObject getHeartObj(GameObject parent, GameObject prefab)
    {
        return getObjectFromList(heartList, parent, prefab);
    }
    public GameObject getStarObj(GameObject parent, GameObject prefab)
    {
        return getObjectFromList(starList, parent, prefab);
    }

    public GameObject getNutObj(GameObject parent, GameObject prefab)
    {
        return getObjectFromList(nutList, parent, prefab);
    }

    /// <summary>
    /// The returned object is still inactive, and callers activate it. A newly created object goes
    /// under the parent passed now, which may differ from the parent used by InitContainer.
    /// Destroyed entries are skipped but stay in the list.
    /// </summary>
    private GameObject getObjectFromList(List<GameObject> listObj, GameObject parent, GameObject prefab)
    {
        foreach (GameObject go in listObj)
        {
            if (go && !go.activeSelf)
            {
                return go;
            }
        }

        GameObject newObj = NGUITools.AddChild( parent, prefab);
        listObj.Add(newObj);

        return newObj;
    }

    private void resetList(List<GameObject> listObj)
    {
        foreach (GameObject go in listObj)
        {
            if (go == null)
            {
                continue;
            }

            // Only objects carrying a CoinEffect are reset; the others, and destroyed entries, are
            // left as they are.
            CoinEffect coin = go.GetComponent<CoinEffect>();
            if (coin != null)
            {
                coin.Reset();
            }
        }
    }
}
