/*
 * Feeds sword data into the infinite scroll and grants swords as progress allows. A field
 * initializer decides which of five swords are unlocked from last-checkpoint thresholds. Awake
 * then marks each unlocked but unowned sword as owned and opens the get-sword view for it. After
 * the scroll builds its items, OnPostSetupItems copies the id, texts and sprite from the template
 * list into each one.
 */
using UnityEngine;
using System.Collections.Generic;
using uTools;
using UnityEngine.UI;

public class SwordSelect : MonoBehaviour,IInfiniteScrollSetup
{
    [SerializeField]
    private GetNewSword GetSword;
    private InfiniteScroll m_InfiniteScroll;

    public InfiniteScroll inifiteScroll
    {
        get
        {
            if( m_InfiniteScroll == null )
            {
                m_InfiniteScroll = GetComponent<InfiniteScroll>();
            }
            return m_InfiniteScroll;
        }
    }

    // スワード入れる用
    [SerializeField]
    private List<Sword> m_Swords = new List<Sword>();

    /// <summary>
    /// Example: last checkpoint 4 gives true, true, true, false, false; sword 0 is always unlocked.
    /// </summary>
    bool[] SwordUnrock = new bool[]{true,SaveLoad.data.playerData.lastCheckPoint>1,SaveLoad.data.playerData.lastCheckPoint>3,SaveLoad.data.playerData.lastCheckPoint>5,SaveLoad.data.playerData.lastCheckPoint>6};

    void Awake()
    {
        for (var i = 0; i < m_Swords.Count; i++)
        {
            // Only unowned swords are checked, so the get-sword view opens once for each newly
            // unlocked sword.
            if (!SaveLoad.GetSwordPurchaseState(i))
            {
                bool Getsword  =    SwordUnrock[i];
                if (Getsword)
                {
                    SaveLoad.GetPlayerData().haveSwords[i] = 1;
                    GetSword.Open(i);
                }
            }
        }
    }

    public void OnPostSetupItems()
    {

		// インスタンスの作成
		var items = inifiteScroll.m_itemList.ToArray();
		for(int i = 0; i < items.Length; i++)
		{
            var sword = items[i].GetComponent<Sword>();
            // The item index becomes the id, so item order must match m_Swords.
            sword.id = i;
            sword.swordName = m_Swords[i].swordName;
            sword.releasetext = m_Swords[i].releasetext;
            sword.swordSprite = m_Swords[i].swordSprite;
            sword.anchoredPosX = ((RectTransform)this.transform).anchoredPosition.x; 
		}
    }

    public void OnUpdateItem(int itemCount, GameObject obj)
    {
        
    }

    public void Purchase( int _id )
    {
        // Uses the field cached by the inifiteScroll getter, and plays the lock animation on the
        // item whose id matches.
        foreach( RectTransform l_item in m_InfiniteScroll.m_itemList.ToArray() )
        {

            if(l_item.GetComponent<Sword>().id == _id)
            {
                l_item.GetComponentInChildren<SwordLock>().UnLock();
            }


        }
    }
}
