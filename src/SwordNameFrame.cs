/*
 * Drives the caption under the sword carousel, which shows one of three states: the name for owned
 * swords, the release text for unowned ones, or a purchase prompt. The centered Sword calls
 * SetView every frame, and a 0.1 s cooldown plus an id check keep it from rebuilding the texts
 * each time. An owned sword that reaches the centre becomes the selected sword. Purchase marks
 * ownership, asks SwordSelect to play the unlock animation and returns to the name state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwordNameFrame : MonoBehaviour
{
    private const string PurcheseTextFormat = "{0}を{1}で購入しますか?";
    private const string SwordNameFormat = "【{0}】";
    private const string SwordPriceFormat = "{0}";
    [SerializeField]
    private Text m_PriceText;
    [SerializeField]
    private Text m_PurchaseText;
    [SerializeField]
    private Button StartButton;

    private ViewState m_ViewState;

    [SerializeField]
    private SwordSelect m_SwordSelect;
    [SerializeField]
    private Text[] m_NameText = new Text[2];

    /// <summary>
    /// Starting at -1 lets the first SetView pass the same-id check.
    /// </summary>
    private int m_ID = -1;
    float WaiteTime = 0;
    void Start()
    {
        ViewUpdate();
    }
    void Update()
    {
        WaiteTime -= Time.deltaTime;
    }

    public void ViewUpdate()
    {
        for (int i = 0; i < m_NameText.Length; i++)
        {
            // Hides everything, then shows only the element for the current state; only the first
            // name text is ever re-shown.
            m_NameText[i].gameObject.SetActive(false);
        }
        m_PriceText.gameObject.SetActive(false);
        m_PurchaseText.gameObject.SetActive(false);

        switch (m_ViewState)
        {
            case ViewState.Name:
                m_NameText[0].gameObject.SetActive(true);
                break;
            case ViewState.Name_Price:
                m_PriceText.gameObject.SetActive(true);
                break;
            case ViewState.Pucrchase:
                m_PurchaseText.gameObject.SetActive(true);
                break;
        }
    }

    public void SetView(string _name,string _releasetext, int _id)
    {
        if (WaiteTime > 0)
        {
            return;
        }
        // The cooldown is reset even when the call ends at the same-id check, so calls within 0.1
        // s of each other are dropped.
        WaiteTime = 0.1f;
        if (_id == m_ID)
        {
            return;
        }
        bool l_purchased = SaveLoad.GetSwordPurchaseState( _id );
        m_ID = _id;
        if( l_purchased )
        {
            SaveLoad.GetPlayerData().selectedSword = _id;
        }
        
        string l_swordName = string.Format( SwordNameFormat, _name );
		// The price slot is filled with the release text.
		string l_price = string.Format( SwordPriceFormat, _releasetext );
        // Example: name X becomes 【X】, and both strings are placed into the purchase prompt.
        string l_purchaseText = string.Format( PurcheseTextFormat, l_swordName, l_price );


        for( int i=0 ; i<m_NameText.Length ; i++ )
        {
            m_NameText[i].text = l_swordName;
        }
        m_PriceText.text = l_price;
        m_PurchaseText.text = l_purchaseText;

        ViewState l_state = l_purchased ? ViewState.Name : ViewState.Name_Price;
		
		if(l_purchased)
		{
			StartButton.interactable=true;
		}
		else
		{
			StartButton.interactable=false;
		}
        SetState( l_state );
    }

    public void SetState( ViewState _state )
    {
        // An unchanged state skips the redraw.
        if( m_ViewState == _state )
        {
            return;
        }
        m_ViewState = _state;
        ViewUpdate();
    }

    /// <summary>
    /// ロック画像を直接押したばあい
    /// </summary>
    public void PushLock(Image Im)
    {
        // The image argument is not used; only the state changes.
        ViewState l_state = ViewState.Pucrchase;
        if( m_ViewState == l_state )
        {
            return;
        }
        m_ViewState = l_state;
        ViewUpdate();
    }
    public void SetState( int _state )
    {
        SetState( (ViewState)_state );
    }

    public void Purchase()
    {

        // Acts on the id from the last SetView call.
        SaveLoad.GetPlayerData().haveSwords[m_ID] = 1;
        m_SwordSelect.Purchase( m_ID );
        SetState( ViewState.Name );
    }

    [System.Serializable]
    public enum ViewState
    {
        Name, Name_Price, Pucrchase
    }
}
