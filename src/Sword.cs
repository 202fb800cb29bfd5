/*
 * Drives one sword entry in the selection carousel. Start reads ownership from save data, plays or
 * stops the effect, and hides the three stat bars one full bar width to the left. It also works
 * out each bar's target from the stat tables, scaled against the last sword. Update lights up the
 * sword while it sits near world x 0 and pushes its texts to the shared name frame; moving away
 * greys it and snaps the bars back. Init slides the bars in with staggered tweens.
 */
using UnityEngine;
using uTools;
using Util;
using UnityEngine.UI;

public class Sword : MonoBehaviour
{
	/// <summary>
	/// Stat tables indexed by sword id 0 to 4; the last entry is the largest and serves as the
	/// full-bar reference.
	/// </summary>
	private float[] PowerNm = {4,4,6,9,10};
	private float[] rang = {4,6,7,8,10};
	private float[] gauge = {4,6,8,8,10};
	/// <summary>
	/// Grey tint applied to the stat images of swords not owned.
	/// </summary>
	Color32 NogetswordstateColor = new Color32(150,150,150,255);

	private const float BarMaxWidth = 346;
	[SerializeField]
	private int m_ID;

    [SerializeField]
    public string m_SwordName_jp;

    [SerializeField]
    public string m_SwordName_en;

    [SerializeField]
	private string m_releasetext_jp;

    [SerializeField]
    private string m_releasetext_en;

    [SerializeField]
    private ParticleSystem SwordEffect;

    bool StateMoveFlg;
    
    private Image m_SwordImage;

    private float m_AnchoredPosX;

    [SerializeField]
    private SwordNameFrame m_SwordNameFrame;

    [SerializeField]
    private GameObject[] StateBar=new GameObject[3];
	[SerializeField]
	private GameObject StateObj;
	
	/// <summary>
	/// Hidden bar positions, each one full bar width left of where it was laid out.
	/// </summary>
	private Vector3[] StartPos= new Vector3[3];
	
	public uTweenPosition [] upos= new uTweenPosition[3];
	
	/// <summary>
	/// Target local x for each bar, filled in Start.
	/// </summary>
	private float[] BarPos= new float[3];



    public int id
    {
        get
        {
            return m_ID;
        }
        set
        {
            m_ID = value;
        }
    }

    public string swordName
    {
        get
        {
            // Language 0 selects the Japanese text; any other value selects English.
            return (SaveLoad.data.playerData.language == 0) ? m_SwordName_jp : m_SwordName_en;
        }
        set
        {
            m_SwordName_jp = value;
        }
    }

    public string releasetext
    {
        get
        {
            return (SaveLoad.data.playerData.language == 0) ? m_releasetext_jp : m_releasetext_en; 
        }
        set
        {
            m_releasetext_jp = value;
        }
    }

    public Sprite swordSprite
    {
        get
        {
            // The image is looked up lazily because the setter can run from SwordSelect before
            // Start.
            if (m_SwordImage == null)
            {
                m_SwordImage = GetComponentInChildren<Image>();
            }
            return m_SwordImage.sprite;
        }
        set
        {
            if (m_SwordImage == null)
            {
                m_SwordImage = GetComponentInChildren<Image>();
            }
            m_SwordImage.sprite = value;
        }
    }

    public float anchoredPosX
    {
        get
        {
            return m_AnchoredPosX;
        }
        set
        {
            m_AnchoredPosX = value;
        }
    }

    private SwordLock swordLock
    {
        get;
        set;
    }
    private Image swordImage
    {
        get
        {
            return m_SwordImage;
        }
        set
        {
            m_SwordImage = value;
        }
    }
    private RectTransform rectTransform
    {
        get
        {
            return (RectTransform)this.transform;
        }
    }
    void Start()
    {
        swordLock = GetComponentInChildren<SwordLock>();
        swordLock.Initialize(id);
        swordImage = GetComponentInChildren<Image>();
        bool getsword = SaveLoad.data.playerData.haveSwords[id] == 1;
        if (getsword)
        {
            if (SwordEffect != null)
            {
                SwordEffect.Play();
                
            }

        }
        else
        {
            if (SwordEffect != null)
            {
                SwordEffect.Stop();
            }

        }
		
		for (int i = 0; i < StateBar.Length; i++)
		{
			StartPos[i]=StateBar[i].transform.localPosition -new Vector3(BarMaxWidth,0,0);
			StateBar[i].transform.localPosition= StartPos[i];
		}
		
		float p=PowerNm[id] /PowerNm[4];
		// Example: id 0 power is 4 / 10 = 0.4, so the target is 346 × (0.4 − 1) = −207.6; sword 4
		// gets 0, a full bar.
		BarPos[0]=BarMaxWidth*(p-1);
		p=rang[id] /rang[4];
		BarPos[1]=BarMaxWidth*(p-1);
		p=gauge[id] /gauge[4];
		BarPos[2]=BarMaxWidth*(p-1);
		
		if(!getsword)
		{
			foreach (Image Im in StateObj.GetComponentsInChildren<Image>())
			{
				Im.color = NogetswordstateColor;
			}
		}
    }
    void Update()
    {
        // Within 10 world units of x 0, the sword counts as the centered one.
        if (Mathf.Abs(transform.position.x) < 10)
        {
            // Name-frame updates are skipped during a fade.
            if (!SingletonMonoBehaviour<FadeManager>.Instance.isFading)
            {
				m_SwordNameFrame.SetView(swordName,  releasetext,id);
            }
            if (swordLock!=null)
            {
                swordLock.SetColor(Color.white);
            }
            swordImage.color = Color.white;
        }
        else
        {
            // Already grey means the reset below has run, so it happens once per departure and not
            // every frame.
            if (swordImage.color == Color.gray)
            {
                return;
            }
            if (swordLock != null)
            {
                swordLock.SetColor(Color.gray);
            }
            swordImage.color = Color.gray;
			if(StateMoveFlg)
			{
				// Removes the tween components and snaps the bars back so the next Init can add
				// fresh ones.
				Destroy(upos[0]);
				Destroy(upos[1]);
				Destroy(upos[2]);
				StateMoveFlg=false;
				for (int i = 0; i < StateBar.Length; i++)
				{
					StateBar[i].transform.localPosition= StartPos[i];
				}
			}
        }
    }
	
	public void Init()
	{
		// The flag stops a second Init from stacking duplicate tweens on bars already shown.
		if(!StateMoveFlg)
		{
			StateMoveFlg=true;
			BarMove();
		}
	}
	
	void BarMove()
	{
		for (int i = 0; i < StateBar.Length; i++)
		{
			upos[i]= StateBar[i].AddComponent<uTweenPosition>();
			upos[i].duration=0.2f;
			// Delay staggers the bars: bar 0 starts at once, bar 1 after 0.2 s, bar 2 after 0.4 s,
			// each moving for 0.2 s.
			upos[i].delay=0.2f *i ;
			upos[i].from=StartPos[i];
			upos[i].to=new Vector3(BarPos[i],StartPos[i].y,StartPos[i].z);
		}
		
	}
}
