/*
 * Holds a sword's name, sprite and release-condition text, exposed read-only; the parameterless
 * constructor fills placeholder text and leaves the sprite null.
 */
using UnityEngine;

public class SwordData
{
    [SerializeField]
    private string m_Name;
    [SerializeField]
    private Sprite m_SwordSprite;

    // 解放条件とか値段とか
    [SerializeField]
    private string m_releasetext;

	public SwordData()
	{
		m_Name						=	"HogeHoge";
		m_SwordSprite			=	null;
		m_releasetext		=	"チャレンジで全てのエリアをクリア";
	}

	public SwordData( string _name, Sprite _sprite ,string _releasetext)
	{
		m_Name						=	_name;
		m_SwordSprite			=	_sprite;
		m_releasetext		=	_releasetext;
	}

	public string name { get{ return m_Name; } }
	public Sprite swordSprite { get{ return m_SwordSprite; } }
    public string release { get { return m_releasetext; } }
}
